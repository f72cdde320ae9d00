using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Manager.Database;
using Manager.Database.Interfaces;

namespace Manager.DevHelper.Helper
{
    public static class CopyPasteHelper
    {
        /// <summary>
        /// The effect of dropping the dragged nodes of a project tree at the target: Move when the
        /// nodes may go there, None otherwise. The nodes' new parent (the target for AsChild, the
        /// target's parent for Before and After) must be a structure object; nodes with instrument
        /// data need such a parent, structure objects may also go to the top level. No node may be
        /// dropped onto itself or into its own subtree.
        /// </summary>
        public static DragDropEffects GetDragDropEffect(TreeList treeList, IEnumerable<TreeListNode> dragNodes, TreeListNode targetNode, DragInsertPosition position)
        {
            if (targetNode == null || dragNodes == null || position == DragInsertPosition.None)
                return DragDropEffects.None;

            TreeListNode newParent = position == DragInsertPosition.AsChild ? targetNode : targetNode.ParentNode;
            ITreeViewData parentRecord = newParent == null ? null : treeList.GetDataRecordByNode(newParent) as ITreeViewData;

            if (newParent != null && !(parentRecord is TVDStructureObject))
                return DragDropEffects.None;

            foreach (TreeListNode node in dragNodes)
            {
                if (!(treeList.GetDataRecordByNode(node) is ITreeViewData record))
                    return DragDropEffects.None;
                if (newParent == null && record.HavingInstrumentData)
                    return DragDropEffects.None;
                if (node == targetNode || IsSelfOrAncestor(node, newParent))
                    return DragDropEffects.None;
            }
            return DragDropEffects.Move;
        }

        private static bool IsSelfOrAncestor(TreeListNode node, TreeListNode descendant)
        {
            for (TreeListNode current = descendant; current != null; current = current.ParentNode)
            {
                if (current == node)
                    return true;
            }
            return false;
        }
    }
}
