using System.Collections.Generic;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace Manager.DevHelper
{
    /// <summary>
    /// Walks a subtree: from a node, that node and every node below it; from a tree, every node
    /// of the tree. Parents come before their children.
    /// </summary>
    public class ChildNodesIterator
    {
        private readonly List<TreeListNode> allNodes = new List<TreeListNode>();

        public ChildNodesIterator(TreeListNode node)
        {
            if (node != null)
            {
                allNodes.Add(node);
                Add(node.Nodes);
            }
        }

        public ChildNodesIterator(TreeList treeList)
        {
            if (treeList != null)
            {
                Add(treeList.Nodes);
            }
        }

        public IEnumerable<TreeListNode> AllNodes
        {
            get { return allNodes; }
        }

        private void Add(TreeListNodes nodes)
        {
            foreach (TreeListNode child in nodes)
            {
                allNodes.Add(child);
                Add(child.Nodes);
            }
        }
    }
}
