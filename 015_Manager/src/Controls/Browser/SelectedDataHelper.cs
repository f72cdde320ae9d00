using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using InterLayer.BaseClasses.Regions;
using Manager.AppUtility;
using Manager.Database;
using Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;
using Manager.Database.StructureHelper;

namespace Manager.Controls.Browser
{
    /// <summary>
    /// Holds the nodes that were copied or cut in a project window until they are pasted, in the
    /// same window or in another one. Only one set is held at a time.
    /// </summary>
    public static class SelectedDataHelper
    {
        private static readonly List<TreeListNode> copiedNodes = new List<TreeListNode>();

        /// <summary>
        /// The tree the nodes were copied from.
        /// </summary>
        public static TreeList SourceList { get; private set; }

        /// <summary>
        /// The project the nodes were copied from.
        /// </summary>
        public static ListTreeViewData SourceListTreeViewData { get; private set; }

        /// <summary>
        /// True when the held nodes were cut (they move on paste), false when they were copied.
        /// </summary>
        public static bool NodeIsCut { get; private set; }

        public static bool HasCopiedData => SourceList != null && SourceListTreeViewData != null && copiedNodes.Any();

        /// <summary>
        /// Replaces the held set with the given nodes of the given tree.
        /// </summary>
        public static void SetCopiedNode(ListTreeViewData datasource, TreeList treeList, IEnumerable<TreeListNode> nodes, bool isCut)
        {
            ClearCopiedData();
            if (datasource == null || treeList == null || nodes == null)
            {
                return;
            }
            SourceListTreeViewData = datasource;
            SourceList = treeList;
            NodeIsCut = isCut;
            // A node whose ancestor is held too comes along with that ancestor, so it is not held
            // twice.
            var list = nodes.Where(n => n != null).ToList();
            copiedNodes.AddRange(list.Where(n => !list.Any(other => !ReferenceEquals(other, n) && IsDescendantOf(n, other))));
        }

        public static void ClearCopiedData()
        {
            copiedNodes.Clear();
            SourceList = null;
            SourceListTreeViewData = null;
            NodeIsCut = false;
        }

        /// <summary>
        /// The records of the held nodes and of all their descendants, each parent before its
        /// children. With withoutMeasurements, measurement records are left out.
        /// </summary>
        public static IEnumerable<ITreeViewData> GetListTreeViewData(bool withoutMeasurements)
        {
            var result = new List<ITreeViewData>();
            if (!HasCopiedData)
            {
                return result;
            }
            foreach (var node in copiedNodes)
            {
                AddWithDescendants(node, result, withoutMeasurements);
            }
            return result;
        }

        /// <summary>
        /// Whether the held nodes may be pasted under the selected element of a project of the
        /// given region, shown in the given tree. The target must be a structure object; a cut set
        /// cannot go under one of its own nodes; between regions, every held record must be
        /// allowed by the region transition table.
        /// </summary>
        public static bool AllowPaste(SimpleRegion region, ITreeViewData selectedElement, TreeList treeList)
        {
            if (!HasCopiedData || !(selectedElement is TVDStructureObject))
            {
                return false;
            }

            if (NodeIsCut && ReferenceEquals(SourceList, treeList))
            {
                var targetNode = treeList.FindNodeByKeyID(selectedElement.Id);
                if (targetNode == null || copiedNodes.Any(n => ReferenceEquals(n, targetNode) || IsDescendantOf(targetNode, n)))
                {
                    return false;
                }
            }

            var sourceRegion = SourceListTreeViewData.Header.DatabaseRegion;
            if (RegionHelper.Equal(sourceRegion, region))
            {
                return true;
            }
            return GetListTreeViewData(false).All(tvd => TransionMixingRegion.TransitionTable.AllowPaste(sourceRegion, region, tvd));
        }

        private static void AddWithDescendants(TreeListNode node, List<ITreeViewData> result, bool withoutMeasurements)
        {
            if (node.TreeList?.GetDataRecordByNode(node) is ITreeViewData data)
            {
                if (withoutMeasurements && data.IsMeasurementType)
                {
                    return;
                }
                result.Add(data);
            }
            foreach (TreeListNode child in node.Nodes)
            {
                AddWithDescendants(child, result, withoutMeasurements);
            }
        }

        private static bool IsDescendantOf(TreeListNode node, TreeListNode ancestor)
        {
            for (var parent = node.ParentNode; parent != null; parent = parent.ParentNode)
            {
                if (ReferenceEquals(parent, ancestor))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
