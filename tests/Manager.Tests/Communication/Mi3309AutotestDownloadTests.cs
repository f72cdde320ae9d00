using System;
using System.IO;
using System.Reflection;
using IxvoTro.StructureTranslator.Models.Connection.Ethernet;
using IxvoTro.StructureTranslator.Models.Connection.Serial;
using IxvoTro.StructureTranslator.SdkAggregator;
using IxvoTro.StructureTranslator.SdkAggregator.Factory;
using Manager.Tests.Instruments;
using Xunit;

namespace Manager.Tests.Communication
{
    public class Mi3309AutotestDownloadTests
    {
        /// <summary>
        /// The MI 3309 download as DownloadMI3309AutoSequence runs it: the group is downloaded and
        /// saved as its JSON file. The MI 3309 speaks over serial only and Mono's SerialPort opens
        /// no pseudo-terminal, so the factory is handed the channel to the stand-in on a loopback
        /// port in place of its serial one.
        /// </summary>
        [Fact]
        public void AutotestGroupIsDownloadedAndSavedAsJson()
        {
            using (var instrument = StandIn.StartTcp())
            using (var factory = new SdkDeltaFactory(new SerialPhyConnection(), false))
            {
                var sdk = typeof(SdkDeltaFactory).Assembly;
                var tcp = Activator.CreateInstance(sdk.GetType("IxvoTro.StructureTranslator.SdkAggregator.PhyCommunications.EthernetChannelAggregator"),
                    BindingFlags.NonPublic | BindingFlags.Instance, null,
                    new object[] { new EthernetPhyConnection { HostName = "127.0.0.1", Port = instrument.Port }, ConnectionProperties.GetStandardProperties(), false }, null);
                typeof(SdkDeltaFactory).GetField("_channel", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(factory, tcp);

                var (status, group) = factory.DownloadAutoTestGroup();

                Assert.True(status.IsSuccess, status.ToString());
                var target = Path.GetTempFileName();
                using (var json = new SdkDeltaJsonFactory())
                {
                    Assert.True(json.SaveToJson(group, target).IsSuccess);
                    var loaded = json.LoadFromJson(target);
                    Assert.True(loaded.IsSuccess, loaded.ToString());
                    Assert.Equal("Class I", Assert.Single(loaded.Value.AutoTests).Name);
                }
            }
        }
    }
}
