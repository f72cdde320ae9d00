/*
 * Links a database structure parameter and a wizard parameter to a list of database attribute
 * references. It can render them as a small tree for display: one root showing how many references
 * there are, with one child node per reference. Node names get random eight-character suffixes, so
 * repeated calls produce nodes whose names differ from each other.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using InterLayer.DBParameters.DataSets.StructureParameters;
using InterLayer.Wizard.WizardParameters;
using static SmartHelpers.Randomizer;

namespace InterLayer.Wizard
{
    [System.Serializable()]
    public class SimpleSingleWizardAttributeReference
    {
        public StructureParameter DbParameterRef { get; set; }
        public WizardParameter WizParameter { get; set; }
        public List<SimpleWizardAttributeReferenceIdName> AttributeReferenceDataBase { get; set; }

        /// <summary>
        ///     Kreira Tree view node, ki prikazuje ciljni tree.
        /// </summary>
        /// <returns></returns>
        public CTreeNode ToTreeViewNodes(CTreeNode parrentNode, bool coloring)
        {
            // AttributeReferenceDataBase must be non-null, because its Count is read for the root
            // text. The root's Tag holds this object, so a selected node leads back to the
            // reference set.
            var root = new CTreeNode("SimpleWizardAttributeReference." + StringRandomizer.RandomString(8));
            root.Text = $"Attribute References: {AttributeReferenceDataBase.Count}";
            root.Tag = this;
            if (coloring) root.ForeColor = Color.Teal;

            foreach (var att in AttributeReferenceDataBase)
            {
                // The child's Tag holds its own generated name and not the attribute object, so
                // the attribute can be reached only through the root's Tag.
                var nodeName = "SimpleWizardAttributeReference.Reference." + StringRandomizer.RandomString(8);
                var node = new CTreeNode(nodeName);
                node.Text = $"Reference: ==> {att.AttributeName}";
                node.Tag = nodeName;
                if (coloring) node.ForeColor = Color.Teal;
                root.Nodes.Add(node);
            }

            return root;
        }
    }
}
