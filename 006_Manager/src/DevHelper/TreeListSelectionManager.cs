using System.Collections.Generic;
using DevExpress.XtraTreeList.Nodes;

namespace Manager.DevHelper
{
    /// <summary>
    /// Selects nodes of a MyTreeList, such as the nodes just moved by a drag.
    /// </summary>
    public class TreeListSelectionManager
    {
        private readonly MyTreeList treeList;

        public TreeListSelectionManager(MyTreeList treeList)
        {
            this.treeList = treeList;
        }

        /// <summary>
        /// Replaces the selection with the given nodes.
        /// </summary>
        public void SelectNodes(IEnumerable<TreeListNode> nodes)
        {
            treeList.ClearSelection();
            foreach (var node in nodes)
                treeList.SelectNode(node);
        }
    }
}
