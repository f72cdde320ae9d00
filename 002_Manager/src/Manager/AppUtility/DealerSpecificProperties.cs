/*
 * Defines one dealer profile by overriding the dealer-specific base with fixed values. These are
 * the CA OEM variant, licensing and update checks off, several settings and About-form elements
 * hidden, a single region set with master region 3000, six UI cultures, and per-region rules for
 * which editors a parent region may open. Each member returns a constant or a fresh list, so
 * nothing here holds state.
 */
using ResourceDealer;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using InterLayer.BaseClasses.Regions;
using System.Windows.Forms;
using System.Deployment.Application;

namespace Manager.AppUtility
{
    public class DealerSpecificProperties : DealerSpecificPropertiesBase
    {
        /// <summary>
        /// OEM version.
        /// </summary>
        public override CommonData.OEMVersion OEMVersion
        {
            // CommonData.IsElsalixSW compares against this value, so returning CA makes it false.
            get { return CommonData.OEMVersion.CA; }
        }

        public override bool SplashScreenOnWelcomePage
        {
            get { return true; }
        }

        public override bool CheckForUpdates
        {
            get { return false; }
        }

        /// <summary>
        /// Sets visibility of License page in settings dialog.
        /// </summary>
        public override bool SettingsControl_tabPageLicensePageVisible
        {
            get { return false; }
        }

        /// <summary>
        /// Sets visibility of License manager control.
        /// </summary>
        public override bool SettingsControl_licenseManager1Visible
        {
            get { return false; }
        }

        /// <summary>
        /// Sets visibility of the pro report tab.
        /// </summary>
        public override bool SettingsControl_tabProReport
        {
            get { return false; }
        }

        public override bool AboutForm_labelControlUpdateStatusVisible
        {
            get { return false; }
        }

        public override string DefaultSetSkinStyle
        {
            get { return "Office 2010 Silver"; }
        }

        /// <summary>
        /// Licensing is switched off, in line with the hidden license page and license manager
        /// controls above.
        /// </summary>
        public override bool LicensingDisabled
        {
            get { return true; }
        }

        public override bool isOnlyOneRegionSet
        {
            get { return true; }
        }

        public override System.Drawing.Color DefaultColor
        {
            get { return Color.Gray; }
        }

        /// <summary>
        /// 3000 is also the only parent region id for which AllowAutotestEditor returns true, and
        /// one of the two that AllowSchedulerEditor accepts.
        /// </summary>
        public override int MasterRegion
        {
            get { return 3000; }
        }

        public override int ChildRegion
        {
            get { return 1; }
        }

        /// <summary>
        /// Sets visibility of the right-click>Settings first use wizard.
        /// </summary>
        public override bool ShowFirstUseWizard
        {
            get
            {
                return false;
            }
        }
        public override bool AboutForm_hyperLinkEditUpdateActionVisible
        {
            get { return false; }
        }

        /// <summary>
        /// The splash image and icon both come from the CA entries of the dealer resources,
        /// matching the CA OEM version.
        /// </summary>
        public override Bitmap SplashScreen
        {
            get
            {
                return ResourceDealer.Properties.Resources.CASplashScreen;
            }
        }

        public override Icon DealerIcon
        {
            get
            {
                return ResourceDealer.Properties.Resources.CAHome;
            }
        }

        /// <summary>
        /// Builds a new list on every call, so callers may change the result without affecting
        /// later calls; order is German, British English, French, Italian, Portuguese, Spanish.
        /// </summary>
        public override List<System.Globalization.CultureInfo> GetSupportedCultures()
        {
            return new List<System.Globalization.CultureInfo>()
            {
                new System.Globalization.CultureInfo("de-DE"),
                new System.Globalization.CultureInfo("en-GB"),
                new System.Globalization.CultureInfo("fr-FR"),
                new System.Globalization.CultureInfo("it-IT"),
                new System.Globalization.CultureInfo("pt-PT"),
                new System.Globalization.CultureInfo("es-ES")
            };
        }

        /// <summary>
        /// Grants the autotest editor only under parent region 3000; a parent with Id 2000 gets
        /// false. A null parentRegion throws when its Id is read.
        /// </summary>
        public override bool AllowAutotestEditor(SimpleRegion parentRegion)
        {
            var allowedRegions = new List<int> { 3000 };
            return allowedRegions.Contains(parentRegion.Id);
        }

        /// <summary>
        /// Allows the scheduler editor under parent regions 2000 and 3000; a parent with Id 5000
        /// gets false.
        /// </summary>
        public override bool AllowSchedulerEditor(SimpleRegion parentRegion)
        {
            var allowedRegions = new List<int> { 2000, 3000 };
            return allowedRegions.Contains(parentRegion.Id);
        }

        public override bool AllowCustomInspectionEditor(SimpleRegion parentRegion)
        {
            var blockedRegions = new List<int> { 1000, 2000, 3000, 5000, 7000, 8000 };
            return blockedRegions.Contains(parentRegion.Id);
        }
    }
}
