/*
 * Holds structure parents loaded from DataBaseParent XML elements and shows them as a flat,
 * one-level tree under a synthetic root.
 */
using InterLayer.BaseClasses.Regions;
using InterLayer.Common.Errors;
using InterLayer.Core;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Linq;

namespace InterLayer.DBParameters.DataSets.StructureParent
{
    public class StructureParents : CoreEntities<StructureParent, StructureParents>
    {
        public override void LoadFromXml(XElement element)
        {

            // Each element becomes a top-level parent whose Caption and Description both copy the
            // Name element. A missing Id or Name throws NullReferenceException, and a non-numeric
            // Id throws FormatException.
            foreach (var xDataBaseParent in element.Elements("DataBaseParent"))
            {
                var id = Convert.ToInt32(xDataBaseParent.Attribute("Id").Value);
                var name = xDataBaseParent.Element("Name").Value;
                var structureParent = new StructureParent(id, name);

                structureParent.Caption = xDataBaseParent.Element("Name").Value;
                structureParent.Description = xDataBaseParent.Element("Name").Value;
                structureParent.Parrent = null;

                Add(structureParent);
            }
        }

        public override CTreeNode ToTreeViewStructure(SimpleRegions regions = null, Font baseFont = null)
        {
            // The root's tag is a fresh parent with Id -1 that is not added to the collection.
            // Children are plain TreeNodes labelled like "Pipe (7)".
            var allDataParents = new StructureParent(-1, "DataParents");
            CTreeNode treeNodeRoot = new CTreeNode(allDataParents.Name);
            treeNodeRoot.Tag = allDataParents;

            foreach (StructureParent parent in this)
            {
                System.Windows.Forms.TreeNode node = new System.Windows.Forms.TreeNode($"{parent.Name} ({parent.Id})");
                node.Tag = parent;
                treeNodeRoot.Nodes.Add(node);
            }

            return treeNodeRoot;
        }
    }
}
