/*
 * Pairs one wizard attribute with one database attribute for a given structure parameter and
 * wizard parameter. It renders the pair as a single tree node labelled "wizard ==> database", with
 * a random name suffix and this object as its tag.
 */
using System.Drawing;
using System.Windows.Forms;
using InterLayer.BaseClasses.Regions;
using InterLayer.Common.Errors;
using InterLayer.DBParameters.DataSets.StructureParameters;
using InterLayer.Wizard.WizardParameters;
using static SmartHelpers.Randomizer;

namespace InterLayer.Wizard
{
    [System.Serializable()]
    public class SimpleWizardAttributeReference
    {
        public StructureParameter DbParameterRef { get; set; }
        public WizardParameter WizParameterRef { get; set; }
        public SimpleWizardAttributeReferenceIdName AttributeReferenceWizard { get; set; }
        public SimpleWizardAttributeReferenceIdName AttributeReferenceDataBase { get; set; }

        /// <summary>
        ///     Kreira Tree view node, ki prikazuje ciljni tree.
        /// </summary>
        /// <returns></returns>
        public CTreeNode ToTreeViewNodes(CTreeNode parrentNode, bool coloring)
        {
            var root = new CTreeNode("SimpleWizardAttributeReference." + StringRandomizer.RandomString(8));
            // Both AttributeReferenceWizard and AttributeReferenceDataBase must be set, because
            // each one's AttributeName is read here.
            root.Text = $"Reference: {AttributeReferenceWizard.AttributeName} ==> {AttributeReferenceDataBase.AttributeName}";
            root.Tag = this;
            if (coloring) root.ForeColor = Color.Teal;

            return root;
        }
    }
}
