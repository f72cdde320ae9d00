/*
 * Turns a raw text block from an instrument into a structure object with its measurements.
 * ParseAndTranslateStructureObjectWithMeasurements runs TranslateRawData to split the block into
 * typed records and check line checksums. It then builds the structure object from the collected
 * level indices and types through CreateStructureObject. Finally it turns each F line into a
 * measurement using the matching MeasurementTranslation. ParseSimpleObjectName handles a single S
 * or S2 name line on its own. The measurement path reports success as null, while the name path
 * returns a result carrying NoError.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Ion.Translator.Base;
using Ion.Translator.TrDvDePeM.Model;
using Ion.Tools.Common.Checksum;
using InterLayer.Core;
using IxvoTro.BaseStructures;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureCommon;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureMeasurements;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureObjects;
using IxvoTro.StructureTranslator.Helpers;
using InterLayer.Measurements.DataSets.Measurement;

namespace Ion.Translator.TrDvDePeM.Translator
{
    public class TranslatorWorker
    {
        /// <summary>
        /// P and P2 lines carry this many level indices followed by this many level types.
        /// </summary>
        private const int InstrumentLevelCount = 3;

        public static TranslateErrorWithInternalException ParseAndTranslateStructureObjectWithMeasurements(string dataIn, StructureInstrument instrument, out TrStructureObject trStructureObject)
        {
            trStructureObject = null;
            if (string.IsNullOrEmpty(dataIn)) return new TranslateErrorWithInternalException(null, TranslateErrors.Error_EmptyData);
            // One leading CR or LF is dropped, then a further CR/LF pair if the text still begins
            // with one.
            if (dataIn.StartsWith("\r") || dataIn.StartsWith("\n")) dataIn = dataIn.Substring(1, dataIn.Length - 1);
            if (dataIn.StartsWith("\r\n") || dataIn.StartsWith("\n\r")) dataIn = dataIn.Substring(2, dataIn.Length - 2);

            RawParsedStructureObject parsedObject = null;
            var error = TranslateRawData(dataIn, instrument.GetInstrumentEncoding(), out parsedObject);

            // Conversion failures inside TranslateRawData throw rather than return a code, so they
            // reach this method's caller as exceptions.
            if (error != TranslateErrors.NoError) return new TranslateErrorWithInternalException(error, "Error Parsing Raw data: " + dataIn);

            // An empty level list makes CreateStructureObject throw, because it reads the list's
            // last entry.
            var err3 = CreateStructureObject(out trStructureObject, instrument, parsedObject.IndexLevelsAndTypes);

            if (err3 != null) return err3;

            //now create measurements...
            foreach (string measLine in parsedObject.MeasurementLines)
            {
                try
                {
                    // Field 1 is the function id and field 2 the sub-function id. A short line or
                    // a non-numeric field throws, and the catch below reports it as
                    // Error_ParsingData.
                    var measString = measLine.Split(';');
                    int funct = Convert.ToInt32(measString[1]);
                    int subFunct = Convert.ToInt32(measString[2]);

                    // SingleOrDefault returns null when nothing matches, giving Error_Measurement.
                    // It throws when several translations match, which lands in the catch.
                    MeasurementTranslation measurementTranslation =
                        MeasurementTranslationDictionary.IdTranslator.SingleOrDefault(c =>
                                c.FunctionIds.Contains(funct) && c.SubFunctionIds.Contains(subFunct));

                    if (measurementTranslation == null) return new TranslateErrorWithInternalException(TranslateErrors.Error_Measurement, "Error Parsing Measurement data: " + measLine);

                    // Built from the D line's date and guid plus the instrument serial number.
                    // Without a D line the date is DateTime's default and the guid is null.
                    string measurementId = ParsingToMeasurementObjects.CreateMeasurementGuId(parsedObject.MeasurementDateTime,
                        instrument.SerialNumber, parsedObject.MeasurementGuId);

                    var measurementContent = new TrMeasurementStructureObject(RandomGenerator.Generate(16, false), measurementTranslation.DataDisplayId);

                    var trErr = measurementTranslation.Translate(measLine, measurementContent);

                    // The id and timestamp are written before the translation error is checked.
                    // Parameters with base object ids 0 and 1 must each exist exactly once, or
                    // Single throws.
                    measurementContent.SetMeasurementId(measurementId);
                    measurementContent.MeasurementParameters.Single(x => x.BaseObject.Id == 0).
                        AddValue(new TrDataValue(measurementId, false));

                    measurementContent.MeasurementParameters.Single(x => x.BaseObject.Id == 1).
                        AddValue(new TrDataValue(ElsalixDateTimeHelper.ToElsalixDateTime(parsedObject.MeasurementDateTime), false));

                    measurementContent.SetInstrument(instrument);

                    if (trErr != null) return trErr;

                    trStructureObject.MeasurementObjects.Add(measurementContent);
                }
                catch (Exception)
                {
                    return new TranslateErrorWithInternalException(TranslateErrors.Error_ParsingData, "Error Parsing Measurement data: " + measLine);
                }
            }

            return null;
        }

        /// <summary>
        /// Splitting on CR alone leaves each chunk possibly starting with the LF of a CRLF pair,
        /// which the strip below removes. Lines are handled in order: A, D and R lines replace what
        /// an earlier line of the same type set, while P and F lines append. Lines of any other
        /// type are ignored.
        /// </summary>
        private static TranslateErrors TranslateRawData(string data, Encoding encoding, out RawParsedStructureObject rawParsedObject, bool checkCrc = true)
        {
            rawParsedObject = new RawParsedStructureObject();
            var splitedData = data.Split('\r');

            rawParsedObject.OriginalStringChunk = data;

            foreach (string rawString in splitedData)
            {
                string crcCalc = null;
                string rawStringSep = rawString;
                if (rawStringSep.StartsWith("\r") || rawStringSep.StartsWith("\n")) rawStringSep = rawStringSep.Substring(1, rawStringSep.Length - 1);
                if (rawStringSep.StartsWith("\r\n") || rawStringSep.StartsWith("\n\r")) rawStringSep = rawStringSep.Substring(2, rawStringSep.Length - 2);

                var splittedRaw = rawStringSep.Split(';');

                // A line containing ';!' carries a checksum. The CRC-16 of everything before the
                // marker, formatted as four uppercase hex digits, must equal the text after it
                // exactly; for example, a CRC of 0x1A2B must be followed by '1A2B'. A mismatch
                // aborts the whole block, and lines without the marker are not checked.
                if (rawStringSep.Contains(";!") & checkCrc)
                {
                    var split = Regex.Split(rawStringSep, ";!");
                    var calcedCrc = ElsalixCrc16.CalculateCrc(split[0], encoding);
                    crcCalc = calcedCrc.ToString("X4");

                    if (string.CompareOrdinal(split[1], crcCalc) != 0)
                    {
                        return TranslateErrors.Error_Crc;
                    }

                    rawParsedObject.CrcValue = split[1];
                }

                switch (splittedRaw[0])
                {
                    case "A":
                        // Fields 1, 2 and 3 are the measurement count, status and type id; a
                        // non-numeric field throws.
                        rawParsedObject.Autotest = new RawParsedStructureAutotestObject
                        {
                            NumberOfMeasurementsInAutoTest = Convert.ToInt32(splittedRaw[1]),
                            AutotestStatus = Convert.ToInt32(splittedRaw[2]),
                            AutotestTypeId = Convert.ToInt32(splittedRaw[3])
                        };
                        break;
                    case "P":
                    case "P2":
                        // Fields 1 to 3 hold the level indices and fields 4 to 6 the level types,
                        // and a level whose index is 0 or less is skipped. For example,
                        // 'P;2;5;0;38;39;40' adds level 0 (index 2, type 38) and level 1 (index 5,
                        // type 39).
                        for (int level = 0; level < InstrumentLevelCount; level++)
                        {
                            LevelIndexAndType indexType = new LevelIndexAndType
                            {
                                Level = level,
                                LevelIndex = Convert.ToInt32(splittedRaw[level + 1]),
                                LevelType = Convert.ToInt32(splittedRaw[level + 4]),
                            };
                            if (indexType.LevelIndex > 0) rawParsedObject.IndexLevelsAndTypes.Add(indexType);
                        }
                        rawParsedObject.OriginalStringLine = rawStringSep;
                        break;
                    case "D":
                        // Fields 1 to 6 are day, month, year, hour, minute and second. A date that
                        // fails to parse falls back to the fixed fallback date. A time that fails
                        // to parse becomes midnight, since only the hour, minute and second of the
                        // fallback are used.
                        string dateString = splittedRaw[1] + "." + splittedRaw[2] + "." + splittedRaw[3];
                        string timeString = splittedRaw[4] + ":" + splittedRaw[5] + ":" + splittedRaw[6];
                        DateTime date;
                        DateTime time;
                        if (!DateTime.TryParseExact(dateString, "dd.MM.yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                            date = new DateTime(1800, 1, 1);

                        if (!DateTime.TryParseExact(timeString, "HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out time))
                            time = new DateTime(1800, 1, 1);

                        // Field 7 is the guid. When it is missing or is the '!' checksum marker,
                        // the eight-zero placeholder is used instead.
                        string guid = "";
                        try
                        {
                            guid = splittedRaw[7].StartsWith("!") ? "00000000" : splittedRaw[7];
                        }
                        catch (Exception)
                        {
                            guid = "00000000";
                        }

                        rawParsedObject.MeasurementDateTime = new DateTime(date.Year, date.Month, date.Day,
                            time.Hour, time.Minute, time.Second);
                        rawParsedObject.MeasurementGuId = guid;

                        break;
                    case "R":
                        if (rawParsedObject == null) rawParsedObject = new RawParsedStructureObject();
                        // Fields 1 to 3 are day, month and year; out-of-range values make the
                        // DateTime constructor throw.
                        rawParsedObject.ReTestDateTime = new DateTime(Convert.ToInt32(splittedRaw[3]), Convert.ToInt32(splittedRaw[2]),
                            Convert.ToInt32(splittedRaw[1]));
                        break;
                    case "F":
                        if (rawParsedObject == null) rawParsedObject = new RawParsedStructureObject();
                        // The whole line is kept, including any checksum suffix, and is split into
                        // fields later for each measurement.
                        rawParsedObject.MeasurementLines.Add(rawStringSep);
                        break;
                }
            }

            return TranslateErrors.NoError;
        }

        /// <summary>
        /// Each level index is appended as three zero-padded digits in level order; for example,
        /// indices 2 and 5 add '002005'. An index above 999 adds more than three digits.
        /// </summary>
        public static string CreateStructureMeasurementGuId(StructureInstrument instrument, List<LevelIndexAndType> indexAndTypes)
        {
            string basicId = instrument.GetSerAndStGuid();

            foreach (LevelIndexAndType lIndexAndLevel in indexAndTypes.OrderBy(c => c.Level))
            {
                basicId += lIndexAndLevel.LevelIndex.ToString("D3");
            }

            return basicId;
        }

        public static TranslateErrorWithInternalException CreateStructureObject(out TrStructureObject structureObject, StructureInstrument instrument, List<LevelIndexAndType> levelIndexAndTypes, int overrideOldObjectType = -1)
        {
            structureObject = new TrStructureObject(instrument, RandomGenerator.Generate(16, false));
            structureObject.GuIds.OriginalGuId =
                structureObject.GuIds.PossitionGuId = CreateStructureMeasurementGuId(instrument, levelIndexAndTypes);

            // The last entry's type picks the structure object type; when the list comes from a P
            // line, that entry is the deepest kept level. An overrideOldObjectType of 0 or more
            // replaces it. For example, old type 39 maps to new id 121.
            var lastIndexType = levelIndexAndTypes.Last().LevelType;
            if (overrideOldObjectType > -1) lastIndexType = overrideOldObjectType;

            var strucId = ValuesTranslationDefinitions.StructureObjectsTranslations.
                SingleOrDefault(c => c.OldId == lastIndexType);

            if (strucId == null)
                return new TranslateErrorWithInternalException(TranslateErrors.Error_InvalidStructureObject,
                    string.Format("Can not translate old StructureObjectId: {0}", lastIndexType));

            structureObject.SetBaseObjectId(strucId.NewId, false);
            // The last entry's index becomes both the level index and the position.
            var i = levelIndexAndTypes.Last().LevelIndex;
            structureObject.SetIndexOfLevel(i);
            structureObject.Possition = i;

            structureObject.IndexLevelsAndTypes.AddRange(levelIndexAndTypes);

            return null;
        }

        /// <summary>
        /// On success this returns a non-null result carrying NoError. A line of any type other
        /// than S or S2 yields an empty name.
        /// </summary>
        public static TranslateErrorWithInternalException ParseSimpleObjectName(string data, Encoding encoding, out StructureObjectName returnedData)
        {
            returnedData = null;

            const int instrumentLevelCount = 3;

            if (string.IsNullOrEmpty(data)) return new TranslateErrorWithInternalException(null, TranslateErrors.Error_EmptyData);

            string crcCalc = null;
            string rawString = data;
            if (rawString.StartsWith("\r") || rawString.StartsWith("\n")) rawString = rawString.Substring(1, rawString.Length - 1);
            if (rawString.StartsWith("\r\n") || rawString.StartsWith("\n\r")) rawString = rawString.Substring(2, rawString.Length - 2);

            var splittedRaw = rawString.Split(';');

            // The checksum is checked whenever the marker is present; unlike TranslateRawData,
            // there is no flag to skip it.
            if (rawString.Contains(";!"))
            {
                var split = Regex.Split(rawString, ";!");
                var calcedCrc = ElsalixCrc16.CalculateCrc(split[0], encoding);
                crcCalc = calcedCrc.ToString("X4");

                if (string.CompareOrdinal(split[1], crcCalc) != 0)
                {
                    return new TranslateErrorWithInternalException(null, TranslateErrors.Error_Crc);
                }
            }

            StructureObjectName returnName = new StructureObjectName();

            switch (splittedRaw[0])
            {
                case "S":
                case "S2":
                    // Fields 1 to 3 are level indices, kept only when above zero; field 4 is the
                    // type and field 5 the name. No level types are set here, so they keep their
                    // default.
                    for (int level = 0; level < instrumentLevelCount; level++)
                    {
                        LevelIndexAndType indexType = new LevelIndexAndType
                        {
                            Level = level,
                            LevelIndex = Convert.ToInt32(splittedRaw[level + 1]),
                        };
                        if (indexType.LevelIndex > 0) returnName.IndexLevelsAndTypes.Add(indexType);
                    }

                    returnName.Type = Convert.ToInt32(splittedRaw[1 + instrumentLevelCount]);
                    returnName.Name = splittedRaw[1 + instrumentLevelCount + 1];

                    // An optional field 6 holds hex text, two digits per character, which is
                    // turned into the original id with NUL characters removed; for example,
                    // '41420000' becomes 'AB'. A field starting with '!' is the checksum marker
                    // rather than an id. An odd digit count makes Substring throw.
                    if (splittedRaw.Count() > 1 + instrumentLevelCount + 2 && !splittedRaw[1 + instrumentLevelCount + 2].StartsWith("!"))
                    {
                        StringBuilder stringDest = new StringBuilder();
                        string hexSource = splittedRaw[1 + instrumentLevelCount + 2];
                        for (int i = 0; i < hexSource.Length; i += 2)
                        {
                            string hs = hexSource.Substring(i, 2);
                            stringDest.Append(Convert.ToChar(Convert.ToUInt32(hs, 16)));
                        }
                        returnName.OriginalId = stringDest.ToString().Replace("\0", string.Empty);
                    }
                    returnName.OriginalStringLine = rawString;
                    break;
            }

            returnedData = returnName;

            return new TranslateErrorWithInternalException(null, TranslateErrors.NoError);
        }
    }

    /// <summary>
    /// Collects the records gathered by TranslateRawData. The constructor creates the lists so that
    /// parsing can append to them without null checks.
    /// </summary>
    class RawParsedStructureObject
    {
        public string OperatorName { get; set; }
        public string EncodedFunctionName { get; set; }
        public string LocationName { get; set; }

        public string OriginalStringLine { get; set; }
        public string OriginalStringChunk { get; set; }

        public List<LevelIndexAndType> IndexLevelsAndTypes { get; set; }

        public RawParsedStructureAutotestObject Autotest { get; set; }

        public string CrcValue { get; set; }

        public DateTime MeasurementDateTime { get; set; }

        public string MeasurementGuId { get; set; }

        public DateTime ReTestDateTime { get; set; }

        public List<string> MeasurementLines { get; set; }

        public List<RawParsedStructureObject> Children { get; set; }

        public RawParsedStructureObject()
        {
            MeasurementLines = new List<string>();
            Children = new List<RawParsedStructureObject>();
            IndexLevelsAndTypes = new List<LevelIndexAndType>();
        }
    }

    public class RawParsedStructureAutotestObject
    {
        public int AutotestTypeId { get; set; }
        public int NumberOfMeasurementsInAutoTest { get; set; }
        public int AutotestStatus { get; set; }
    }
}
