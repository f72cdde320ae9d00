namespace AutoSequenceEditor.DALVORIX

{
    public partial class LoopForm1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.LabelControl lblLoop;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SpinEdit spinLoopCount;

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
            this.lblLoop = new DevExpress.XtraEditors.LabelControl();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.spinLoopCount = new DevExpress.XtraEditors.SpinEdit();
            ((System.ComponentModel.ISupportInitialize)(this.spinLoopCount.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblLoop
            // 
            this.lblLoop.Location = new System.Drawing.Point(55, 50);
            this.lblLoop.Name = "lblLoop";
            this.lblLoop.Size = new System.Drawing.Size(106, 13);
            this.lblLoop.TabIndex = 0;
            this.lblLoop.Text = "Vpiši število ponovitev";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(156, 116);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // spinLoopCount
            // 
            this.spinLoopCount.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spinLoopCount.Location = new System.Drawing.Point(167, 47);
            this.spinLoopCount.Name = "spinLoopCount";
            this.spinLoopCount.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.spinLoopCount.Properties.IsFloatValue = false;
            this.spinLoopCount.Properties.Mask.EditMask = "N00";
            this.spinLoopCount.Size = new System.Drawing.Size(100, 20);
            this.spinLoopCount.TabIndex = 6;
            this.spinLoopCount.EditValueChanged += new System.EventHandler(this.spinLoopCount_EditValueChanged);
            // 
            // LoopForm1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(362, 178);
            this.Controls.Add(this.spinLoopCount);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblLoop);
            this.Name = "LoopForm1";
            this.Text = "Loop";
            ((System.ComponentModel.ISupportInitialize)(this.spinLoopCount.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
