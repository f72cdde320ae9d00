using System;
using Ion.Tools.IonLogger;
using IxvoTro.StructureTranslator.Models.Interfaces;
using IxvoTro.StructureTranslator.SdkAggregator.Factory;

namespace IxvoTro.StructureTranslator.SdkAggregator.PhyCommunications.Base
{
    /// <summary>
    /// Base of the factories that work without an instrument channel: they share the process
    /// logger and, when asked, load the data display database before their first use.
    /// </summary>
    public abstract class BaseNoChannelAggregator : IDisposable
    {
        protected IIonLogger Logger { get; }

        protected BaseNoChannelAggregator(bool loadInterLayer)
        {
            Logger = CompositionRoot.Resolve<IIonLogger>();
            if (loadInterLayer)
                CompositionRoot.Resolve<IDataDisplayLoader>().LoadDataDisplay();
        }

        public virtual void Dispose()
        {
        }
    }
}
