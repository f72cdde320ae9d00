/*
 * Defines the measurement result building block and the pairing of a result with a limit and a
 * comparison string. It also holds a list of such pairings that can be filtered by region, and a
 * separate equality comparer. Results are built from a database row plus extra rows (of which only
 * the formula rows are read here), or from XML. The pairing type has two notions of equality. Its
 * operators and Equals compare the limit id and comparer string.
 * ResultLimitWithComparerEqualityComparer compares the result id and the limit id instead.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using InterLayer.BaseClasses;
using InterLayer.BaseClasses.Regions;
using InterLayer.Common;
using InterLayer.Common.CommonSimpleNodes;
using InterLayer.Common.Errors;
using InterLayer.Common.UnitsAndPrefixes;
using static InterLayer.InterLayer;
using InterLayer.Measurements.DataSets.Limits;
using SmartHelpers;
using SqlLiteIxvoTro;

namespace InterLayer.Measurements.DataSets.Result
{
    [Serializable]
    public class MeasurementResult : BaseBuildingBlock<MeasurementResult, SimpleNode, SimpleNodes>
    {
        internal const string XmlRoot = "MeasurementResults";
        internal const string baseXMLElement = "MeasurementResult";

        #region Constructors

        /// <summary>
        /// New results do not allow custom values and take the data type registered under id 0.
        /// </summary>
        public MeasurementResult(int id, string name)
            : base(id, name)
        {
            AllowCustomValues = false;
            ValueDataType = IntLayer.ParameterDataTypes.GetById(0);
        }

        public MeasurementResult(int id, string name, MeasurementResult parrent)
            : base(id, name, parrent)
        {
            AllowCustomValues = false;
            ValueDataType = IntLayer.ParameterDataTypes.GetById(0);
        }

        /// <summary>
        /// Loading(true) runs before the extra rows are applied; a null holder skips the formula
        /// step entirely.
        /// </summary>
        public MeasurementResult(DataRow row, Dictionary<OnInitFinishedParameterEnum, IEnumerable<DataRow>> extraDataHolder) : base(row, extraDataHolder)
        {
            Loading(true);
            if (extraDataHolder != null)
            {
                OnInitFinished(extraDataHolder);
            }
        }

        /// <summary>
        /// Private, so inside this class it is reached through FromXml, which fills in the unit and
        /// values afterwards.
        /// </summary>
        private MeasurementResult(XElement element) : base(element)
        {
        }

        /// <summary>
        /// Only the Formulas key is handled here; rows under other keys, such as Values, are not
        /// read by this method. Each FormulaId is looked up in IntLayer.Formulas, and the result of
        /// that lookup is added as it is.
        /// </summary>
        private void OnInitFinished(Dictionary<OnInitFinishedParameterEnum, IEnumerable<DataRow>> extraDataHolder = null)
        {
            if (extraDataHolder == null)
            {
                return;
            }

            foreach (var key in extraDataHolder.Keys)
            {
                if (key == OnInitFinishedParameterEnum.Formulas)
                {
                    foreach (DataRow row in extraDataHolder[key])
                    {
                        var formulaId = Convert.ToInt32(row["FormulaId"]);
                        this.Formulas.Add(IntLayer.Formulas.GetById(formulaId));
                    }
                }
            }
        }

        #endregion Constructors

        #region Methods

        public override CTreeNode ToTreeViewNodes(TreeViewNodesSettings treeNodeSettings,
            int? possitionIndex = null)
        {
            treeNodeSettings.OverridedColor = TreeViewColorsDefinition.ColResults;
            return base.ToTreeViewNodes(treeNodeSettings);
        }

        /// <summary>
        /// Builds the label from the optional prefix, then the name and id. For example, the prefix
        /// "A: ", Name "Voltage" and Id 5 give "A: Voltage  [Id = 5] ". The node name is
        /// TreeViewName, prefixed with leadingName and a dot when one is given. Each limit in lim
        /// becomes a child node, and a null list gives a node without children.
        /// </summary>
        public CTreeNode ToTreeViewNodes(CTreeNode parrentNode, string leadingName,
            List<CTreeNode> NodesToAttach, List<ResultLimitWithComparer> lim = null, bool coloring = false,
            string nodePrependix = null, SimpleRegions regions = null, string textPrependix = null)
        {
            StringBuilder sb = new StringBuilder();
            if (!string.IsNullOrEmpty(textPrependix))
            {
                sb.Append(textPrependix);
            }

            sb.AppendFormat("{0}  [Id = {1}] ", Name, Id);
            var treeNode = new CTreeNode(sb.ToString()) { Name = TreeViewName };
            if (!string.IsNullOrEmpty(leadingName))
            {
                treeNode.Name = leadingName + "." + treeNode.Name;
            }

            treeNode.Tag = this;
            if (coloring)
            {
                treeNode.ForeColor = ColorTranslator.FromHtml(" #08457E");
            }

            if (lim == null)
            {
                return treeNode;
            }

            foreach (var limit in lim)
            {
                treeNode.Nodes.Add(limit.ToTreeViewNodes(null, coloring));
            }

            return treeNode;
        }

        public XElement ToXml(int possitionIndex, int groupPossitionIndex)
        {
            return StoreToXml(this, baseXMLElement, possitionIndex, groupPossitionIndex);
        }

        /// <summary>
        /// The unit comes from the element and Values starts empty, both before
        /// LoadNormalAttributesAndPointers runs.
        /// </summary>
        public static MeasurementResult FromXml(XElement xElement)
        {
            var measurementResult = new MeasurementResult(xElement)
            {
                UnitAndPrefix = UnitAndPrefix.Create(xElement),
                Values = new SimpleNodes(),
            };
            measurementResult.LoadNormalAttributesAndPointers(xElement);
            return measurementResult;
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// The only check is that the name holds ANSI characters alone. A failing name gives one
        /// WrongValue error, carrying the element name, the Id and -1.
        /// </summary>
        public override SavableErrors IsSavable()
        {
            var errors = new SavableErrors();
            if (!RegexMatch.TextContainsOnlyAnsiCcharachters(Name))
            {
                errors.Add(new ClasicSavableError(baseXMLElement, baseXMLElement, Id, -1, SavableErrorEnum.WrongValue,
                    "Text (Name) contains illegal chars!"));
            }

            return errors;
        }
        #endregion Methods
    }

    /// <summary>
    /// Pairs one result with one limit and a comparison string, along with the flags Visible and
    /// Editable.
    /// </summary>
    [Serializable]
    public class ResultLimitWithComparer : ISpecialShalowCopies<ResultLimitWithComparer>
    {
        #region Constructors

        public ResultLimitWithComparer()
        {
            Visible = true;
            Editable = false;
        }

        /// <summary>
        /// Throws when either the result or the limit is null; the comparer string is not checked.
        /// </summary>
        public ResultLimitWithComparer(MeasurementResult result, MeasurementResultLimit limIn, string comparer,
            bool visible = true, bool editable = false)
        {
            if (result == null || limIn == null)
            {
                throw new Exception($"result == null || limIn == null in {nameof(ResultLimitWithComparer)}");
            }

            this.Result = result;
            this.ResultLimit = limIn;
            this.Comparer = comparer;
            this.Visible = visible;
            this.Editable = editable;
        }

        #endregion Constructors

        #region Properties

        public bool Visible { get; set; }

        public bool Editable { get; set; }

        public int ResultLimitId => ResultLimit.Id;

        /// <summary>
        /// The id of the result the limit applies to, which a result row shows as its ObjectId.
        /// </summary>
        public int Identifier => Result.Id;

        public MeasurementResultLimit ResultLimit { get; private set; }

        public MeasurementResult Result { get; private set; }

        public string Comparer { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// The node is built by the limit, then "(Comparison: X) " is appended. For example,
        /// "&gt;=" adds "(Comparison: &gt;=) ". The tag is replaced with this pairing, so a
        /// selected node gives back the pairing rather than the bare limit.
        /// </summary>
        public CTreeNode ToTreeViewNodes(List<CTreeNode> NodesToAttach, bool coloring = false,
            string nodePrependix = null)
        {
            var node = ResultLimit.ToTreeViewNodes(new TreeViewNodesSettings() { Coloring = coloring });
            node.Text += '(' + "Comparison: " + Comparer + ") ";
            node.Tag = this;
            return node;
        }

        #endregion Methods

        #region Native operators

        /// <summary>
        /// When either side is null, object equality decides: two nulls are equal, and null never
        /// equals a pairing. Otherwise only the limit id and comparer are compared, so pairings for
        /// different results with the same limit and comparer count as equal.
        /// </summary>
        public static bool operator ==(ResultLimitWithComparer resultLimitWithComparer1,
            ResultLimitWithComparer resultLimitWithComparer2)
        {
            if (((object)resultLimitWithComparer1 == null) || ((object)resultLimitWithComparer2 == null))
            {
                return Equals(resultLimitWithComparer1, resultLimitWithComparer2);
            }

            return resultLimitWithComparer1.CheckResultLimitWithComparer(resultLimitWithComparer2);
        }

        public static bool operator !=(ResultLimitWithComparer resultLimitWithComparer1,
            ResultLimitWithComparer resultLimitWithComparer2)
        {
            if ((object)resultLimitWithComparer1 == null || (object)resultLimitWithComparer2 == null)
            {
                return !Equals((object)resultLimitWithComparer1, (object)resultLimitWithComparer2);
            }

            return !resultLimitWithComparer1.CheckResultLimitWithComparer(resultLimitWithComparer2);
        }

        private bool CheckResultLimitWithComparer(ResultLimitWithComparer resultLimitWithComparer)
        {
            //If parameter is null return false.
            if (((object)resultLimitWithComparer) == null)
            {
                return false;
            }

            //Return true if the fields match:
            return (resultLimitWithComparer.ResultLimitId.Equals(this.ResultLimitId) &&
                    resultLimitWithComparer.Comparer.Equals(this.Comparer));
        }

        /// <summary>
        /// An object of any other type becomes null through the as cast and compares false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this.CheckResultLimitWithComparer(obj as ResultLimitWithComparer);
        }

        /// <summary>
        /// Combines the same two fields that Equals compares, so equal pairings hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return ResultLimitId.GetHashCode() + Comparer.GetHashCode();
        }

        #endregion Native operators

        #region ISpecialShalowCopies implementation

        /// <summary>
        /// MemberwiseClone copies the flags, the comparer and the Result reference, so the clone
        /// shares its result. The limit is then replaced with the limit's own SpecialShalowCopy.
        /// </summary>
        public ResultLimitWithComparer SpecialShalowCopy()
        {
            var clone = (ResultLimitWithComparer)MemberwiseClone();
            clone.ResultLimit = ResultLimit.SpecialShalowCopy();
            return clone;
        }

        #endregion ISpecialShalowCopies implementation
    }

    /// <summary>
    /// Each filter returns a new list holding the same pairing objects and leaves this list
    /// unchanged.
    /// </summary>
    [Serializable]
    public class ResultsLimitWithComparers : List<ResultLimitWithComparer>
    {
        /// <summary>
        /// Keeps pairings whose limit regions contain the given regions. With the flag set, it also
        /// drops those whose limit lies under master region -1000.
        /// </summary>
        public ResultsLimitWithComparers GetByRegions(SimpleRegions regions, bool eliminateItemsInDevelopmentRegion = false)
        {
            var ousideIncludedPrammsInRegions = new ResultsLimitWithComparers();
            var grabbedFromRegions =
                this.Where(x => x.ResultLimit.InRegions.ContainsRegions(regions));

            if (eliminateItemsInDevelopmentRegion)
            {
                grabbedFromRegions =
                    grabbedFromRegions.Where(x => !x.ResultLimit.InRegions.ContainsMasterRegion(-1000));

            }
            ousideIncludedPrammsInRegions.AddRange(
                grabbedFromRegions);
            return ousideIncludedPrammsInRegions;
        }

        /// <summary>
        /// Same as GetByRegions, but it matches a single region with ContainsRegion.
        /// </summary>
        public ResultsLimitWithComparers GetByRegion(SimpleRegion region, bool eliminateItemsInDevelopmentRegion = false)
        {
            var ousideIncludedPrammsInRegions = new ResultsLimitWithComparers();
            var grabbedFromRegions =
                this.Where(x => x.ResultLimit.InRegions.ContainsRegion(region));
            if (eliminateItemsInDevelopmentRegion)
            {
                grabbedFromRegions =
                    grabbedFromRegions.Where(x => !x.ResultLimit.InRegions.ContainsMasterRegion(-1000));

            }
            ousideIncludedPrammsInRegions.AddRange(
                grabbedFromRegions);
            return ousideIncludedPrammsInRegions;
        }

    }

    /// <summary>
    /// Matches pairings by result id and limit id and ignores the comparer string, the reverse of
    /// Equals, which ignores the result. For example, (result 3, limit 7, "&lt;") and (result 3,
    /// limit 7, "&gt;") are equal here but not under ==.
    /// </summary>
    internal class ResultLimitWithComparerEqualityComparer : IEqualityComparer<ResultLimitWithComparer>
    {
        public bool Equals(ResultLimitWithComparer x, ResultLimitWithComparer y)
        {
            // These null tests go through the overloaded == operator, which falls back to object
            // equality when a side is null, so they act as plain null checks.
            if (x == null && y == null)
            {
                return true;
            }
            if (x == null && y != null)
            {
                return false;
            }
            if (y == null && x != null)
            {
                return false;
            }

            if (y.Result.Id != x.Result.Id)
            {
                return false;
            }
            if (y.ResultLimitId != x.ResultLimitId)
            {
                return false;
            }
            return true;
        }

        public int GetHashCode(ResultLimitWithComparer obj)
        {
            // Sums the limit id and result id hashes, the same two fields Equals compares.
            return obj.ResultLimitId.GetHashCode() + obj.Result.Id.GetHashCode();
        }
    }
}
