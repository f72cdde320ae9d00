using InterLayer.BaseClasses.GenericGroups;
using InterLayer.BaseClasses.Regions;
using InterLayer.DBParameters.DataSets.StructureParameters;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace InterLayer.DBParameters.DataSets.StructureObjects
{
    /// <summary>
    /// Contains structure object including all its parameters of certain base object.
    /// Used for building of the structure tree.
    /// </summary>
    public class ParentNode : IRegionsInt
    {
        public StructureObject ParentObject { get; }
        public StructureObject BaseObject { get; }
        /// <summary>
        /// Starts as an empty list, so region filters can run on a node that was created without
        /// regions.
        /// </summary>
        public SimpleRegions InRegions { get; set; } = new SimpleRegions();//possible regions of the database object


        public ParentNode(StructureObject parentObject, StructureObject baseObjectIn)
        {
            this.ParentObject = parentObject;
            this.BaseObject = baseObjectIn;
        }
        public ParentNode(StructureObject parentObject, StructureObject baseObjectIn, SimpleRegions regions)
        {
            this.ParentObject = parentObject;
            this.BaseObject = baseObjectIn;
            // Regions are copied into this node's own list, so adding to or removing from the
            // caller's list afterwards does not change this node.
            this.InRegions.AddRange(regions);
        }

        /// <summary>
        /// Creates treeview node for the parent node, with its region nodes. Used for the DataBase objects structure treeview.
        /// </summary>
        public TreeNode ToTreeViewNodes(TreeNode parrentNode, string namePrependix = null)
        {

            // The displayed text is the object's Name, while the node key is TreeViewName with the
            // optional prefix in front. Tag holds this ParentNode so a selected node can be mapped
            // back to its entry.
            var nFather = new TreeNode(BaseObject.Name ?? "");  //Treenode for the parent node
            var tName = BaseObject.TreeViewName;
            if (!string.IsNullOrEmpty(namePrependix)) tName = namePrependix + tName;
            nFather.Name = tName;
            nFather.Tag = this;

            // Adds one child node per region, named after the region looked up in
            // SimpleRegionRepository.
            foreach (var s in InRegions)
            {
                var region = SimpleRegionRepository.GetRegion(s);
                var n = new TreeNode(region.Name);
                nFather.Nodes.Add(n);
            }
            return nFather;
        }

    }
    public class ParentNodes:List<ParentNode>
    {
        public ParentNodes GetByRegions(SimpleRegions regions, bool eliminateItemsInDevelopmentRegion = false)
        {
            var ret = new ParentNodes();
            // Keeps only entries that contain the requested regions. When the flag is set, entries
            // whose master region is -1000 are also dropped.
            var res= this.Where(x => x.InRegions.ContainsRegions(regions));
            if (eliminateItemsInDevelopmentRegion)
            {
                res=res.Where(x=>!x.InRegions.ContainsMasterRegion(-1000));
            }
            ret.AddRange(res);
            return ret;
        }

        public ParentNodes GetByRegion(SimpleRegion region, bool eliminateItemsInDevelopmentRegion = false)
        {
            var ret = new ParentNodes();
            var res = this.Where(x => x.InRegions.ContainsRegion(region));
            if (eliminateItemsInDevelopmentRegion)
            {
                res = res.Where(x => !x.InRegions.ContainsMasterRegion(-1000));
            }
            ret.AddRange(res);
            return ret;
        }
    }
    public class DataBaseBaseObjectParameters : List<DataBaseBaseObjectParameter>
    {
        private StructureObject _baseBaseObject;
        /// <summary>
        /// Contains list of the parameters and their group identification
        /// </summary>
        /// <param name="baseObject"></param>
        public DataBaseBaseObjectParameters(StructureObject baseObject)
        {
            _baseBaseObject = baseObject;
        }

        public void Add(StructureParameter param)
        {
            // Parameters are unique by Id. A second add with the same Id is ignored, so the first
            // entry and its group guid are kept.
            if (this.Any(x => x.Parameter.Id == param.Id)) return;
            this.Add(new DataBaseBaseObjectParameter(param,null));
        }
        public void Remove(StructureParameter param)
        {
            // Removes every entry with this Id, not just the first one.
            if (this.All(x => x.Parameter.Id != param.Id)) return;
            this.RemoveAll(x => x.Parameter.Id == param.Id);
        }
        public void Add(StructureParameter param, string groupGuId)
        {
            if (this.Any(x => x.Parameter.Id == param.Id)) return;
            this.Add(new DataBaseBaseObjectParameter(param, groupGuId));
        }
        public DataBaseBaseObjectParameters GetByRegions(SimpleRegions regions, bool eliminateItemsInDevelopmentRegion = false)
        {
            // The filtered copy keeps the same base object, so getParameterGroup still resolves
            // groups for the right object.
            var ret = new DataBaseBaseObjectParameters(_baseBaseObject);
            var res = this.Where(x => x.Parameter.InRegions.ContainsRegions(regions));
            if (eliminateItemsInDevelopmentRegion)
            {
                res = res.Where(x => !x.Parameter.InRegions.ContainsMasterRegion(-1000));
            }
            ret.AddRange(res);
            return ret;
        }

        public DataBaseBaseObjectParameters GetByRegion(SimpleRegion region, bool eliminateItemsInDevelopmentRegion = false)
        {
            var ret = new DataBaseBaseObjectParameters(_baseBaseObject);
            var res = this.Where(x => x.Parameter.InRegions.ContainsRegion(region));
            if (eliminateItemsInDevelopmentRegion)
            {
                res = res.Where(x => !x.Parameter.InRegions.ContainsMasterRegion(-1000));
            }
            ret.AddRange(res);
            return ret;
        }

        /// <summary>
        /// Return groupof parameter for this specific base object. So group of type of parameter, nt of any parameters as the same may belong
        /// to different groups in diferent base objects, instead the parameter must belong to the base object of this parameter object
        /// If the group is not found, return null.
        /// </summary>
        public GenericNamedGroup<DataBaseObjectParameterWithBaseObject> getParameterGroup(DataBaseBaseObjectParameter parameter)
        {
             // The group must hold an entry for this list's base object that also lists the
             // parameter. The same parameter can sit in other groups for other base objects.
             // SingleOrDefault returns null when no group matches and throws when more than one
             // matches.
             return IntLayer.StructureObjects.InternalDataBaseParameterGroups.SingleOrDefault(x => x.Any(y => y.BaseObject.Id == _baseBaseObject.Id && y.ParameterList.Any(z=>z.Id==parameter.Parameter.Id)));
        }
        public GenericNamedGroup<DataBaseObjectParameterWithBaseObject> getParameterGroup(StructureParameter parameter)
        {
            return IntLayer.StructureObjects.InternalDataBaseParameterGroups.SingleOrDefault(x => x.Any(y => y.BaseObject.Id == _baseBaseObject.Id && y.ParameterList.Any(z => z.Id == parameter.Id)));
        }


        public void Move(DataBaseBaseObjectParameter parameter, int possition = -1)
        {
            var node = this.Single(x => x.Parameter.Id == parameter.Parameter.Id);
            if (node == null) return;
            if (possition < 0) return;
            this.Remove(node);
            // Count has already dropped by one after Remove. The clamp lets a position equal to
            // the old last index append the item at the end.
            if (possition > Count) possition = Count;
            this.Insert(possition, parameter);
        }
        public void MoveUp(DataBaseBaseObjectParameter node)
        {
            // Only entries with no group guid take part in ordering, so a move skips over grouped
            // entries. Example: for [A, G, B] with only G grouped, MoveUp(B) finds A as the
            // previous entry and gives [B, A, G].
            var l = this.Where(x => string.IsNullOrEmpty(x.ParameterBaseObjectsGroupGuId)).ToList();
            var i = l.FindIndex(x => x.Parameter.Id == node.Parameter.Id);
            if (i < 1) return;//first item or wrong index
            var nextItem = l[i - 1];
            var newIndex = FindIndex(q => q.Parameter.Id == nextItem.Parameter.Id);
            // The node goes to the previous item's index, which pushes that item down one place.
            // Example: MoveUp(C) on [A, B, C] takes B's index 1, removes C to leave [A, B], then
            // inserts to give [A, C, B].
            Move(node, newIndex);//-1 for the current node
        }
        public void MoveDown(DataBaseBaseObjectParameter node)
        {
            var l = this.Where(x => string.IsNullOrEmpty(x.ParameterBaseObjectsGroupGuId)).ToList();
            var i = l.FindIndex(x => x.Parameter.Id == node.Parameter.Id);
            // After the node is removed, the next item shifts left by one. Inserting at that
            // item's old index therefore places the node right after it. Example: MoveDown(A) on
            // [A, B, C] takes B's index 1, removes A to leave [B, C], then inserts to give [B, A,
            // C].
            if (i < 0 || i == l.Count - 1) return;//wrong index or it is the last item

            var nextItem = l[i + 1];
            var newIndex = FindIndex(q => q.Parameter.Id == nextItem.Parameter.Id);
            Move(node, newIndex);//+1 for the current node
        }
    }

    public class DataBaseBaseObjectParameter
    {
        /// <summary>
        /// Enables to identify parameters that are a part of the same group.
        /// Item 1 of the group always contains the same guid as its ParameterBaseObjectsGroupGuId.
        /// The following items are linked to it by this Guid
        /// </summary>
        public string ParameterBaseObjectsGroupGuId { get; set; }
        public StructureParameter Parameter { get; set; }
        public DataBaseBaseObjectParameter() { }
        public DataBaseBaseObjectParameter(StructureParameter param, string groupGuId)
        {
            this.Parameter = param;
            ParameterBaseObjectsGroupGuId = groupGuId;
        }
        public DataBaseBaseObjectParameter(StructureParameter param)
        {
            this.Parameter = param;
        }

    }
    public class DataBaseObjectParameterWithBaseObject
    {
        private List<StructureParameter> _parameterList = new List<StructureParameter>();
        private List<DataBaseBaseObjectParameter> _baseObjectParameterList = new List<DataBaseBaseObjectParameter>();
        public StructureObject BaseObject { get; set; }
        public List<StructureParameter> ParameterList { get => _parameterList; set => _parameterList = value; }
        public List<DataBaseBaseObjectParameter> BaseObjectParameterList { get => _baseObjectParameterList; set => _baseObjectParameterList = value; }

        /// <summary>
        /// Parameter object that contains base object as well as groups of their parameters
        /// </summary>
        /// <param name="baseBase"></param>
        public DataBaseObjectParameterWithBaseObject(StructureObject baseBase)
        {
            BaseObject = baseBase;
        }

        public void AddToGroup(StructureObject baseObject, DataBaseBaseObjectParameter baseParameter)
        {
            // A parameter already in ParameterList is ignored. Otherwise it is appended to both
            // lists at once, so the two lists hold the same parameters.
            if (ParameterList.Any(x => x.Id == baseParameter.Parameter.Id)) return;
            ParameterList.Add(baseParameter.Parameter);
            BaseObjectParameterList.Add(baseParameter);
        }
        public void RemoveFromGroup(StructureObject baseObject, DataBaseBaseObjectParameter parameter)
        {
            // Removes the parameter from both lists so they stay in step.
            BaseObjectParameterList.RemoveAll(x => x.Parameter.Id == parameter.Parameter.Id);
            ParameterList.RemoveAll(x => x.Id == parameter.Parameter.Id);
        }
        /// <summary>
        /// Moves parameter to new possition (if -1 moves to the top)
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="possition"></param>
        public void Move(StructureParameter parameter, int possition = -1)
        {
            var node = ParameterList.SingleOrDefault(x => x.Id == parameter.Id);
            if (node == null) return;
            if (possition < 0) return;
            this.ParameterList.Remove(node);
            if (possition > ParameterList.Count) possition = ParameterList.Count;
            this.ParameterList.Insert(possition, parameter);
        }
        /// <summary>
        /// Moves parameter to new possition (if -1 moves to the top)
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="possition"></param>
        public void Move(DataBaseBaseObjectParameter parameter, int possition = -1)
        {
            var node = BaseObjectParameterList.SingleOrDefault(x => x.Parameter.Id == parameter.Parameter.Id);
            if (node == null) return;
            if (possition < 0) return;
            this.BaseObjectParameterList.Remove(node);
            if (possition > BaseObjectParameterList.Count) possition = BaseObjectParameterList.Count;
            this.BaseObjectParameterList.Insert(possition, parameter);
        }

        public void MoveUp(DataBaseBaseObjectParameter node)
        {
            var i = BaseObjectParameterList.FindIndex(x => x.Parameter.Id == node.Parameter.Id);
            if (i < 1) return;//first item or wrong index
            var nextItem = BaseObjectParameterList[i - 1];
            var newIndex = BaseObjectParameterList.FindIndex(q => q.Parameter.Id == nextItem.Parameter.Id);

            // BaseObjectParameterList and ParameterList are reordered separately, each by its own
            // neighbour. The two lists can therefore end up in different orders.
            Move(node, newIndex);//-1 for the current node

            // If the parameter is first in ParameterList, or not in it at all, only
            // BaseObjectParameterList is changed.
            i = ParameterList.FindIndex(x => x.Id == node.Parameter.Id);
            if (i < 1) return;//first item or wrong index
            var nextItemPr = ParameterList[i - 1];
            var y = ParameterList.FindIndex(q => q.Id == nextItemPr.Id);

            Move(node.Parameter, y);//-1 for the current parameter
        }
        public void MoveDown(DataBaseBaseObjectParameter node)
        {
            var i = BaseObjectParameterList.FindIndex(x => x.Parameter.Id == node.Parameter.Id);
            if (i == BaseObjectParameterList.Count - 1) return;//it is the last item
            var nextItem = BaseObjectParameterList[i + 1];
            var newIndex = BaseObjectParameterList.FindIndex(q => q.Parameter.Id == nextItem.Parameter.Id);

            // Uses the same remove-then-insert rule as MoveUp. Inserting at the next item's old
            // index lands the node after that item.
            Move(node, newIndex);//+1 for the current node

            var iPr = ParameterList.FindIndex(x => x.Id == node.Parameter.Id);
            if (iPr == ParameterList.Count - 1) return;//it is the last item
            var nextItemPr = ParameterList[iPr + 1];
            var y = ParameterList.FindIndex(q => q.Id == nextItemPr.Id);
            Move(node.Parameter, y);//+1 for the current parameter
        }

    }
}
