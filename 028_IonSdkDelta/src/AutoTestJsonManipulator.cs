/*
 * Turns an autotest group into a JSON tree, writes it indented, and rebuilds new model objects
 * from such a file. SaveToJson builds the tree through WriteMeasurement and WriteParam;
 * LoadFromJson parses it, checks the checksum, and rebuilds through ReadMeasurement, ReadValues
 * and Select. Both directions hash the compact form of the tree without the Crc key, so changes to
 * whitespace keep the checksum valid, while changes to any value or to the order of keys break it.
 * The class holds no state between calls.
 */
using System;
using System.IO;
using System.Linq;
using Ion.Sdk.Delta.Common;
using Ion.Sdk.Delta.Exceptions;
using Ion.Sdk.Delta.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Ion.Sdk.Delta
{
    /// <summary>
    /// Saves an autotest group to a JSON file and loads it back. The file holds the group, its
    /// autotests, measurements, parameters and limits with all their values and the selected one,
    /// and a "Crc" entry: the CRC-16 (4 hex digits) of the compact JSON of everything else.
    /// </summary>
    public class AutoTestJsonManipulator : IDisposable
    {
        /// <summary>
        /// SaveToJson adds this key only after hashing, and LoadFromJson removes it before hashing,
        /// so the checksum never covers itself.
        /// </summary>
        private const string CrcKey = "Crc";

        public bool SaveToJson(DeltaAutoTestGroup group, string fileName)
        {
            var xGroup = new JObject
            {
                ["Name"] = group.Name,
                ["Version"] = group.Version,
                ["AutoTests"] = new JArray(group.AutoTests.Select(t => new JObject
                {
                    ["Name"] = t.Name,
                    ["Measurements"] = new JArray(t.Select(WriteMeasurement))
                }))
            };
            // "X4" gives four uppercase hex digits, for example 0x1A2B becomes "1A2B";
            // LoadFromJson compares without regard to case.
            xGroup[CrcKey] = Crc16.Calculate(xGroup.ToString(Formatting.None)).ToString("X4");

            File.WriteAllText(fileName, xGroup.ToString(Formatting.Indented));
            // Errors from File.WriteAllText reach the caller as exceptions; otherwise the result
            // is true.
            return true;
        }

        /// <summary>
        /// Throws DeltaAutoTestJsonParsingException when the file is no autotest group, and
        /// DeltaAutoTestCrcException when the checksums differ and skipCrc is false.
        /// </summary>
        public DeltaAutoTestGroup LoadFromJson(string fileName, out string parsedCrc, out string calculatedCrc, bool skipCrc = false)
        {
            JObject xGroup;
            try
            {
                // Only JsonException is wrapped here; errors from reading the file reach the
                // caller unchanged.
                xGroup = JObject.Parse(File.ReadAllText(fileName));
            }
            catch (JsonException ex)
            {
                throw new DeltaAutoTestJsonParsingException(ex);
            }

            // A file without a Crc entry gives null, which never equals the computed value, so it
            // loads only with skipCrc.
            parsedCrc = (string)xGroup[CrcKey];
            // Removal must come before hashing so the text matches what SaveToJson hashed; both
            // out values are set even when skipCrc is true.
            xGroup.Remove(CrcKey);
            calculatedCrc = Crc16.Calculate(xGroup.ToString(Formatting.None)).ToString("X4");
            if (!skipCrc && !string.Equals(parsedCrc, calculatedCrc, StringComparison.OrdinalIgnoreCase))
                throw new DeltaAutoTestCrcException("Crc mismatch: " + parsedCrc + " <> " + calculatedCrc);

            try
            {
                var group = new DeltaAutoTestGroup
                {
                    Name = (string)xGroup["Name"],
                    Version = (int)xGroup["Version"]
                };
                // A missing "AutoTests" key makes this loop throw NullReferenceException, which
                // the filter below rewraps; tests keep their order in the file.
                foreach (var xTests in xGroup["AutoTests"])
                {
                    var tests = new DeltaAutoTests((string)xTests["Name"]);
                    tests.AddRange(xTests["Measurements"].Select(ReadMeasurement));
                    group.AutoTests.Add(tests);
                }

                return group;
            }
            catch (Exception ex) when (ex is ArgumentException || ex is InvalidCastException || ex is NullReferenceException || ex is InvalidOperationException)
            {
                throw new DeltaAutoTestJsonParsingException(ex);
            }
        }

        private static JObject WriteMeasurement(AutoTestMeasurement measurement)
        {
            return new JObject
            {
                ["Name"] = measurement.Name,
                ["DataDisplayId"] = measurement.DataDisplayId,
                ["DisplayIndex"] = measurement.DisplayIndex,
                ["FunctionId"] = measurement.FunctionId,
                ["SubFunctionId"] = measurement.SubFunctionId,
                ["Parameters"] = new JArray(measurement.Parameters.Select(WriteParam)),
                ["Limits"] = new JArray(measurement.Limits.Select(WriteParam))
            };
        }

        /// <summary>
        /// Parameters and limits share this layout, so one reader shape serves both.
        /// </summary>
        private static JObject WriteParam(ParamBase param)
        {
            return new JObject
            {
                ["Index"] = param.Index,
                ["Name"] = param.Name,
                ["DataDisplayId"] = param.DataDisplayId,
                ["UseIndexValue"] = param.UseIndexValue,
                ["Values"] = new JArray(param.Values.Select(v => new JObject
                {
                    ["Index"] = v.Index,
                    ["Value"] = v.Value,
                    ["Unit"] = v.Unit,
                    ["DisplayValue"] = v.DisplayValue
                })),
                ["Selected"] = param.SelectedValue == null ? -1 : param.Values.FindIndex(v => v.GuId == param.SelectedValue.GuId)
            };
        }

        /// <summary>
        /// Key names here must match WriteMeasurement and WriteParam exactly.
        /// </summary>
        private static AutoTestMeasurement ReadMeasurement(JToken xMeasurement)
        {
            var measurement = new AutoTestMeasurement
            {
                Name = (string)xMeasurement["Name"],
                DataDisplayId = (int)xMeasurement["DataDisplayId"],
                DisplayIndex = (int)xMeasurement["DisplayIndex"],
                FunctionId = (int)xMeasurement["FunctionId"],
                SubFunctionId = (int)xMeasurement["SubFunctionId"]
            };
            // Select runs after CreateNew because the stored position refers to the Values of the
            // newly built object.
            foreach (var xParam in xMeasurement["Parameters"])
                measurement.Parameters.Add(Select(AutoTestMeasParameter.CreateNew((int)xParam["Index"], (string)xParam["Name"],
                    (int)xParam["DataDisplayId"], (bool)xParam["UseIndexValue"], ReadValues(xParam)), xParam));
            foreach (var xParam in xMeasurement["Limits"])
                measurement.Limits.Add(Select(AutoTestMeasLimit.CreateNew((int)xParam["Index"], (string)xParam["Name"],
                    (int)xParam["DataDisplayId"], (bool)xParam["UseIndexValue"], ReadValues(xParam)), xParam));
            return measurement;
        }

        /// <summary>
        /// Index is read as a string, just as the catalogue reader reads it.
        /// </summary>
        private static AutoTestValue[] ReadValues(JToken xParam)
        {
            return xParam["Values"].Select(v => AutoTestValue.CreateNew((string)v["Index"], (string)v["Value"],
                (string)v["Unit"], (string)v["DisplayValue"])).ToArray();
        }

        /// <summary>
        /// Restores the selection by position: "Selected" 1 picks the second value, while -1 leaves
        /// the selection unset.
        /// </summary>
        private static T Select<T>(T param, JToken xParam) where T : ParamBase
        {
            var selected = (int)xParam["Selected"];
            if (selected >= 0)
                param.SelectedValue = param.Values[selected];
            return param;
        }

        /// <summary>
        /// Nothing to release; it lets callers wrap the class in using.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
