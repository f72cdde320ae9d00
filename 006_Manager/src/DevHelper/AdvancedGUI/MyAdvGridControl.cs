/*
 * Declares an internal class with no behaviour. Its only state is a component container, which its
 * private InitializeComponent method creates.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Manager.DevHelper.AdvancedGUI
{
    class MyAdvGridControl
    {
        private IContainer components;
        private void InitializeComponent()
        {
            this.components = new Container();
        }
    }
}
