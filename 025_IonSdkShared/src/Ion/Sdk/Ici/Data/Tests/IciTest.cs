using System;
using Ion.Sdk.Ici.Data.Common;

namespace Ion.Sdk.Ici.Data.Tests
{
    /// <summary>
    /// A test done on a structure object: a single measurement or an inspection.
    /// </summary>
    public abstract class IciTest
    {
        public string Guid { get; set; } = System.Guid.NewGuid().ToString();

        public IciStatus Status { get; set; }

        public DateTime TestDateTime { get; set; }
    }
}
