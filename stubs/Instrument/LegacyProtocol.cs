// Stand-in for a measuring instrument: the legacy text protocol (one command a line, answers closed by "SER").
using System;
using System.Linq;

namespace InstrumentStandIn
{
    public class LegacyProtocol
    {
        private readonly InstrumentData _data;

        public LegacyProtocol(InstrumentData data)
        {
            _data = data;
        }

        /// <summary>
        /// The answer to one command line (without its CR/LF); null for a command the instrument
        /// does not know, which it leaves unanswered.
        /// </summary>
        public string Answer(string command)
        {
            var parts = command.Split(';');
            switch (parts[0])
            {
                case "MRD":
                case "MEX":
                    return "SER\r";
                case "MWH":
                    return string.Concat(_data.InfoLines.Select(l => l + "\r")) + "SER\r";
                case "MNU":
                    return _data.Measurements.Count + "SER\r";
                case "MNN":
                    return _data.Names.Count + "SER\r";
                case "MR1":
                    return Indexed(parts, _data.Measurements.Count, i => _data.Measurements[i] + "SER\r");
                case "MN1":
                    return Indexed(parts, _data.Names.Count, i => InstrumentData.WithCrc(_data.Names[i]) + "SER\r");
                case "MCM":
                    _data.Measurements.Clear();
                    _data.Names.Clear();
                    _data.UploadedObjects.Clear();
                    return "0\r0\r0\rSER\r";
                case "MAS":
                    _data.UploadedObjects.Add(command);
                    return "SER\r";
                case "DEBUG":
                    return "SER\r";
                default:
                    return null;
            }
        }

        private static string Indexed(string[] parts, int count, Func<int, string> answer)
        {
            int index;
            if (parts.Length < 2 || !int.TryParse(parts[1], out index) || index < 1 || index > count)
                return "ERRSER\r";
            return answer(index - 1);
        }
    }
}
