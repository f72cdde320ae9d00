using System.IO;
using Ion.Tools.Results;
using IxvoTro.StructureTranslator.Models.Connection.Ethernet;
using IxvoTro.StructureTranslator.SdkAggregator;
using Manager.Tests.Instruments;
using Xunit;

namespace Manager.Tests.SdkAggregator
{
    public class CustomListTests
    {
        [Theory]
        [InlineData("1.7", true)]
        [InlineData("1.4", false)]
        public void CustomListGoesUpAndComesBackFromProtocol17On(string protocolVersion, bool supported)
        {
            using (var instrument = StandIn.StartTcp())
            {
                // Drops every info line with key 15, so the instrument reports only the protocol
                // version given by the test case.
                instrument.Data.InfoLines.RemoveAll(l => l.StartsWith("15:"));
                instrument.Data.InfoLines.Add("15:" + protocolVersion);
                using (var sdk = new SdkInstrumentAggregatorFactory(new EthernetPhyConnection { HostName = "127.0.0.1", Port = instrument.Port }, false))
                {
                    sdk.OpenConnection();
                    var list = Path.GetTempFileName();
                    File.WriteAllText(list, "[ {\"Id\": 12, \"Values\": [\"Kitchen\", \"Garage\"]} ]");

                    var upload = sdk.UploadCustomList(new FileInfo(list));
                    var download = sdk.DownloadCustomList(new FileInfo(Path.GetTempFileName()));

                    Assert.True(supported == upload.IsSuccess, upload.ToString());
                    Assert.Equal(supported, download.IsSuccess);
                    if (!supported)
                    {
                        Assert.True(upload.HasError<Error.UploadFailed>());
                        return;
                    }

                    // The downloaded text has none of the spaces of the uploaded file, so it is
                    // compared with the compact form of the same list.
                    Assert.Equal("[{\"Id\":12,\"Values\":[\"Kitchen\",\"Garage\"]}]", File.ReadAllText(download.Value.FullName));
                }
            }
        }
    }
}
