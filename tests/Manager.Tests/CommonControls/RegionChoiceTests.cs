/*
 * Checks how the default scope is chosen, each time inside WithoutUserSettings. In the first test
 * a TreeListScopes is hosted in a shown form, a second-level region is focused and Commit must
 * store its scope and child region. In the second, a zeroed default scope is rebuilt by
 * FormHelper.SetDefaultSettings.
 */
using System.Linq;
using System.Windows.Forms;
using CommonControls.Helper;
using DevExpress.XtraTreeList;
using InterLayer.BaseClasses.Regions;
using Manager.AppUtility;
using Manager.Controls;
using Manager.Tests.InterLayer;
using Manager.Util;
using Xunit;

namespace Manager.Tests.CommonControls
{
    public class RegionChoiceTests
    {
        [Fact]
        public void TheFocusedChildRegionBecomesTheDefaultScope()
        {
            Assert.NotNull(Catalogues.IntLayer);
            ProjectData.SettingsTests.WithoutUserSettings(() =>
            {
                using (var form = new Form())
                using (var scopes = new TreeListScopes())
                {
                    // The control is hosted in a shown form so its tree has handles and nodes
                    // before it is searched.
                    form.Controls.Add(scopes);
                    form.Show();
                    var tree = scopes.Controls.OfType<TreeList>().Single();
                    // Only the children of root nodes are searched, and First throws if none is
                    // named CA_General.
                    var child = tree.Nodes.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>()
                        .SelectMany(n => n.Nodes.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>())
                        .First(n => ((DataBaseRegion)((TNodeNameValuePair)tree.GetDataRecordByNode(n)).Value).Name == "CA_General");
                    tree.FocusedNode = child;

                    // Commit reports success, and its effect is read back from the settings below.
                    Assert.True(scopes.Commit());
                    Assert.Equal(3000, ApplicationSettings.ApplicationSettingsPoco.DefaultScope);
                    // Focusing the child stores both the default scope 3000 and the child region 1
                    // recorded for it.
                    Assert.Equal(1, ApplicationSettings.ApplicationSettingsPoco.ScopeWorkDictionary.GetChildRegion(3000));
                }
            });
        }

        /// <summary>
        /// With no settings file, a dealer that offers one region starts in that region.
        /// </summary>
        [Fact]
        public void AFirstStartTakesTheDealersOnlyRegionAsTheDefaultScope()
        {
            Assert.NotNull(Catalogues.IntLayer);
            // The region is restored in finally so a change made during the test does not carry
            // into other tests.
            var region = Constants.CurrentRegion;
            try
            {
                ProjectData.SettingsTests.WithoutUserSettings(() =>
                {
                    // Zeroed first, so the 3000 checked afterwards can only come from
                    // SetDefaultSettings.
                    ApplicationSettings.ApplicationSettingsPoco.DefaultScope = 0;
                    FormHelper.SetDefaultSettings();
                    Assert.Equal(3000, ApplicationSettings.ApplicationSettingsPoco.DefaultScope);
                });
            }
            finally
            {
                Constants.CurrentRegion = region;
            }
        }
    }
}
