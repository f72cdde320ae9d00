using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Design;
using DevExpress.XtraRichEdit.Export.OpenXml;
using DevExpress.XtraRichEdit.Layout.History;
using DevExpress.XtraTreeList.Filtering.Nodes;
using Manager.Database;
using Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;
using Manager.Util;
using Manager.Util.Exceptions;
using NLog;
using Reports.Helper;
using Reports.Interfaces;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Resources;
using System.Windows.Forms;

namespace Reports
{
    /// <summary>
    /// Certificate page with an A4 portrait layout; its size and look come from the form resources
    /// applied in InitializeComponent.
    /// </summary>
    public class PageA4Portrait : Reports.CertificatePage, Reports.Interfaces.ICertificatePage
    {
        private System.ComponentModel.IContainer components;

        public PageA4Portrait()
        {
            InitializeComponent();
        }

        private void PageA4Portrait_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }

        /// <summary>
        /// Disposes designer-created components before the base cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form-Designer generated code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageA4Portrait));
            this.SuspendLayout();
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "PageA4Portrait";
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PageA4Portrait_MouseMove);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// One field for each wizard parameter that the page shows, one row under another: its Tag
        /// is the parameter id that the fill code and the PDF look up; a caption stands beside it.
        /// </summary>
        protected void AddParameterFields(params (string id, string name, string caption)[] fields)
        {
            SuspendLayout();
            for (var row = 0; row < fields.Length; row++)
            {
                var (id, name, caption) = fields[row];
                Controls.Add(new LabelControl { Name = "_lbl" + name, Text = caption, Location = new Point(60, 160 + row * 40), Size = new Size(160, 20) });
                Controls.Add(new ComboBoxEdit { Name = "cbe_" + name, Tag = id, Location = new Point(230, 156 + row * 40), Size = new Size(400, 24) });
            }
            ResumeLayout(false);
        }
    }
}
