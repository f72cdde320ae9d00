using DevExpress.XtraTreeList.Nodes;

namespace Manager.DevHelper
{
    /// <summary>
    /// The node that MyTreeList creates for every row. While a node is dragged it remembers the
    /// parent it was dragged from.
    /// </summary>
    public class MyTreeListNode : TreeListNode
    {
        public MyTreeListNode(int id, TreeListNodes owner) : base(id, owner)
        {
        }

        /// <summary>
        /// Parent of the node when its drag began; null when it was dragged from the root.
        /// </summary>
        public MyTreeListNode TempParentSourceTreeListNode { get; set; }

        /// <summary>
        /// Set while the node's row in the results grid is changed; the node is drawn highlighted.
        /// </summary>
        public bool ChangeBackgroundColor { get; set; }
    }
}
