/*
 * Holds an attribute id and name pair, used by the wizard reference classes to label each side of
 * a reference.
 */
using InterLayer.DBParameters.DataSets.StructureParameters;
using InterLayer.Wizard.WizardParameters;

namespace InterLayer.Wizard
{
    [System.Serializable()]
    public class SimpleWizardAttributeReferenceIdName
    {
        public int AttributeId { get; set; }
        public string AttributeName { get; set; }

        /// <summary>
        /// Leaves the id at 0 and the name null until the properties are assigned.
        /// </summary>
        public SimpleWizardAttributeReferenceIdName() { }

        public SimpleWizardAttributeReferenceIdName(int id,string name) {
            AttributeId = id;
            AttributeName = name;
        }

    }
}
