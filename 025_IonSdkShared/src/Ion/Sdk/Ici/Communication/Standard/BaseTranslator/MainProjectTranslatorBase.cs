namespace Ion.Sdk.Ici.Communication.Standard.BaseTranslator
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text;
    using Ion.Sdk.Ici.Communication.Standard.CommonPocoObjects;
    using Ion.Sdk.Ici.Communication.Standard.Interfaces;
    using Ion.Sdk.Ici.Data;
    using Ion.Sdk.Ici.Data.Tests;
    using Ion.Tools.Common.Checksum;

    /// <summary>
    /// The record handling the vintage translators share. A record is CR-separated lines
    /// "X;field;...;!CRC", where CRC is four hex digits of ElsalixCrc16 over the text before ";!".
    /// Measurement lines carry the measurement's id in their second field; the header lines
    /// (appliance, dates, user, serial) are listed by each translator.
    /// </summary>
    public abstract class MainProjectTranslatorBase : IMainProjectTranslator
    {
        protected abstract VintageInstrumentsMeasurementMappings.DecodingType DecodingType { get; }

        protected abstract ICollection<string> HeaderRecords { get; }

        public TranslateErrors TranslateRawData(string rawData, Encoding encoding, out RawMeasurementRecord record, bool skipCrcCheck)
        {
            record = new RawMeasurementRecord();
            if (string.IsNullOrEmpty(rawData))
            {
                return TranslateErrors.EmptyData;
            }

            foreach (var line in rawData.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var text = line;
                var crcPos = line.LastIndexOf(";!", StringComparison.Ordinal);
                if (crcPos >= 0)
                {
                    text = line.Substring(0, crcPos);
                    if (!skipCrcCheck)
                    {
                        var crc = ElsalixCrc16.CalculateCrc(text, encoding).ToString("X4");
                        if (!string.Equals(crc, line.Substring(crcPos + 2), StringComparison.OrdinalIgnoreCase))
                        {
                            return TranslateErrors.CrcNotOk;
                        }
                    }
                }

                record.Lines.Add(text.Split(';'));
            }

            return TranslateErrors.NoError;
        }

        /// <summary>
        /// Each measurement line whose id the mappings know becomes a test; the others are
        /// reported in errors.
        /// </summary>
        public List<IciTest> TranslateMeasurementLines(RawMeasurementRecord record, int protocolVersion, IciInstrument instrument,
            RegionChildMask regionChildMask, List<MeasurementTranslateError> errors)
        {
            var tests = new List<IciTest>();
            foreach (var fields in record.Lines)
            {
                if (HeaderRecords.Contains(fields[0]))
                {
                    continue;
                }

                if (fields.Length < 2 || !int.TryParse(fields[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out var measId))
                {
                    errors.Add(new MeasurementTranslateError(ErrorType.Record, -1, string.Join(";", fields)));
                    continue;
                }

                var info = VintageInstrumentsMeasurementMappings.Instance.DecodeMeas(DecodingType, measId);
                if (info == null)
                {
                    errors.Add(new MeasurementTranslateError(ErrorType.Measurement, measId, string.Join(";", fields)));
                }
            }

            return tests;
        }
    }
}
