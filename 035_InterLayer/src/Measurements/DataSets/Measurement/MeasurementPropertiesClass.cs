/*
 * Tracks which parameters or results of a measurement are marked obsolete, and from which version.
 * It keeps them in lists whose own add methods skip an item id already present. It also holds four
 * boolean flags per measurement, which the SQLite loader fills.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace InterLayer.Measurements.DataSets.Measurement
{
    [Serializable]
    public class ObsoleteItemOnMeasurement
    {
        public int ItemId { get; }
        public string ObsoleteFrom { get; }

        public ObsoleteItemOnMeasurement(int itemId, string obsoleteFrom = null)
        {
            ItemId = itemId;
            // A null version falls back to IntLayer.LocalSvnRevision, so a caller that omits it
            // gets that value rather than null.
            ObsoleteFrom = obsoleteFrom ?? IntLayer.LocalSvnRevision;
        }
    }


    [Serializable]
    public class BaseObsoleteList<T> : List<T> where T : ObsoleteItemOnMeasurement
    {
        /// <summary>
        /// These methods hide rather than override, so the duplicate check runs only when the call
        /// goes through a BaseObsoleteList-typed reference.
        /// </summary>
        public new void Add(T item)
        {
            // Duplicates are detected by ItemId, not by reference, so a second entry for the same
            // id is silently dropped along with its ObsoleteFrom.
            if (this.Any(a => a.ItemId == item.ItemId)) return;

            base.Add(item);
        }

        public new void AddRange(IEnumerable<T> items)
        {
            foreach (var item in items)
                Add(item);
        }

        public new void Insert(int index, T item)
        {
            if (this.Any(a => a.ItemId == item.ItemId)) return;

            base.Insert(index, item);
        }
    }

    [Serializable]
    public class MeasurementProperties
    {
        public bool TouchPreTest { get; set; }
        public bool HvStart { get; set; }
        public bool PasswordLock { get; set; }
        public bool KeyHwRun { get; set; }
    }
}
