namespace Manager.Controls
{
    partial class DateFilterForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DateFilterForm));
            this.dateFilterControl1 = new Manager.Controls.DateFilterControl();
            this.SuspendLayout();
            // 
            // dateFilterControl1
            // 
            resources.ApplyResources(this.dateFilterControl1, "dateFilterControl1");
            this.dateFilterControl1.CausesValidation = false;
            this.dateFilterControl1.DateFrom = new System.DateTime(((long)(0)));
            this.dateFilterControl1.DateTo = new System.DateTime(((long)(0)));
            this.dateFilterControl1.Name = "dateFilterControl1";
            // 
            // DateFilterForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.dateFilterControl1);
            this.Name = "DateFilterForm";
            this.Controls.SetChildIndex(this.dateFilterControl1, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Controls.DateFilterControl dateFilterControl1;
    }
}
