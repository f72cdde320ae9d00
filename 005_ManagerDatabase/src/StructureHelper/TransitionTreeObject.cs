/*
 * A tree node that pairs one tree-view item with a list of child nodes, so a selection can be held
 * as a hierarchy.
 */
using System.Collections.Generic;
using Manager.Database.Interfaces;
using static InterLayer.InterLayer;

namespace Manager.Database.StructureHelper
{
    public class TransitionTreeObject
    {
        ITreeViewData objectData;
        List<TransitionTreeObject> children;
        public ITreeViewData ObjectData { get { return objectData; } set { objectData = value; } }
        public List<TransitionTreeObject> Children { get { return children; } set { children = value; } }
    }
}
