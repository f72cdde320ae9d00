namespace Manager.Controls
{
    partial class DateFilterFormEx
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DateFilterFormEx));
            this.lblInclude = new DevExpress.XtraEditors.LabelControl();
            this.chkIncludeSubResults = new DevExpress.XtraEditors.CheckEdit();
            this.chkIncludeLimits = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeSubResults.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeLimits.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblInclude
            // 
            this.lblInclude.Appearance.Options.UseTextOptions = true;
            this.lblInclude.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.lblInclude, "lblInclude");
            this.lblInclude.Name = "lblInclude";
            // 
            // chkIncludeSubResults
            // 
            resources.ApplyResources(this.chkIncludeSubResults, "chkIncludeSubResults");
            this.chkIncludeSubResults.Name = "chkIncludeSubResults";
            this.chkIncludeSubResults.Properties.Caption = resources.GetString("chkIncludeSubResults.Properties.Caption");
            this.chkIncludeSubResults.CheckedChanged += new System.EventHandler(this.chkIncludeSubResults_CheckedChanged);
            // 
            // chkIncludeLimits
            // 
            resources.ApplyResources(this.chkIncludeLimits, "chkIncludeLimits");
            this.chkIncludeLimits.Name = "chkIncludeLimits";
            this.chkIncludeLimits.Properties.Caption = resources.GetString("chkIncludeLimits.Properties.Caption");
            this.chkIncludeLimits.CheckedChanged += new System.EventHandler(this.chkIncludeLimits_CheckedChanged);
            // 
            // DateFilterFormEx
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.chkIncludeLimits);
            this.Controls.Add(this.chkIncludeSubResults);
            this.Controls.Add(this.lblInclude);
            this.Name = "DateFilterFormEx";
            this.Controls.SetChildIndex(this.lblInclude, 0);
            this.Controls.SetChildIndex(this.chkIncludeSubResults, 0);
            this.Controls.SetChildIndex(this.chkIncludeLimits, 0);
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeSubResults.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeLimits.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.LabelControl lblInclude;
        private DevExpress.XtraEditors.CheckEdit chkIncludeLimits;
        private DevExpress.XtraEditors.CheckEdit chkIncludeSubResults;
    }
}
