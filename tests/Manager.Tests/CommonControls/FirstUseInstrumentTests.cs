using System.Threading;
using CommonControls.Wizards;
using Manager.AppUtility;
using Manager.Main.Communication;
using Manager.Tests.Instruments;
using Manager.Tests.InterLayer;
using Xunit;

namespace Manager.Tests.CommonControls
{
    public class FirstUseInstrumentTests
    {
        [Fact]
        public void TheWizardReadsTheInstrumentOnTheLastUsedEthernetAddress()
        {
            Assert.NotNull(Catalogues.IntLayer);
            var settings = ApplicationSettings.ApplicationSettingsPOCO;
            // Captures the three values the finally block restores.
            var (connection, address, port) = (CommunicationHelper.LastConnection, settings.LastUsedEthernetAddress, settings.LastUsedEthernetPort);
            using (var instrument = StandIn.StartTcp())
            {
                try
                {
                    CommunicationHelper.LastConnection = ConnectionType.Ethernet;
                    settings.LastUsedEthernetAddress = "127.0.0.1";
                    settings.LastUsedEthernetPort = instrument.Port;

                    // A fresh, never-cancelled token source, so the read runs to its end.
                    var data = InstrumentData.Get(new CancellationTokenSource());

                    Assert.Equal("12130592", data.Data.SerialNumber);
                    Assert.Equal("MI 3102", data.Data.MiName);
                }
                finally
                {
                    CommunicationHelper.LastConnection = connection;
                    settings.LastUsedEthernetAddress = address;
                    settings.LastUsedEthernetPort = port;
                }
            }
        }
    }
}
