using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml.Linq;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;

namespace Manager.DevHelper
{
    /// <summary>
    /// Tree walks and look-ups shared by the project window, its grids and the report wizard.
    /// </summary>
    public static class TreeListHelper
    {
        /// <summary>
        /// Marks the node as the one the grid points at (highlighted), or takes the mark off it.
        /// The tree draws the marked node in its own fore colour.
        /// </summary>
        public static void ChangeForeColor(MyTreeList treeList, MyTreeListNode node, bool highlighted)
        {
            if (treeList == null || node == null)
            {
                return;
            }
            if (highlighted)
            {
                treeList.ForeColorChangedTreeListNode = node;
            }
            else if (ReferenceEquals(treeList.ForeColorChangedTreeListNode, node))
            {
                treeList.ForeColorChangedTreeListNode = null;
            }
            treeList.RefreshNode(node);
        }

        /// <summary>
        /// The node under a point in the tree's client coordinates, or null.
        /// </summary>
        public static TreeListNode GetNodeAtPosition(TreeList treeList, Point point)
        {
            return treeList?.CalcHitInfo(point)?.Node;
        }

        /// <summary>
        /// The records of all descendants of the node, parents before children, with the node's own
        /// record first when addSelf is set.
        /// </summary>
        public static List<ITreeViewData> GetListTreeViewDataChildreen(TreeListNode node, TreeList treeList, bool addSelf)
        {
            var result = new List<ITreeViewData>();
            if (node == null)
            {
                return result;
            }
            if (addSelf && treeList.GetDataRecordByNode(node) is ITreeViewData self)
            {
                result.Add(self);
            }
            foreach (TreeListNode child in node.Nodes)
            {
                result.AddRange(GetListTreeViewDataChildreen(child, treeList, true));
            }
            return result;
        }

        /// <summary>
        /// The record of the node itself or of its nearest ancestor whose record is of the given
        /// type (a measurement's object, an object itself), or null.
        /// </summary>
        public static ITreeViewData FindFirstParentNodeByType(TreeList treeList, TreeListNode node, Type type)
        {
            for (var parent = node; parent != null; parent = parent.ParentNode)
            {
                if (treeList.GetDataRecordByNode(parent) is ITreeViewData data && type.IsInstanceOfType(data))
                {
                    return data;
                }
            }
            return null;
        }

        /// <summary>
        /// Puts the XML elements of the data source in the order the tree shows their nodes, so
        /// that whatever reads the XML sees the user's order.
        /// </summary>
        public static void ReSortXMLElements(ListTreeViewData dataSource, TreeList treeList)
        {
            if (dataSource == null || treeList == null)
            {
                return;
            }
            ReSortXMLElements(treeList.Nodes, treeList);
        }

        private static void ReSortXMLElements(TreeListNodes nodes, TreeList treeList)
        {
            var elements = nodes.Cast<TreeListNode>()
                .Select(n => (treeList.GetDataRecordByNode(n) as ITreeViewData)?.Element)
                .Where(e => e?.Parent != null)
                .ToList();

            // Siblings in the tree can sit under different XML parents (an autotest's measurements);
            // each XML parent keeps its own children in tree order, after its other children.
            foreach (var group in elements.GroupBy(e => e.Parent))
            {
                XElement parent = group.Key;
                foreach (var element in group.ToList())
                {
                    element.Remove();
                    parent.Add(element);
                }
            }

            foreach (TreeListNode node in nodes)
            {
                if (node.HasChildren)
                {
                    ReSortXMLElements(node.Nodes, treeList);
                }
            }
        }
    }
}
