/*
 * A ribbon button that carries a StructureObject, which callers can read or replace through
 * DataObject.
 */
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
namespace Manager.ExtendedControls
{
    public class StructureButton : BarButtonItem
    {
        private  InterLayer.DBParameters.DataSets.StructureObjects.StructureObject dataObject;


        public InterLayer.DBParameters.DataSets.StructureObjects.StructureObject DataObject
        {
            get { return dataObject; }
            set { dataObject = value; }
        }

        public StructureButton() { }

        /// <summary>
        /// The object must not be null, because its Name is read to name the button; replacing
        /// DataObject later does not rename it.
        /// </summary>
        public StructureButton(RibbonBarManager manager, string caption, InterLayer.DBParameters.DataSets.StructureObjects.StructureObject dataObject)
            : base(manager, caption)
        {
            this.dataObject = dataObject;
            this.Name = dataObject.Name;
        }
    }
}
