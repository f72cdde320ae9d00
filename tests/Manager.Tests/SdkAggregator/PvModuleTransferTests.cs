using System.Linq;
using Ion.Tools.Results;
using IxvoTro.StructureTranslator.Models.Connection.Ethernet;
using IxvoTro.StructureTranslator.SdkAggregator;
using Manager.Tests.Instruments;
using Xunit;

namespace Manager.Tests.SdkAggregator
{
    public class PvModuleTransferTests
    {
        [Fact]
        public void InstrumentsPvModulesBecomeDatabaseModules()
        {
            // The values' unit prefixes come from the data display catalogues.
            _ = Manager.Tests.InterLayer.Catalogues.Folder;
            using (var instrument = StandIn.StartTcp())
            using (var sdk = new SdkInstrumentAggregatorFactory(new EthernetPhyConnection { HostName = "127.0.0.1", Port = instrument.Port }))
            {
                sdk.OpenConnection();

                var modules = sdk.DownloadPvModules();

                Assert.True(modules.IsSuccess, modules.ToString());
                var module = Assert.Single(modules.Value);
                Assert.Equal("Sun 250", module.ShortName.Value);
                Assert.Equal(250d, module.NominalPower.Value);
                // Impp is compared only to six decimal places, unlike the exact comparisons around
                // it.
                Assert.Equal(8.12, module.Impp.Value, 6);
                Assert.Equal(0.70, module.BifacialityFactor.Value);
                Assert.Equal("P00AB", module.GuId);

                // The instruments reached over IPP keep no PV modules of their own.
                Assert.True(sdk.UploadPvModules(modules.Value).HasError<Error.NotSupported>());
            }
        }
    }
}
