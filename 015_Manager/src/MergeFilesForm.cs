/*
 * Provides a dialog that merges two zip data files into a new file in the temp folder. The user
 * picks a master and a target file through two button editors, and each editor rejects a path
 * equal to the other one. On merge, the target file is copied, the master's data is merged into
 * the copy, and the master's attachments are copied in with every reference remapped and
 * deduplicated before the archive is saved. The caller reads MergedTVD and MergeSucceded after the
 * dialog closes with OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.IO;

using Manager.Util;

using DevExpress.XtraEditors;
using ResourceUtil = ResourceDealer.Properties;
using GUIDataHelper = Manager.Database.GUIDataHelper;

using Manager.WindowsComponents;

namespace Manager
{
    /// <summary>
    /// Pairs a display text with a value of type TVal.
    /// </summary>
    public class DropDownListValue<TVal>
    {
        public String Text { get; set; }
        public TVal Value { get; set; }

        public DropDownListValue() { }
        public DropDownListValue(String text, TVal val)
        {
            Text = text;
            Value = val;
        }
    }

    public class MergeFilesForm : XtraForm
    {
        #region Fields

        /// <summary>
        /// Holds the data of the temporary merged file, which the caller reads through MergedTVD.
        /// </summary>
        GUIDataHelper.ListTreeViewData mergedTVD;
        /// <summary>
        /// Stays false until a merge finishes without error, and is set back to false when a merge
        /// throws.
        /// </summary>
        bool mergeSucceded = false;

        #endregion

        #region Properties

        public GUIDataHelper.ListTreeViewData MergedTVD
        {
            get { return mergedTVD; }
            set { mergedTVD = value; }
        }

        public bool MergeSucceded
        {
            get { return mergeSucceded; }
            set { mergeSucceded = value; }
        }

        #endregion

        #region Constructor(s)

        public MergeFilesForm()
        {
            InitializeComponent();
            InitializeComponent2();
        }

        /// <summary>
        /// Widens the merge button to at least its measured text width so the caption fits; the
        /// SizeChanged handler then moves the cancel button.
        /// </summary>
        private void InitializeComponent2()
        {
            int minWidth = System.Windows.Forms.TextRenderer.MeasureText(btnMerge.Text, btnMerge.Font).Width;
            if (btnMerge.Width < minWidth) btnMerge.Width = minWidth;
        }

        #endregion

        #region Events

        private void masterButtonEdit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Show open file dialog and set path to textbox after click OK
            using (XtraOpenFileDialog dialog = new XtraOpenFileDialog())
            {
                dialog.DefaultExt = Manager.AppUtility.Constants.ZIP_FILE_EXTENSION;
                dialog.Filter = string.Format(ResourceUtil.Resources.DataFiles + " (*{0})|*{0}", Manager.AppUtility.Constants.ZIP_FILE_EXTENSION);
                dialog.InitialDirectory = Manager.AppUtility.CommonData.GetDefaultFolder();

                // Only a confirmed dialog changes the path; the comparison with the target path is
                // exact string equality, so the same path spelled in different case is accepted.
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // Show an error if path of dialogreturn is equal to path of textbox
                    if (txtTargetFile.EditValue != null &&
                       txtTargetFile.EditValue.ToString().Equals(dialog.FileName))
                    {
                        Prompt.ShowMessageBoxError(ResourceUtil.Messages.CanNotSameTargetMaster, null);
                        return;
                    }
                    // Set Text of textbox
                    txtMasterFile.EditValue = dialog.FileName;
                }
            }

        }

        /// <summary>
        /// Same as the master handler, with the two text boxes swapped.
        /// </summary>
        private void targetButtonEdit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Show open file dialog and set path to textbox after click OK
            using (XtraOpenFileDialog dialog = new XtraOpenFileDialog())
            {
                dialog.DefaultExt = Manager.AppUtility.Constants.ZIP_FILE_EXTENSION;
                dialog.Filter = string.Format(ResourceUtil.Resources.DataFiles + " (*{0})|*{0}", Manager.AppUtility.Constants.ZIP_FILE_EXTENSION);
                dialog.InitialDirectory = Manager.AppUtility.CommonData.GetDefaultFolder();

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // Show an error if path of dialogreturn is equal to path of textbox
                    if (txtMasterFile.EditValue != null &&
                        txtMasterFile.EditValue.ToString().Equals(dialog.FileName))
                    {
                        Prompt.ShowMessageBoxError(ResourceUtil.Messages.CanNotSameTargetMaster, null);
                        return;
                    }
                    // Set Text of textbox
                    txtTargetFile.EditValue = dialog.FileName;
                }
            }
        }

        private void btnMerge_Click(object sender, EventArgs e)
        {
            // Check that both paths are filled in
            try
            {
                // An EditValue that is not a string becomes null through the as cast and counts as
                // empty.
                if (string.IsNullOrEmpty(txtMasterFile.EditValue as string) ||
                    string.IsNullOrEmpty(txtTargetFile.EditValue as string))
                {
                    Prompt.ShowMessageBoxError(ResourceUtil.Messages.PromptFillFilelds, null);
                    return;
                }
            }
            catch
            {
                // Any exception while reading the editors is treated as an unfilled field.
                Prompt.ShowMessageBoxError(ResourceUtil.Messages.PromptFillFilelds, null);
                return;
            }

            // Copy Target string
            try
            {
                // WaitCursor is disposed at the end of the block, including on the early return
                // and on exceptions.
                using (new WaitCursor())
                {
                    // zipTargetFile is built from the master path and tvdMaster reads it;
                    // zipMasterFile below comes from the target path.
                    GUIDataHelper.ZipFileInfo zipTargetFile = new GUIDataHelper.ZipFileInfo(new FileInfo(txtMasterFile.EditValue.ToString()));
                    GUIDataHelper.ListTreeViewData tvdMaster = new GUIDataHelper.ListTreeViewData(zipTargetFile);
                    GUIDataHelper.ZipFileInfo zipMasterFile = new GUIDataHelper.ZipFileInfo(new FileInfo(txtTargetFile.EditValue.ToString()));

                    // create new tempfile
                    string newFileName = MFile.GetNewFileName(Path.Combine(Path.GetTempPath(), ResourceUtil.Resources.MergedFile + Manager.AppUtility.Constants.ZIP_FILE_EXTENSION));
                    // The target file is copied into the temp folder, overwriting any file of that
                    // name, so the merge and the save below act on the copy.
                    zipMasterFile.FileInfo.CopyTo(newFileName, true);

                    mergedTVD = new GUIDataHelper.ListTreeViewData(new GUIDataHelper.ZipFileInfo(new FileInfo(newFileName)));
                    mergedTVD.Name = ResourceUtil.Resources.MergedFile;

                    // Files from different database regions are refused; the form stays open and
                    // mergeSucceded keeps its current value.
                    if (!Manager.AppUtility.RegionHelper.Equal(tvdMaster.Header.DatabaseRegion, mergedTVD.Header.DatabaseRegion))
                    {
                        Prompt.ShowMessageBoxError(ResourceUtil.Messages.NotCompatibleFilesForMerge, null);
                        return;
                    }

                    // Merges the master's entries into the copy, passing the master's flat objects
                    // rebuilt into their recursive parent structure.
                    mergedTVD.MergeRange(null, tvdMaster, new GUIDataHelper.RecursiveTreeViewData().FlatObjectsToRecursiveParentObjects(tvdMaster), true);

                    // Master attachments are copied into the merged archive; the map is keyed by
                    // normalized path with the new references as values, and the remapping and
                    // deduplication below run only when it has entries.
                    var attachmentMap = GUIDataHelper.ListTreeViewDataHelper.CopyAttachments(zipTargetFile, mergedTVD.FileArchiveInfo);
                    if (attachmentMap.Count > 0)
                    {
                        foreach (var item in mergedTVD)
                        {
                            if (item.Element != null)
                            {
                                // Attachment elements in the item's XML get the new reference when
                                // their normalized path is in the map; paths not in the map stay
                                // as they are.
                                var sourceAttachments = item.Element.Descendants(MStructure.Attachment.StringValue).ToList();
                                foreach (var srcAtt in sourceAttachments)
                                {
                                    var normalized = MPath.NormalizePath(srcAtt.Value);
                                    if (!string.IsNullOrEmpty(normalized) && attachmentMap.TryGetValue(normalized, out var newRef))
                                    {
                                        srcAtt.Value = newRef;
                                    }
                                }

                                // Elements are read again after the rewrite so that two references
                                // now pointing to the same path are caught; the first of each
                                // normalized path, compared ignoring case, is kept and later ones
                                // are removed.
                                var atts = item.Element.Descendants(MStructure.Attachment.StringValue).ToList();
                                var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                                foreach (var att in atts)
                                {
                                    var normalized = MPath.NormalizePath(att.Value);
                                    if (!seen.Add(normalized))
                                    {
                                        att.Remove();
                                    }
                                }

                                if (item.Attachments != null)
                                {
                                    // The item's attachment list gets the same remap, by index so
                                    // entries are replaced in place.
                                    for (int i = 0; i < item.Attachments.Count; i++)
                                    {
                                        var normalized = MPath.NormalizePath(item.Attachments[i]);
                                        if (!string.IsNullOrEmpty(normalized) && attachmentMap.TryGetValue(normalized, out var newRef))
                                        {
                                            item.Attachments[i] = newRef;
                                        }
                                    }

                                    // Duplicates ignoring case are dropped by clearing and
                                    // refilling the same list, keeping first occurrences in order;
                                    // e.g. [a.pdf, A.PDF, b.pdf] becomes [a.pdf, b.pdf].
                                    var distinct = item.Attachments.Distinct(StringComparer.OrdinalIgnoreCase).ToList();
                                    if (distinct.Count != item.Attachments.Count)
                                    {
                                        item.Attachments.Clear();
                                        foreach (var att in distinct)
                                            item.Attachments.Add(att);
                                    }
                                }
                            }
                        }
                    }

                    // Saves the merged archive; this also runs when no attachments were copied.
                    mergedTVD.FileArchiveInfo.Save();
                }
            }
            catch (Exception exc)
            {
                // Any failure is logged and reported, and leaves the form open with mergeSucceded
                // false.
                MLogger.WriteError("Error merge two files", exc, true);
                Prompt.ShowMessageBoxError(ResourceUtil.ErrorMessages.ErrorMerge + Environment.NewLine + ResourceUtil.ErrorMessages.SeeLogFile, null);
                mergeSucceded = false;
                return;
            }



            mergeSucceded = true;
            // DialogResult OK is set before the smooth close so the caller can tell a merge
            // succeeded.
            DialogResult = System.Windows.Forms.DialogResult.OK;

            UIHelper.CloseFormSmooth(this);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnMerge_SizeChanged(object sender, EventArgs e)
        {
            // Keeps the cancel button 7 pixels to the right of the merge button whenever the merge
            // button is resized.
            btnCancel.Left = btnMerge.Right + 7;
        }

        #endregion

        #region Designer

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.LabelControl lblMergeDescription;
        private DevExpress.XtraEditors.LabelControl lblMasterFile;
        private DevExpress.XtraEditors.LabelControl lblTargetFile;
        private DevExpress.XtraEditors.ButtonEdit txtMasterFile;
        private DevExpress.XtraEditors.ButtonEdit txtTargetFile;
        private DevExpress.XtraEditors.SimpleButton btnMerge;
        private DevExpress.XtraEditors.SimpleButton btnCancel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout and texts come from the form's resources; btnMerge is the accept button and
        /// btnCancel, with DialogResult Cancel, is the cancel button, so Enter merges and Escape
        /// closes.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MergeFilesForm));
            this.lblMergeDescription = new DevExpress.XtraEditors.LabelControl();
            this.lblMasterFile = new DevExpress.XtraEditors.LabelControl();
            this.lblTargetFile = new DevExpress.XtraEditors.LabelControl();
            this.txtMasterFile = new DevExpress.XtraEditors.ButtonEdit();
            this.txtTargetFile = new DevExpress.XtraEditors.ButtonEdit();
            this.btnMerge = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.txtMasterFile.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTargetFile.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblMergeDescription
            // 
            resources.ApplyResources(this.lblMergeDescription, "lblMergeDescription");
            this.lblMergeDescription.Name = "lblMergeDescription";
            // 
            // lblMasterFile
            // 
            resources.ApplyResources(this.lblMasterFile, "lblMasterFile");
            this.lblMasterFile.Name = "lblMasterFile";
            // 
            // lblTargetFile
            // 
            resources.ApplyResources(this.lblTargetFile, "lblTargetFile");
            this.lblTargetFile.Name = "lblTargetFile";
            // 
            // txtMasterFile
            // 
            resources.ApplyResources(this.txtMasterFile, "txtMasterFile");
            this.txtMasterFile.Name = "txtMasterFile";
            this.txtMasterFile.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.txtMasterFile.Properties.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.masterButtonEdit_ButtonClick);
            // 
            // txtTargetFile
            // 
            resources.ApplyResources(this.txtTargetFile, "txtTargetFile");
            this.txtTargetFile.Name = "txtTargetFile";
            this.txtTargetFile.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.txtTargetFile.Properties.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.targetButtonEdit_ButtonClick);
            // 
            // btnMerge
            // 
            resources.ApplyResources(this.btnMerge, "btnMerge");
            this.btnMerge.Name = "btnMerge";
            this.btnMerge.SizeChanged += new System.EventHandler(this.btnMerge_SizeChanged);
            this.btnMerge.Click += new System.EventHandler(this.btnMerge_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // MergeFilesForm
            // 
            this.AcceptButton = this.btnMerge;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnMerge);
            this.Controls.Add(this.txtTargetFile);
            this.Controls.Add(this.txtMasterFile);
            this.Controls.Add(this.lblTargetFile);
            this.Controls.Add(this.lblMasterFile);
            this.Controls.Add(this.lblMergeDescription);
            this.IconOptions.ShowIcon = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MergeFilesForm";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.txtMasterFile.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTargetFile.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }
}
