using System.Collections.Generic;
using DevExpress.XtraTreeList.Nodes;
using InterLayer.Common.Statuses;
using Manager.Database.Interfaces;

namespace Manager.DevHelper
{
    /// <summary>
    /// Statuses found under each node of a MyTreeList, which the table view draws as dots beside an
    /// autotest. Dictionary holds, by node id, the statuses of the node's descendants;
    /// NodeIndexDictionary finds the node id of a record.
    /// </summary>
    public class TreeStatus
    {
        private MyTreeList treeList;

        public Dictionary<int, HashSet<GeneralStatus>> Dictionary { get; } = new Dictionary<int, HashSet<GeneralStatus>>();

        public Dictionary<ITreeViewData, int> NodeIndexDictionary { get; } = new Dictionary<ITreeViewData, int>();

        public TreeStatus(MyTreeList treeList)
        {
            this.treeList = treeList;
        }

        /// <summary>
        /// Rebuilds the statuses of the whole tree.
        /// </summary>
        public void Initialize(MyTreeList treeList)
        {
            this.treeList = treeList;
            Dictionary.Clear();
            NodeIndexDictionary.Clear();
            foreach (TreeListNode node in treeList.Nodes)
                Collect(node);
        }

        /// <summary>
        /// Registers a node added to the tree and counts its statuses into its parents.
        /// </summary>
        public void AddNode(TreeListNode node)
        {
            if (node == null)
                return;
            Collect(node);
            ReloadParents(node);
        }

        /// <summary>
        /// Recomputes a node whose status changed, and its parents.
        /// </summary>
        public void ReloadNodeStatus(TreeListNode node)
        {
            if (node == null)
                return;
            Collect(node);
            ReloadParents(node);
        }

        private void ReloadParents(TreeListNode node)
        {
            for (var parent = node.ParentNode; parent != null; parent = parent.ParentNode)
            {
                var statuses = new HashSet<GeneralStatus>();
                foreach (TreeListNode child in parent.Nodes)
                    AddChild(statuses, child);
                Dictionary[parent.Id] = statuses;
            }
        }

        /// <summary>
        /// Registers the node and its subtree; returns the statuses under the node.
        /// </summary>
        private HashSet<GeneralStatus> Collect(TreeListNode node)
        {
            var statuses = new HashSet<GeneralStatus>();
            foreach (TreeListNode child in node.Nodes)
            {
                Collect(child);
                AddChild(statuses, child);
            }
            if (treeList.GetDataRecordByNode(node) is ITreeViewData data)
                NodeIndexDictionary[data] = node.Id;
            Dictionary[node.Id] = statuses;
            return statuses;
        }

        private void AddChild(HashSet<GeneralStatus> statuses, TreeListNode child)
        {
            if (treeList.GetDataRecordByNode(child) is ITreeViewData data && data.Status != null)
                statuses.Add(data.Status.Value);
            if (Dictionary.TryGetValue(child.Id, out HashSet<GeneralStatus> under))
                statuses.UnionWith(under);
        }
    }
}
