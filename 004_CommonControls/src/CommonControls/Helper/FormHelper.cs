using System;
using System.Linq;
using InterLayer.BaseClasses.Regions;
using CommonControls;
using Manager.AppUtility;
using CommonControls.Medical;
using Manager.Util;

using DealerSpecificProperties = Manager.AppUtility.DealerSpecificPropertiesBase;
using CommonControls.Wizards;
using static InterLayer.InterLayer;

namespace CommonControls.Helper
{
    /// <summary>
    /// Startup helper that decides the initial region scope.
    /// </summary>
    public static class FormHelper
    {

        /// <summary>
        /// Read once when the type is first used, so a later change to the current dealer
        /// properties is not seen here.
        /// </summary>
        private static DealerSpecificPropertiesBase DealerSpecificProperties = Manager.AppUtility.DealerSpecificPropertiesBase.Current;



        /// <summary>
        /// Reads the region from the settings file; if none is found, shows the first use wizard or sets a default region scope.
        /// </summary>
        /// <remarks>
        /// If we read from the settings file and the region is found, there's no need to change anything, since the expected behavior 
        /// is that at the first startup in regions mode, the form will be shown. If the region in the settings is not found, it should be shown. </remarks>
        public static void SetDefaultSettings()
        {
            // Try reading the settings file
            SimpleRegion region = null;
            // A failed read is only logged and leaves region null, which leads to the default or
            // wizard path.
            try
            {
                var regionFromFile = ApplicationSettings.ReaddRegionFromSettings();
                Constants.CurrentRegion = regionFromFile;
                region = regionFromFile;
            }
            catch (Exception e)
            {
                MLogger.WriteError("Error on set default Settings", e);
            }

            try
            {

                if (region == null)
                {
                    // The wizard hides the splash form first, otherwise the splash would cover the
                    // modal dialog.
                    if (DealerSpecificProperties.ShowFirstUseWizard)
                    {
                        //show First use Wizard
                        using (FirstUseWizard wizard = new FirstUseWizard())
                        {
                            Manager.CustomSplashScreen.SetSplashFormVisibility(false);
                            wizard.ShowDialog();
                        }
                    }
                    else
                    {
                        if (DealerSpecificProperties.isOnlyOneRegionSet == true)
                        {
                            // The first visible child of the single configured region is used.
                            // This throws if that region is missing or not visible, and the throw
                            // is caught and logged below.
                            ApplicationSettings.SetDefaultScope(IntLayer.DbRegions.FirstOrDefault(x => x.IsVisible && x.Id == DealerSpecificProperties.GetOnlyOneRegion().Id).ChildRegions.FirstOrDefault(y => y.IsVisible));
                        }
                        else
                        {
                            // The first visible region and its first visible child are used. First
                            // throws if none exist.
                            var region_one = IntLayer.DbRegions.First(x => x.IsVisible);

                            var region_two = region_one.ChildRegions.Where(y => y.IsVisible == true);
                            var region_second = region_two.First();

                            ApplicationSettings.SetDefaultScope(region_second);
                        }
                    }

                    // The medical check runs after either branch, so for medical regions it
                    // overrides the scope set above.
                    if (MoUtils.IsMedicalRegion(DealerSpecificProperties.GetOnlyOneRegion()))
                    {
                        var dataSet_index = IntLayer.DbRegions.GetById(MoUtils.MedicalRegionId);

                        var region_one = dataSet_index.ChildRegions;

                        var region_second = region_one.GetById(1);


                        ApplicationSettings.SetDefaultScope(region_second);
                    }


                }

                // Runs whether or not the region was found in the file, so the settings load even
                // on a normal start.
                ApplicationSettings.TryDeserialize();
            }
            catch (Exception e)
            {
                MLogger.WriteError("Error on set default Settings", e);
            }


        }
    }
}
