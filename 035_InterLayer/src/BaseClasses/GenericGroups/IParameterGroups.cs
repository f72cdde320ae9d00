/*
 * Internal contract for keeping nodes of type T in named groups: adding, removing and moving them
 * by group GUI string or by group object, asking which group a node is in, and building the group
 * tree view under a parent CTreeNode.
 */
using InterLayer.BaseClasses.Regions;
using System.Collections.Generic;

namespace InterLayer.BaseClasses.GenericGroups
{
    interface IParameterGroups<T>
    {
        #region methods
        void AddNodeToGroupByGui(T param, string groupName);
        void AddNodeToGroup(T param, GenericNamedGroup<T> genericNamedGroup);
        void RemoveNodeFromGroupByGui(T param, string groupName);
        void RemoveNodeFromGroup(T param);
        void MoveNodeToGroup(T param, string toGroupGui);
        string IsInGroup(T param);
        void CreateGroupParameterTreeView(CTreeNode parentNode, string groupLeadingName, SimpleRegions regions = null, List<int> allowedIds = null);
        #endregion
    }
}
