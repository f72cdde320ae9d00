/*
 * Lets the user choose a feature set for an instrument, showing only the sets whose SetType
 * matches the current Basic or Pro filter. The FeatureSetList setter and SetFeatureSetType both
 * rebind the list box with that filter, so the list always reflects whichever of the two was
 * changed last. The PRO checkbox and the key editor both lead into LicenseKeyChanged, which
 * compares the typed key with one computed from Instrument.SerialNumber and then switches the
 * filter and AllowNext. Instrument must be set before a non-empty key is checked, because its
 * SerialNumber is read there.
 */
using AppUtility.Licenses;
using Manager.AppUtility.Licenses;
using Manager.Util;
using IxvoTro.StructureTranslator.Models;
using IxvoTro.BaseStructures;
using ResourceDealer.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using static AppUtility.Licenses.FeatureSetEnums;

namespace Manager.Controls
{
    public partial class SelectSwSetControl : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// The filter starts at Basic, so only Basic sets appear until a matching key is entered or
        /// SetProLicense is called.
        /// </summary>
        private FeatureSetType _featureSetType = FeatureSetType.Basic;
        private StructureInstrument _Instrument;
        /// <summary>
        /// Starts true, so a host can move on when no key has been entered.
        /// </summary>
        private bool _allowNext = true;

        public event EventHandler<EventArgs<bool>> AllowNextChanged;

        public bool AllowNext
        {
            get => _allowNext;
            set
            {
                // The event is raised on every assignment, even when the value does not change, so
                // listeners see each re-check of the key.
                _allowNext = value;
                OnAllowNextChanged(new EventArgs<bool>(_allowNext));
            }
        }

        public SelectSwSetControl()
        {
            InitializeComponent();
        }

        private void SelectSwSetControl_Load(object sender, EventArgs e)
        {
            // Items are FeatureSet objects, and the list shows their Name property.
            listBoxControl1.DisplayMember = "Name";

            if (_Instrument != null)
            {
                // The note shows only for instruments that are not IPP supported; if Instrument is
                // still null at Load, the note keeps its designer visibility.
                lblNote.Visible = !_Instrument.IsIppSupportedInstrument();
            }
        }

        [Browsable(false)]
        public StructureInstrument Instrument
        {
            get => _Instrument;

            set
            {
                _Instrument = value;
                // A null instrument leaves the previous serial-number text in place.
                if (_Instrument != null) lblSerialNumber.Text = $"{Resources.SerialNumber }: {_Instrument.SerialNumber}";
            }
        }
        private IEnumerable<FeatureSet> _FeatureSetList;
        [Browsable(false)]
        public IEnumerable<FeatureSet> FeatureSetList
        {
            get => _FeatureSetList;
            set
            {
                _FeatureSetList = value;
                // A null list gives a null DataSource, which empties the list box.
                listBoxControl1.DataSource = _FeatureSetList?.Where(x => x.SetType == _featureSetType);
            }
        }

        [Browsable(false)]
        public FeatureSet SelectedObject
        {
            // Returns null when nothing is selected.
            get => listBoxControl1.SelectedItem as FeatureSet;
        }

        [Browsable(false)]
        public FeatureSetType GeFeatureSetType() => _featureSetType;

        public void SetFeatureSetType(FeatureSetType featValue)
        {
            _featureSetType = featValue;
            // Reapplies the same filter as the FeatureSetList setter, so switching between Basic
            // and Pro changes the visible sets at once.
            listBoxControl1.DataSource = FeatureSetList?.Where(x => x.SetType == _featureSetType);
            listBoxControl1.ResumeLayout();
        }

        private void ckhHavePRO_CheckedChanged(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.CheckEdit checkEdit = sender as DevExpress.XtraEditors.CheckEdit;
            // The key panel is visible only while the box is checked. Unchecking falls back to
            // Basic and enables Next whatever key is still typed, and the key text stays in the
            // editor.
            pnlPROLicense.Visible = checkEdit.Checked;
            if (checkEdit.Checked)
            {
                // Re-checking the box validates the key left in the editor, so an earlier valid or
                // invalid state comes back.
                LicenseKeyChanged(textEdit1.EditValue?.ToString());
            }
            else
            {
                SetFeatureSetType(FeatureSetType.Basic);
                AllowNext = true;
            }
        }

        private void textEdit1_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            // This runs on EditValueChanging, so the incoming value is validated before the editor
            // commits it.
            LicenseKeyChanged(e.NewValue.ToString());
        }

        private void LicenseKeyChanged(string value)
        {
            // An empty key counts as no Pro attempt: the status icon is hidden and Next stays
            // enabled. Only a wrong non-empty key disables Next.
            if (string.IsNullOrEmpty(value))
            {
                pictureEdit1.Visible = false;
                SetFeatureSetType(FeatureSetType.Basic);
                AllowNext = true;
                return;
            }
            else
            {
                using (IzracunDovoljenj izracun = new IzracunDovoljenj())
                {
                    string key = izracun.IzracunDovoljenja(Instrument.SerialNumber);
                    // This is an exact, case-sensitive comparison. For example, if the computed
                    // key is "AB12" and the user types "ab12", the red cross shows, the filter
                    // drops to Basic and AllowNext becomes false.
                    if (key.Equals(value))
                    {
                        pictureEdit1.Image = CommonControls.Properties.Resources.ok;
                        SetFeatureSetType(FeatureSetType.Pro);
                        AllowNext = true;
                    }
                    else
                    {
                        pictureEdit1.Image = CommonControls.Properties.Resources.redCross;
                        SetFeatureSetType(FeatureSetType.Basic);
                        AllowNext = false;
                    }
                }
            }
            // This is reached only for a non-empty key, so the ok or red-cross image set above
            // becomes visible.
            pictureEdit1.Visible = true;
        }

        [Browsable(false)]
        public DevExpress.XtraEditors.TextEdit LicenseKeyEditor { get { return textEdit1; } }

        [Browsable(false)]
        public DevExpress.XtraEditors.CheckEdit HaveProCheckEdit { get { return ckhHavePRO; } }

        internal void SetProLicense(string oldKEy)
        {
            // If the box was unchecked, checking it raises CheckedChanged, which validates oldKEy
            // against the instrument's serial. A key that does not match then overrides the Pro
            // filter set here with Basic.
            SetFeatureSetType(FeatureSetType.Pro);
            textEdit1.EditValue = oldKEy;
            ckhHavePRO.Checked = true;
        }

        private void OnAllowNextChanged(EventArgs<bool> e)
        {
            AllowNextChanged?.Invoke(this, e);
        }
    }
}
