/*
 * A fixed-size modal dialog that lists the visible child regions of the visible supported regions,
 * with the first one preselected. The OK button, the Enter key and a double-click in the list all
 * go through Accept. Accept stores the selected region and closes the dialog with OK only when an
 * item is selected. Cancel and Esc close it without calling Accept, so SelectedRegion keeps its
 * old value, which is null on a new dialog.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using InterLayer.BaseClasses.Regions;
using Manager.AppUtility;
using ResourceDealer.Properties;

namespace Manager.Forms
{
    /// <summary>
    /// Asks for the region of data imported from a file that does not carry one. The visible
    /// child regions of the supported regions are offered.
    /// </summary>
    public class SelectRegionForm : XtraForm
    {
        private readonly ListBoxControl regionList = new ListBoxControl();
        private readonly SimpleButton btnOk = new SimpleButton();
        private readonly SimpleButton btnCancel = new SimpleButton();

        public SelectRegionForm()
        {
            Text = Resources.RegionSettings;
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 320);

            // A hidden parent region drops all of its children, even visible ones. Children keep
            // the order of their parents, and if no region qualifies the list is empty and nothing
            // is preselected.
            var childRegions = InterlayerUtils.GetSupportedRegions()
                                              .Where(region => region.IsVisible)
                                              .SelectMany(region => region.ChildRegions.Where(child => child.IsVisible))
                                              .ToList();
            regionList.Dock = DockStyle.Top;
            regionList.Height = 270;
            regionList.Items.AddRange(childRegions.Cast<object>().ToArray());
            regionList.SelectedItem = childRegions.FirstOrDefault();
            regionList.DoubleClick += (sender, e) => Accept();

            // btnOk gets no DialogResult of its own, so a click or Enter only closes the dialog
            // through Accept's check.
            btnOk.Text = Resources.OK;
            btnOk.Location = new Point(184, 284);
            btnOk.Click += (sender, e) => Accept();
            btnCancel.Text = Resources.Cancel;
            btnCancel.Location = new Point(270, 284);
            btnCancel.DialogResult = DialogResult.Cancel;

            Controls.Add(regionList);
            Controls.Add(btnOk);
            Controls.Add(btnCancel);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// The child region chosen; set when the dialog closes with OK.
        /// </summary>
        public DataBaseRegion SelectedRegion { get; private set; }

        private void Accept()
        {
            // With no item selected the cast gives null, and the dialog stays open with its
            // DialogResult unchanged.
            SelectedRegion = regionList.SelectedItem as DataBaseRegion;
            if (SelectedRegion == null)
                return;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
