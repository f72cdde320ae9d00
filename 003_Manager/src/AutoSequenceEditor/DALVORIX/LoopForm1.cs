/*
 * Dialog for typing a whole repeat count into a spin editor; OK closes it, and LoopCount holds the
 * chosen number.
 */
using System;
using Manager.Database.Autotests;
using DevExpress.XtraEditors;

namespace AutoSequenceEditor.DALVORIX
{
    public partial class LoopForm1 : XtraForm
    {
        private AutotestTemplate autotestTemplate;

        public int LoopCount { get; set; }

        public LoopForm1()
        {
            InitializeComponent();
        }
        public LoopForm1(AutotestTemplate autotestTemplate) : this()
        {
            this.autotestTemplate = autotestTemplate;
        }
        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void spinLoopCount_EditValueChanged(object sender, EventArgs e)
        {
            // The cast drops any fraction, and LoopCount stays 0 if the value is never edited.
            LoopCount = (int)spinLoopCount.Value;
        }
    }
}
