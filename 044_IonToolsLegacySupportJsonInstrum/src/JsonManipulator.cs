/*
 * Converts legacy instrument content to and from a JSON wrapper. CreateJsonFile writes instrument
 * lines and non-empty measurement chunks as two string arrays nested under one outer property.
 * ParseJsonFile reads the first top-level property back, appends its InstrumentInfo strings to the
 * caller's list and joins its Data strings into one measurement string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.IO;

namespace Ion.Tools.LegacySupport.JsonInstrumentContent
{
    public class JsonManipulator
    {
        public static void ParseJsonFile(FileInfo fileToBeParsed, List<string> instrumentDataOut, out string measurementsDataOut)
        {
            measurementsDataOut = null;

            // A missing file leaves the caller's list untouched and the measurement output null.
            if (!fileToBeParsed.Exists) return;

            string jsonText = File.ReadAllText(fileToBeParsed.FullName);

            var o = JObject.Parse(jsonText);

            // o.First is the first top-level property, whatever its name, so the file's outer key
            // is not checked.
            var instrumentInfoEnumerable = o.First.Children()["InstrumentInfo"];
            instrumentDataOut.AddRange(instrumentInfoEnumerable.First().Select(t => (string)t).ToList());

            var measurements = o.First.Children()["Data"];
            // Entries are rejoined with "\r\r\n"; for example ["a","b"] gives "a\r\r\nb".
            measurementsDataOut = String.Join("\r\r\n", measurements.First().Select(t => (string)t).ToList());
        }

        public static void CreateJsonFile(FileInfo savingFile, List<string> instrumentLines, List<string> measurementChunks)
        {
            JArray jsonInstrumentArray = new JArray();
            JArray jsonMeasurementArray = new JArray();

            foreach (var line in instrumentLines)
            {
                jsonInstrumentArray.Add(new JValue(line));
            }

            foreach (var chunk in measurementChunks)
            {
                // Empty or null chunks are skipped, so a later parse cannot restore them.
                if (String.IsNullOrEmpty(chunk))
                    continue;
                jsonMeasurementArray.Add(new JValue(chunk));
            }

            var newJsonFormatTest =
                new JObject(
                    new JProperty("OldInstrumentData",
                    new JObject(
                        new JProperty("InstrumentInfo",
                            jsonInstrumentArray),
                        new JProperty("Data",
                            jsonMeasurementArray))));

            JsonSerializer serializer = new JsonSerializer();
            serializer.TypeNameHandling = TypeNameHandling.All;
            serializer.NullValueHandling = NullValueHandling.Ignore;

            using (StreamWriter sw = new StreamWriter(savingFile.FullName))
            {
                using (JsonWriter writer = new JsonTextWriter(sw))
                {
                    serializer.Serialize(writer, newJsonFormatTest);
                }
            }
        }
    }
}
