using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using InstrumentStandIn;
using Manager.AppUtility;
using Manager.Communication;
using Manager.Database.Autotests;
using Manager.Main.Autotest;
using Manager.Main.Communication;
using Manager.Tests.Instruments;
using Manager.Tests.InterLayer;
using Xunit;

namespace Manager.Tests.Communication
{
    /// <summary>
    /// The instrument jobs against the stand-in on a free loopback port, reached the way the
    /// program reaches it: the last used Ethernet connection in the settings.
    /// </summary>
    public class InstrumentJobTests
    {
        public InstrumentJobTests()
        {
            // The sequences read the catalogue, which the program loads as it starts.
            Assert.NotNull(Catalogues.IntLayer);
        }

        /// <summary>
        /// The stand-in as an instrument of the given profile; the catalogue knows AQAA (MI 3325)
        /// and not ABAA.
        /// </summary>
        private static InstrumentServer StartInstrument(string profileCode)
        {
            return StandIn.Start(line => line.Replace("ABAA", profileCode));
        }

        [Fact]
        public void InstrumentInfoIsReadInTheCommunicationDialog()
        {
            using (StartInstrument("AQAA"))
            {
                var sequence = new ReadInstrumentDataSequence("Instrument info");
                using (var dialog = new CommunicationDialog(sequence) { AutoStart = true })
                {
                    dialog.Show();
                    var clock = Stopwatch.StartNew();
                    while (dialog.Visible && clock.Elapsed < TimeSpan.FromSeconds(30))
                        Application.DoEvents();
                }

                Assert.Equal(StepState.FinishedOK, sequence.SequenceState);
                Assert.Equal("12130592", sequence.InstrumentData.SerialNumber);
                Assert.Equal("MI 3102", sequence.InstrumentData.MiName);
            }
        }

        [Fact]
        public void ProjectsOnTheInstrumentAreDownloadedAsANewProject()
        {
            // The program loads the catalogue language at start; the download asks for it. The
            // lock is undone afterwards, as a locked language keeps other tests from saving lists.
            var layer = global::InterLayer.InterLayer.IntLayer;
            var locked = layer.GetType().GetProperty("_lockedLanguage", BindingFlags.NonPublic | BindingFlags.Instance);
            var before = locked.GetValue(layer);
            using (StartInstrument("AQAA"))
            try
            {
                InterlayerUtils.SetInterlayerLanguage(new System.Globalization.CultureInfo("en-GB"));
                var sequence = new DownloadSequence();

                sequence.Execute();

                Assert.Equal(StepState.FinishedOK, sequence.SequenceState);
                Assert.True(sequence.IsNewData);
                Assert.Contains(sequence.DatasourceTV, node => node.Name == "Site A");
                // The project's record of the instrument (which a save writes) keeps the hardware version it reports.
                Assert.Equal("2.0", sequence.InstrumentData.HwVersion);
                Assert.Equal("2.0", sequence.DatasourceTV.Instruments.Single(x => x.Serial == sequence.InstrumentData.SerialNumber).HWVersion);
                // Each result keeps its own status, which the results grid and the reports show: the drill's R PE failed.
                var drill = new Manager.Database.DataSets.MeasurementInterlayerObject(sequence.DatasourceTV.Single(node => node.Id == "m2"));
                Assert.Equal(global::InterLayer.Common.Statuses.GeneralStatus.Fail, drill.RowDataSets.OfType<Manager.Database.GUIDataHelper.ResultTableRowData>().Single().Status.Value);
            }
            finally
            {
                locked.SetValue(layer, before);
            }
        }

        [Fact]
        public void AnUnknownInstrumentIsReadButNotSupported()
        {
            using (StartInstrument("ABAA"))
            {
                var sequence = new ReadInstrumentDataSequence("Instrument info");

                sequence.Execute();

                Assert.Equal("12130592", sequence.InstrumentData.SerialNumber);
                Assert.Equal(StepState.InstrumentNotSupported, sequence.Steps.Last().StepState);
                Assert.Equal(StepState.FinishedFailed, sequence.SequenceState);
            }
        }

        [Fact]
        public void NoInstrumentOnThePortFailsTheFirstStep()
        {
            using (var server = StartInstrument("AQAA"))
                server.Dispose();
            var sequence = new ReadInstrumentDataSequence("Instrument info");

            sequence.Execute();

            Assert.Equal(StepState.FinishedFailed, sequence.Steps[0].StepState);
            Assert.All(sequence.Steps.Skip(1), step => Assert.Equal(StepState.Skipped, step.StepState));
            Assert.Equal(Ion.Tools.Status.OperationResult.Error, sequence.Status.GeneralStatus);
        }

        /// <summary>
        /// An autotest of another region than the instrument's is not sent; the rest of the
        /// sequence still finishes.
        /// </summary>
        [Fact]
        public void AnAutotestOfAnotherRegionIsNotUploaded()
        {
            using (var instrument = StartInstrument("ABAA"))
            {
                var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".atmpx");
                var region = Constants.CurrentRegion;
                // A new autotest takes the program's region: here the MI 3325's.
                Constants.SetCurrentRegion(InterlayerUtils.GetInstrumentRegion(new IxvoTro.BaseStructures.StructureInstrument { ProfileCode = "AQAA" }));
                try
                {
                    var template = new AutotestTemplate();
                    template.CreateAutotestTemplateXML(template.TreeViewLinks);
                    template.Save(path);
                }
                finally
                {
                    Constants.SetCurrentRegion(region);
                }
                var sequence = new MultipleUploadAutotestSequence(new[] { new ProjectFile(path) });

                sequence.Execute();

                Assert.Contains(sequence.Steps, step => step.StepState == StepState.WrongRegion);
                Assert.Equal(StepState.FinishedOK, sequence.Steps.Last().StepState);
                Assert.Empty(instrument.Data.WrittenFiles);
            }
        }
    }
}
