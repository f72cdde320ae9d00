/*
 * Panel control that takes part in DevExpress printing through IPrintable. It keeps the printing
 * system passed to Initialize and the brick graphics passed to CreateArea, but draws nothing in
 * the code shown. The change, help and finalize members do nothing.
 */
using DevExpress.XtraPrinting;
using System.Windows.Forms;
using Image = System.Drawing.Image;

namespace Reports.CustomControls
{
    public class MyPanelControl : DevExpress.XtraEditors.PanelControl, IPrintable 
    {
        private IPrintingSystem ps;
        private IBrickGraphics graph;
        void IPrintable.AcceptChanges()
        {
            
        }

        /// <summary>
        /// Tells the printing system that the bricks this control creates may intersect.
        /// </summary>
        bool IBasePrintable.CreatesIntersectedBricks => true;



        bool IPrintable.HasPropertyEditor()
        {
            return true;
        }

        UserControl IPrintable.PropertyEditorControl{ get 
            {
                return null;
            } }

        void IPrintable.RejectChanges()
        {
            
        }

        void IPrintable.ShowHelp()
        {
            
        }

        bool IPrintable.SupportsHelp()
        {
            return false;
        }



        /// <summary>
        /// Only the graphics object is stored; the area name is ignored.
        /// </summary>
        void IBasePrintable.CreateArea(string areaName, IBrickGraphics graph)
        {
            this.graph = graph;
        }

        void IBasePrintable.Finalize(IPrintingSystem ps, ILink link)
        {
            
        }

        void IBasePrintable.Initialize(IPrintingSystem ps, ILink link)
        {
            this.ps = ps;
        }
    }
}
