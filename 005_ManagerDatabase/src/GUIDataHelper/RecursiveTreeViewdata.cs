using Manager.Database.Interfaces;
using Manager.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Manager.Database.GUIDataHelper
{
    /// <summary>
    /// Tree node wrapping one ITreeViewData, with its parent, children, depth and report
    /// visibility.
    /// </summary>
    public class RecursiveTreeViewData : IDisposable
    {
        public string Id { get; private set; }

        private List<RecursiveTreeViewData> _Children;

        public RecursiveTreeViewData Parent { get; private set; }
        public ITreeViewData iTVD { get; private set; }

        /// <summary>
        /// Never null: a node without children yields an empty sequence.
        /// </summary>
        public IEnumerable<RecursiveTreeViewData> Children { get { return _Children ?? Enumerable.Empty<RecursiveTreeViewData>(); } }

        public IEnumerable<RecursiveTreeViewData> StructureObjectChildren { get { return this.Children?.Where(x => x.iTVD is TVDStructureObject); } }
        
        public List<ITreeViewData> TvdVisibleChildren
        {
            get
            {
                // Only children flagged VisibleInReport are returned; the flag is set by the
                // FlatObjectsToRecursiveObjects methods.
                return this.Children.Where(y => y.VisibleInReport == true).Select(x => x.iTVD).ToList();
            }
        }
        private int level;

        public int Level
        {
            get { return level; }
            set { level = value; }
        }

        public bool VisibleInReport { get; set; }

        /// <summary>
        /// Sets Parent on every given child. A node's first batch keeps its given order; later
        /// batches are sorted by SortIndex before appending.
        /// </summary>
        public void AddChildren(IEnumerable<RecursiveTreeViewData> children)
        {
            if (children == null)
                throw new ArgumentNullException("children");

            // The list copies the sequence, so children should be a materialized collection;
            // callers pass ToList() results.
            if (_Children == null)
                this._Children = new List<RecursiveTreeViewData>(children);
            else
                this._Children.AddRange(children.OrderBy(x => x.iTVD.SortIndex));

            // children is enumerated a second time here, which is another reason to pass a list.
            foreach (var child in children)
                child.Parent = this;
        }

        /// <summary>
        /// Orders a flat TreeView collection into a recursive data structure 
        /// </summary>
        /// <param name="flatObjects"> List of all TVD Objects</param>
        /// <param name="visibleInReportAll"> Is visible in Report/Tree </param>
        public static RecursiveTreeViewdataCollection FlatObjectsToRecursiveObjects(IEnumerable<ITreeViewData> flatObjects, bool visibleInReportAll = false)
        {
            //Create a dictionary to cache all objects by id
            var recursiveObjectsById = flatObjects.Select(item => new RecursiveTreeViewData { Id = item.Id, iTVD = item }).ToDictionary(item => item.Id);

            //Add all children to their parents

            foreach (var children in flatObjects.Where(item => item.ParentID != null).OrderBy(x => x.SortIndex)
                                                      //Group all children by their parent id
                .GroupBy(item => item.ParentID))
            {
                // Parents are processed in group order, so the Level set here may come from a
                // parent whose own level is not yet set; levels are recomputed from the roots
                // after the loop.
                RecursiveTreeViewData parent;

                //When the children list has a parent (that's was provided in first parameter)
                if (recursiveObjectsById.TryGetValue(children.Key, out parent))
                {
                    //Add all the children to the current parent

                    parent.AddChildren(children.Select(item => recursiveObjectsById[item.Id]).ToList());

                    //set properties for the  children of the current parent
                    foreach (var child in parent.Children)
                    {
                        // Already set by AddChildren; repeated for every child, including earlier
                        // batches.
                        child.Parent = parent;
                        child.Level = parent.Level + 1;
                        child.VisibleInReport = visibleInReportAll;
                    }
                    //set Properties for the parent itself
                    parent.VisibleInReport = visibleInReportAll;
                }
            }

            // List holds every node, roots and descendants alike; roots are those with Parent
            // null.
            foreach (var node in recursiveObjectsById.Values.Where(x => x.Parent == null).SelectMany(x => x.GetAllDescendants()))
                node.Level = node.Parent.Level + 1;

            return new RecursiveTreeViewdataCollection(flatObjects) { List = recursiveObjectsById.Values.ToList(), ItemDictionary = recursiveObjectsById };
        }

        /// <summary>
        /// Orders a flat TreeView collection into a recursive data structure 
        /// </summary>
        public RecursiveTreeViewdataCollection FlatObjectsToRecursiveObjects()
        {
            // The descendants come from this node's subtree, without the node itself; their
            // topmost items keep this node's id as ParentID, which is not in the dictionary, so
            // they become roots.
            IEnumerable<ITreeViewData> flatObjects = GetAllitvdDescendants();

            //Create a dictionary to cache all objects by id
            Dictionary<string, RecursiveTreeViewData> recursiveObjectsById = flatObjects.Select(item => new RecursiveTreeViewData { Id = item.Id, iTVD = item }).ToDictionary(item => item.Id);

            //Add all children to their parents
            foreach (var children in flatObjects.Where(item => item.ParentID != null).OrderBy(x => x.SortIndex)
                                                //Group all children by their parent id
                .GroupBy(item => item.ParentID))
            {
                RecursiveTreeViewData parent;

                //When the children list has a parent (that's was provided in first parameter)
                if (recursiveObjectsById.TryGetValue(children.Key, out parent))
                {
                    //Add all the children to the current parent
                    parent.AddChildren(children.Select(item => recursiveObjectsById[item.Id]).ToList());

                    //set properties for the  children of the current parent
                    foreach (var child in parent.Children)
                    {
                        child.Parent = parent;
                        child.Level = parent.Level + 1;
                        child.VisibleInReport = true;
                    }

                    //set Properties for the parent itself
                    parent.VisibleInReport = true;
                }
            }

            foreach (var node in recursiveObjectsById.Values.Where(x => x.Parent == null).SelectMany(x => x.GetAllDescendants()))
                node.Level = node.Parent.Level + 1;

            RecursiveTreeViewdataCollection catalog = new RecursiveTreeViewdataCollection(flatObjects);
            catalog.List = recursiveObjectsById.Values.ToList();
            catalog.ItemDictionary = recursiveObjectsById;

            // Clears only the local reference; the collection still holds the same sequence in
            // FlatObjects.
            flatObjects = null;
            return catalog;
        }

        /// <summary>
        /// Orders a flat TreeView collection into a recursive data structure 
        /// </summary>
        /// <param name="flatObjects"> List of TVD Objects</param>
        public RecursiveTreeViewdataCollection FlatObjectsToRecursiveParentObjects(IEnumerable<ITreeViewData> flatObjects)
        {
            //Create a dictionary to cache all objects by id
            var recursiveObjectsById = flatObjects.DistinctBy(x => x.Id)
                .Select(item => new RecursiveTreeViewData { Id = item.Id, iTVD = item }).ToDictionary(item => item.Id);

            //Add all children to their parents
            foreach (var children in flatObjects.Where(item => item.ParentID != null).OrderBy(x => x.SortIndex)
                                                //Group all children by their parent id
                .GroupBy(item => item.ParentID))
            {
                // DistinctBy keeps the first item per Id, but grouping still runs over all items,
                // so a duplicate id is added twice as a child of the same parent.
                RecursiveTreeViewData parent;

                //When the children list has a parent (that's was provided in first parameter)
                if (recursiveObjectsById.TryGetValue(children.Key, out parent))
                {
                    //Add all the children to the current parent
                    parent.AddChildren(children.Select(item => recursiveObjectsById[item.Id]).ToList());

                    //set properties for the  children of the current parent
                    foreach (var child in parent.Children)
                    {
                        child.Parent = parent;
                    }
                }
            }

            // Unlike the other builders, List here holds only the roots, and Level and
            // VisibleInReport are left unset.
            return new RecursiveTreeViewdataCollection(flatObjects) { List = recursiveObjectsById.Values.Where(x => x.Parent is null).ToList(), ItemDictionary = recursiveObjectsById };
        }

        /// <summary>
        /// Depth-first pre-order by SortIndex: each node is followed by its whole subtree.
        /// </summary>
        public IEnumerable<ITreeViewData> GetAllitvdDescendants()
        {
            var list = new List<ITreeViewData>();
            foreach (RecursiveTreeViewData item in this.Children.OrderBy(x => x.iTVD.SortIndex))
            {
                list.Add(item.iTVD);
                list.AddRange(item.GetAllitvdDescendants());
            }
            return list;
        }

        public IEnumerable<RecursiveTreeViewData> GetAllDescendants()
        {
            var list = new List<RecursiveTreeViewData>();
            foreach (RecursiveTreeViewData item in this.Children.OrderBy(x => x.iTVD.SortIndex))
            {
                list.Add(item);
                list.AddRange(item.GetAllDescendants());
            }
            return list;
        }

        /// <summary>
        /// Disposes only the wrapped data; children and parent are left intact.
        /// </summary>
        public void Dispose()
        {
            this.iTVD?.Dispose();
            this.iTVD = null;
        }

        /// <summary>
        /// Starts with this node and climbs to the root; Parents omits this node.
        /// </summary>
        public IEnumerable<RecursiveTreeViewData> ThisAndParents
        {
            get
            {
                RecursiveTreeViewData parent = this;
                while (parent != null)
                {
                    yield return parent;
                    parent = parent.Parent;
                }
            }
        }

        public IEnumerable<RecursiveTreeViewData> Parents
        {
            get
            {
                RecursiveTreeViewData parent = this.Parent;
                while (parent != null)
                {
                    yield return parent;
                    parent = parent.Parent;
                }
            }
        }

    }

}
