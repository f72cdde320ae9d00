/*
 * Represents one wizard entry on top of CoreEntity. It adds a hierarchy level, type descriptors
 * and an optional pointer to a database structure parameter. Every constructor runs Init, so the
 * report type object, the parameter value type and the selection mode all start from defaults
 * before anything else is set. LoadFromXml builds an object from a WizardObject element, and ToXml
 * writes one back. WizardObjects drives both of these over a whole list.
 */
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using InterLayer.BaseClasses;
using InterLayer.Common;
using InterLayer.Common.Errors;
using InterLayer.Core;
using InterLayer.DBParameters.DataSets.StructureParameters;
using static InterLayer.InterLayer;

namespace InterLayer.Wizard
{
    public class WizardObject : CoreEntity<WizardObject>
    {


        public int Level { get; set; }

        public string DataTypeString { get; set; }

        /// <summary>
        /// Podatkovni tip pod katerim se vodijo podatki v sproti - Number
        /// </summary>
        public WizardReportObjectDataType WizarReportDataType { get; set; }

        /// <summary>
        /// Podatkovni podatki o DB strukturi - Do tukaj se je garantirano lahko dostopalo glede na raziskave v bazi...
        /// </summary>
        public GlobalParameterDataType ParameterValueType { get; set; }

        /// <summary>
        /// Pointer to StructureObject from DataBase!
        /// </summary>
        public StructureParameter DbParameterPointer { get; set; }

        public object ReportDataTypeObject { get; set; }

        public BaseBuildingBlockSelectionMode SelectionMode { get; set; }

        #region constructors

        public WizardObject(int id, string name) : base(id, name)
        {
            Init();
        }

        public WizardObject(int id, string name, WizardObject parrent) : base(id, name, parrent)
        {
            Init();
        }

        public WizardObject(XElement element) : base(element)
        {
            Init();
        }

        /// <summary>
        /// Defaults come from IntLayer lookup tables, so their values depend on what those tables
        /// hold when the object is constructed. The report type object is looked up by name
        /// "UndefinedReportType" and the parameter type by id 0; the selection mode starts as
        /// Single.
        /// </summary>
        private void Init()
        {
            ReportDataTypeObject = IntLayer.WizardReportObjectEnhancedDataType.GetByName("UndefinedReportType");
            ParameterValueType = IntLayer.ParameterDataTypes.GetById(0);
            SelectionMode = BaseBuildingBlockSelectionMode.Single;
        }

        #endregion

        #region xml IO logic

        /// <summary>
        /// Each child element is optional, so a missing one leaves the constructor default in
        /// place. Because ToXml always writes Caption and Description, a null Caption round-trips
        /// as an empty element and comes back as "" rather than null.
        /// </summary>
        public static WizardObject LoadFromXml(XElement element)
        {
            WizardObject retVal = new WizardObject(element);

            if (element.Element("Caption") != null)
            {
                retVal.Caption = element.Element("Caption").Value;
            }
            if (element.Element("Description") != null)
            {
                retVal.Description = element.Element("Description").Value;
            }

            if (element.Element("typeString") != null)
            {
                retVal.DataTypeString = element.Element("typeString").Value;
            }

            // The value is parsed only when the element exists and carries a type attribute.
            if (element.Element("wizardReportDataType")?.Attribute("type") != null)
            {
                retVal.WizarReportDataType = (WizardReportObjectDataType)System.Enum.Parse(
                    typeof(WizardReportObjectDataType),
                    element.Element("wizardReportDataType").Attribute("type").Value);
            }

            // The text must be an integer, or Convert.ToInt32 throws. The id is resolved to a live
            // object through IntLayer.StructureParameters rather than stored as a number.
            if (element.Element("parameterId") != null)
            {
                var parameterId = System.Convert.ToInt32(element.Element("parameterId").Value);
                retVal.DbParameterPointer = IntLayer.StructureParameters.GetById(parameterId);
            }

            return retVal;
        }

        /// <summary>
        /// Id and Name go on the root element as attributes; the other members become child
        /// elements. parameterId is written only when a pointer exists, which matches the optional
        /// read in LoadFromXml.
        /// </summary>
        internal XElement ToXml()
        {
            XElement retVal = new XElement("WizardObject", new XAttribute("Id", Id), new XAttribute("Name", Name));

            retVal.Add(new XElement("Caption", Caption));
            retVal.Add(new XElement("Description", Description));

            retVal.Add(new XElement("typeString", DataTypeString));
            retVal.Add(new XElement("wizardReportDataType", new XAttribute("type", WizarReportDataType)));

            if (DbParameterPointer != null)
            {
                retVal.Add(new XElement("parameterId", DbParameterPointer.Id));
            }

            return retVal;
        }

        #endregion
    }
}
