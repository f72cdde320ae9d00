/*
 * Internal: returns a CTreeNode built over NodesToAttach; coloring and nodePrependix are optional.
 */
using System.Collections.Generic;

namespace InterLayer.Core
{
    interface IToTreeViewNodes
    {
        CTreeNode ToTreeViewNodes(List<CTreeNode> NodesToAttach, bool coloring = false, string nodePrependix = null);
    }
}
