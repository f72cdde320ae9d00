/*
 * Dialog that hosts SelectSwSetControl for one instrument and saves a key for the chosen feature
 * set when OK is clicked. The instrument constructor passes the instrument to the control. Load
 * fills the list with the feature sets whose region masks contain the instrument's region, unless
 * the caller already supplied a list. The OK button's enabled state follows the control's
 * AllowNextChanged, so a wrong Pro key blocks confirmation.
 */
using AppUtility.Licenses;
using Manager.AppUtility;
using Manager.AppUtility.Licenses;
using Manager.Util;
using Manager.WindowsComponents;
using IxvoTro.StructureTranslator.Models;
using IxvoTro.BaseStructures;
using ResourceDealer.Properties;
using System;
using System.Linq;

namespace Manager.Controls
{
    public partial class SelectSwSetWizardForm : OKCancelForm
    {
        /// <summary>
        /// This field is null when only the parameterless constructor runs, and both Load and the
        /// OK handler read from it.
        /// </summary>
        private StructureInstrument inData;
        public SelectSwSetControl SwSetControl { get => selectSwSetControl1; }

        public SelectSwSetWizardForm()
        {
            InitializeComponent();
            BtnOkClickHandler += SelectSwSetForm_BtnOkClickHandler;
            selectSwSetControl1.AllowNextChanged += SelectSwSetControl1_AllowNextChanged;
        }

        private void SelectSwSetControl1_AllowNextChanged(object sender, EventArgs<bool> e)
        {
            OkButton.Enabled = e.Value;
        }

        private void SelectSwSetForm_BtnOkClickHandler(object sender, EventArgs e)
        {
            // The key is built from the serial number, the profile code and the selected set; a
            // null selection is passed through as it is.
            PomocnikZaDovoljenja.KreirajKljucInShrani(inData.SerialNumber, inData.ProfileCode, SwSetControl.SelectedObject);
        }

        public SelectSwSetWizardForm(StructureInstrument inData)
            : this()
        {
            this.inData = inData;
            SwSetControl.Instrument = this.inData;
        }
        private void SelectSwSetForm_Load(object sender, EventArgs e)
        {
            this.Icon = DealerSpecificProperties.DealerIcon;

            // A list set by the caller before the form is shown is kept; only a null list triggers
            // loading.
            if (SwSetControl.FeatureSetList == null)
            {
                using (FeatureSetList promo = new FeatureSetList())
                {
                    try
                    {
                        var doNextPromotions = from x in promo.ListFeatureSet
                                               where x.OldRegionScopeMasks.Contains(RegionHelper.GetRegionValue(InterlayerUtils.GetInstrumentRegion(inData)))
                                               select x;

                        // ToList runs the query inside the try, so a failed region lookup is
                        // caught below. In that case the form shows an error and closes itself.
                        SwSetControl.FeatureSetList = doNextPromotions.ToList();
                    }
                    catch
                    {
                        MLogger.WriteError($"Profil {inData.InstrumentCode} belongs to no regions.", true);
                        Prompt.ShowMessageBoxError(Messages.NotSupportedInstrument + Environment.NewLine + Messages.ContactVendor);
                        Close();
                    }
                }
            }
        }
    }
}
