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

        public string Comment { get; set; }

        /// <summary>
        /// The Guid of the project's instrument (IciInstrument.Guid) that made the test.
        /// </summary>
        public string InstrumentGuid { get; set; }
    }
}
