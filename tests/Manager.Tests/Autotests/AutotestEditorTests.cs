/*
 * Builds autotest collection files and checks the autotest editor and its saved XML against them.
 * NewCollectionFile is shared with the window tests: it switches the global current region, fills
 * and saves a template, and always restores the region. The other tests open and save a file
 * through AutotestForm and round-trip a loop begin, flow commands and a custom inspection through
 * their elements. The flow command test swaps a private static definition list, so it puts the old
 * list back in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Manager.AppUtility;
using Manager.Autotests;
using Manager.Database.Autotests;
using Manager.Database.GUIDataHelper;
using Manager.Database.StructureDefinition.Autotests;
using Xunit;

namespace Manager.Tests.Autotests
{
    public class AutotestEditorTests
    {
        /// <summary>
        /// A new autotest collection saved by the program, in the region of the catalogue's MI 3325,
        /// with an autotest of each given name, described as "name note", with its first steps (its
        /// footer holds a command).
        /// </summary>
        internal static string NewCollectionFile(params string[] autotests)
        {
            // The value is discarded; only evaluating this getter matters, and it runs before the
            // region lookup below.
            _ = Manager.Tests.InterLayer.Catalogues.Folder;
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".atmpx");
            // The current region is global, so it is kept here and put back in finally, even when
            // building or saving throws.
            var region = Constants.CurrentRegion;
            Constants.SetCurrentRegion(InterlayerUtils.GetInstrumentRegion(new IxvoTro.BaseStructures.StructureInstrument { ProfileCode = "AQAA" }));
            try
            {
                var template = new AutotestTemplate();
                foreach (var name in autotests)
                {
                    // Constructed only for what its constructor does; the instance is dropped.
                    new AutotestDataDisplay();
                    var autotest = new Autotest(template, AutotestTemplate.rootId);
                    autotest.CreateInitialSteps();
                    autotest.Name = name;
                    autotest.Description = name + " note";
                    template.AutotestItems.Add(autotest);
                    // Each autotest is linked under the root by its name and id; with no names
                    // given, the saved file holds no autotests.
                    template.TreeViewLinks.Add(new AutotestLink(template, autotest.Name, AutotestTemplate.rootId, autotest.Id));
                }
                // The template XML is built from the links collected in the loop and then saved.
                template.CreateAutotestTemplateXML(template.TreeViewLinks);
                template.Save(path);
            }
            finally
            {
                Constants.SetCurrentRegion(region);
            }
            return path;
        }

        [Fact]
        public void AnAutotestFileIsOpenedAndSavedInTheEditor()
        {
            var path = NewCollectionFile();
            var copy = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".atmpx");

            // createNew_ExistsUnsaved false makes the form open the existing file at path rather
            // than start a new one.
            using (var form = new AutotestForm(path, DataStorageType.File, null, createNew_ExistsUnsaved: false))
            {
                Assert.False(form.IsDisposed);
                form.Show();
                Assert.Equal(path, form.GetAutotestTemplate().FileArchiveInfo.FileInfo.FullName);

                form.SaveTo(copy);
            }

            Assert.True(File.Exists(copy));
            var reopened = new AutotestTemplate(copy);
            // The reopened template's Name is the copy's file name, extension included.
            Assert.Equal(Path.GetFileName(copy), reopened.Name);
        }

        /// <summary>
        /// A loop begin read back from the element it was saved to holds its loop count once.
        /// </summary>
        [Fact]
        public void ALoopBeginReadBackHoldsItsLoopCountOnce()
        {
            Assert.NotNull(Manager.Tests.InterLayer.Catalogues.IntLayer);
            new AutotestDataDisplay();
            var definition = AutotestDataDisplay.Commands.OfType<ATCControl>().Single(x => x.Name == "LoopBegin");

            // The definition is written with ToXML(0) and read back through the element
            // constructor.
            var read = new ATCControl(new ATCControl(definition, null).ToXML(0), null);

            // Exactly one parameter, id 10, must come back; a second entry would mean the loop
            // count was read twice.
            Assert.Equal(new[] { 10 }, read.Parameters.Select(x => x.Id));
        }

        /// <summary>
        /// Two steps' lists that add the same flow command each keep the status they were given.
        /// </summary>
        [Fact]
        public void ListsAddingTheSameFlowCommandKeepTheirOwnStatus()
        {
            // The private static definition list is replaced by one definition (Id 1, "Beep") and
            // restored in finally, since other tests share it.
            var field = typeof(FlowCommandDefs).GetField("flowCommands", BindingFlags.NonPublic | BindingFlags.Static);
            var definitions = field.GetValue(null);
            field.SetValue(null, new List<FlowCommand> { new FlowCommand(XElement.Parse("<FlowCommand Id=\"1\" Name=\"Beep\"/>")) });
            try
            {
                var first = new FlowCommands();
                var second = new FlowCommands();
                // Both lists add id 1 with different statuses; each must keep its own, so On and
                // Off stay apart.
                first.AddFlowCommand(XElement.Parse("<FlowCommand Id=\"1\"><Status>On</Status></FlowCommand>"));
                second.AddFlowCommand(XElement.Parse("<FlowCommand Id=\"1\"><Status>Off</Status></FlowCommand>"));

                Assert.Equal(FlowCommandStatus.On, first.Single().Status);
                Assert.Equal(FlowCommandStatus.Off, second.Single().Status);
            }
            finally
            {
                field.SetValue(null, definitions);
            }
        }

        [Fact]
        public void ACopiedCustomInspectionKeepsItsItemsInItsElement()
        {
            Assert.NotNull(Manager.Tests.InterLayer.Catalogues.IntLayer);
            var inspection = new Manager.Database.DataSets.CustomInspectionDefinition();
            var item = new Manager.Database.DataSets.CustomInspectionItemDefinition();
            inspection.InspectionItems.Add(item);
            // The item is added both to the list and under the IT_BaseTests element.
            inspection.XElement.Element(Manager.Util.MStructure.IT_BaseTests.StringValue).Add(item.XElement);

            var copy = inspection.DeepCopy();

            // The reloaded definition is read only from the copy's element, so its items must
            // match the copy's list in count and ids.
            var reloaded = new Manager.Database.DataSets.CustomInspectionDefinition(copy.XElement);
            Assert.Equal(2, reloaded.InspectionItems.Count);
            Assert.Equal(copy.InspectionItems.Select(x => x.Id), reloaded.InspectionItems.Select(x => x.Id));
        }
    }
}
