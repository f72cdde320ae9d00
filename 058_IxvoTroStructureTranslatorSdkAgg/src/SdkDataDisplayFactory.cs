/*
 * Exposes the data display version by resolving the registered IDataDisplayLoader from
 * CompositionRoot on each call; both methods return that loader's DataDisplayVersion property.
 */
using IxvoTro.StructureTranslator.Models.Interfaces;
using IxvoTro.StructureTranslator.SdkAggregator.Factory;
using IxvoTro.StructureTranslator.SdkAggregator.PhyCommunications.Base;

namespace IxvoTro.StructureTranslator.SdkAggregator
{
    public class SdkDataDisplayFactory : BaseNoChannelAggregator
    {
        public SdkDataDisplayFactory() : base(true)
        {
        }

        public string GetDataDisplayVersion()
        {
            return CompositionRoot.Resolve<IDataDisplayLoader>().DataDisplayVersion;
        }

        public string GetDataDisplayAssemblyVersionString()
        {
            return CompositionRoot.Resolve<IDataDisplayLoader>().DataDisplayVersion;
        }
    }
}
