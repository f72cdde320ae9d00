/*
 * Contract for an object's wizard data: stored values and tables, building an XML element from a
 * data class, and combining a structure object with a found object.
 */
using System.Xml.Linq;
using Manager.Database.GUIDataHelper;

namespace WData.Interfaces
{
    public interface IWizardObjectDataClass
    {
        BindingListStoredData WizardStoredData { get; set; }
        WizardTableList WizardTables { get; set; }
        XElement CreateWizardTables(IWizardObjectDataClass wizardObjectData);
       IWizardObject MergeStructureObject(IWizardObject structureObject, IWizardObject foundObject, bool recreatingFromTemplate = false);
    }
}
