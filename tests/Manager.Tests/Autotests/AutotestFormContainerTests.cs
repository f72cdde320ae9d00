using System.IO;
using System.Linq;
using Manager.AppUtility;
using Manager.Autotests;
using Manager.Database.GUIDataHelper;
using Xunit;

namespace Manager.Tests.Autotests
{
    public class AutotestFormContainerTests
    {
        /// <summary>
        /// The autotest window, in the region (and work scope) of the catalogue's MI 3325, opens with its Home tab
        /// and opens a file as the main window and the connect form have it opened; opening it
        /// again only brings its tab forward. The window saves the settings (recent files) when
        /// it closes; the user's file comes back afterwards.
        /// </summary>
        [Fact]
        public void AnAutotestFileIsOpenedInTheAutotestWindow()
        {
            var path = AutotestEditorTests.NewCollectionFile();
            var settings = File.Exists(ApplicationSettings.SettingsFilePath) ? File.ReadAllText(ApplicationSettings.SettingsFilePath) : null;
            var region = Constants.CurrentRegion;
            var mi3325 = InterlayerUtils.GetInstrumentRegion(new IxvoTro.BaseStructures.StructureInstrument { ProfileCode = "AQAA" });
            // The Home tab takes its region from the stored work scope, as after the first start.
            ApplicationSettings.SetDefaultScope(mi3325);
            Constants.SetCurrentRegion(mi3325);
            try
            {
                using (var container = new AutotestFormContainer())
                {
                    container.Show();

                    AutotestFormContainer.OpenFile(path, DataStorageType.File, null);
                    AutotestFormContainer.OpenFile(path, DataStorageType.File, null);

                    Assert.Contains(container.MdiChildren, child => "Welcome".Equals(child.Tag));
                    var form = Assert.Single(container.MdiChildren.OfType<AutotestForm>());
                    Assert.Equal(path, form.GetAutotestTemplate().FileArchiveInfo.FileInfo.FullName);
                }
            }
            finally
            {
                Constants.SetCurrentRegion(region);
                if (settings != null)
                    File.WriteAllText(ApplicationSettings.SettingsFilePath, settings);
                ApplicationSettings.TryDeserialize();
            }
        }
    }
}
