namespace Ion.Sdk.Ici.Communication.Standard
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A channel to an instrument of the vintage (non-IPP) families, which can also hand over its
    /// memory as raw record lines: the measurement records and the name records.
    /// </summary>
    public abstract class StandardInstrumentChannelBase : InstrumentChannel
    {
        public abstract IciTask<Tuple<List<string>, List<string>>> DownloadToRawVintageData();
    }
}
