/*
 * A DevExpress panel that adds one boolean property, SkipAndSetFirstRow, which is stored in a
 * plain field with no further logic. The Description attribute sits on that property.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using System.ComponentModel;
using System.Windows.Forms;

namespace Reports
{
    public class PanelControlEx : PanelControl
    {

        bool skipAndSetFirstRow; [Description("First row is skiped")]

        public bool SkipAndSetFirstRow
        {
            get { return skipAndSetFirstRow; }
            set { skipAndSetFirstRow = value; }
        }


    }
}
