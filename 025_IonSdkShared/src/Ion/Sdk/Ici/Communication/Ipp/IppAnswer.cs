using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Ion.Sdk.Ici.Communication.Ipp
{
    /// <summary>
    /// Collects the rows an instrument sends back for one command. A row "DONE" ends the
    /// answer, "ERROR;E&lt;n&gt;" ends it with error n; every other row is split at ';' and its
    /// "TAG=VALUE" fields are kept in order (a field without '=' is the echoed command name).
    /// </summary>
    internal class IppAnswer
    {
        internal const string EndMarker = "DONE";

        public List<TaggedValue> Values { get; } = new List<TaggedValue>();

        public int ErrorNumber { get; private set; }

        public bool IsComplete { get; private set; }

        /// <summary>
        /// The answer is one row, which ends it.
        /// </summary>
        public bool SingleRow { get; set; }

        /// <summary>
        /// Takes the text of one received packet, which may hold several rows.
        /// </summary>
        public void Add(string text)
        {
            foreach (var row in text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (IsComplete)
                    return;

                if (row == EndMarker)
                {
                    IsComplete = true;
                    continue;
                }

                if (row.StartsWith("ERROR;E", StringComparison.Ordinal))
                {
                    ErrorNumber = int.TryParse(row.Substring(7), NumberStyles.Integer, CultureInfo.InvariantCulture, out var number) ? number : -1;
                    IsComplete = true;
                    continue;
                }

                Values.AddRange(row.Split(';')
                    .Where(f => f.Contains("="))
                    .Select(f => new TaggedValue(f.Substring(0, f.IndexOf('=')), f.Substring(f.IndexOf('=') + 1))));
                if (SingleRow)
                    IsComplete = true;
            }
        }
    }
}
