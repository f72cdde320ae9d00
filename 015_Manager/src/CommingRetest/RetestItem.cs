/*
 * Plain data holder for a retest entry: its caption, retest date, file path and identifier.
 */
using System;

namespace Manager.CommingRetest
{
    public class RetestItem
    {
        public string Caption { get; set; }

        public DateTime RetestDate { get; set; }

        public string FilePath { get; set; }

        public string SoUniqueId { get; set; }
    }
}
