/*
 * Defines a generic base entity for parameters that hold a list of value nodes (TNode), a subset
 * of those nodes as defaults, a data type, a unit, visibility and editability flags, and an
 * optional pointer to another parameter of the same kind stored only as an id. Instances are built
 * from an id and name, from an XML element or from a DataRow. Constructors parse the scalar fields
 * first. Value nodes come later: from XML through LoadNormalAttributesAndPointers, and from rows
 * through OnInitFinished when extra row groups are passed. StoreToXml writes the element names the
 * XML parser reads, and raises LastAttributeSavingId so that GetNewAttributeSavingId does not hand
 * out an id already used. The class also builds tree view nodes, checks whether it can be saved,
 * copies itself with fresh value lists, and exports or imports translations of its caption,
 * description and values.
 */
using InterLayer.BaseClasses.Interfaces;
using InterLayer.BaseClasses.Regions;
using InterLayer.Certificates;
using InterLayer.Core;
using InterLayer.DBParameters.DataSets.ProfileParameters;
using InterLayer.DBParameters.DataSets.StructureParameters;
using InterLayer.GuiRelated;
using InterLayer.LanguageSupport;
using InterLayer.Measurements.DataSets.Limits;
using InterLayer.Measurements.DataSets.Parameter;
using InterLayer.Measurements.DataSets.Result;
using InterLayer.OptionalItems.Parameters;
using InterLayer.Wizard;
using InterLayer.Wizard.WizardParameters;
using SmartHelpers;
using System;
using InterLayer.Common;
using InterLayer.Common.CommonSimpleNodes;
using InterLayer.Common.Errors;
using InterLayer.Helpers;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Xml.Linq;
using InterLayer.Common.UnitsAndPrefixes;
using InterLayer.Fuses;

namespace InterLayer.BaseClasses
{
    /// <summary>
    /// Base class for parameters Measurements, Instrument and Schedule call
    /// </summary>
    [Serializable]
    public class BaseBuildingBlock<TMySelf, TNode, TListT> : CoreEntity<TMySelf>, ILastAttributeEnumeration, ISpecialShalowCopies<TMySelf>, IValueDataType, IBaseBlockLanguageTranslatable
        where TMySelf : BaseBuildingBlock<TMySelf, TNode, TListT>
        where TNode : SimpleNode, new()
        where TListT : IArangeable<TNode>, IEnumerable<TNode>, IGetOperations<TNode>, IManipulateChilds<TNode>, IList<TNode>, new()
    {
        /// <summary>
        /// Text format of decimal values to allow
        /// </summary>
        private string _decimalValuesMask;

        #region Main Variables

        /// <summary>
        /// Only the id of the target is kept in _parameterPointer. The getter resolves the object
        /// again on every read through the global IntLayer lists, so the result follows whatever
        /// those lists currently hold.
        /// </summary>
        public TMySelf ParameterPointer
        {
            // With no stored id this returns null without a lookup. Otherwise
            // p_GetParameterPointer runs, and it throws when TMySelf is not one of the types it
            // dispatches on.
            get { return !_parameterPointer.HasValue ? null : p_GetParameterPointer(_parameterPointer.Value); }
            // A TMySelf value binds to the BaseBuildingBlock overload rather than the int? one. A
            // null value therefore clears the pointer, and a value with this object's own Id is
            // ignored.
            set { p_SetParameterPointerId(value); }
        }

        /// <summary>
        /// Written to XML only when true. In the tree view, a true value overrides any other fore
        /// color of the root node.
        /// </summary>
        public bool IsGlobal { get; set; }
        /// <summary>
        /// This flag is read from XML only inside the IsGlobal check and written only when IsGlobal
        /// is true, so it survives a save and load only for global parameters. It is not read from
        /// DataRows.
        /// </summary>
        public bool IsLockedForChange { get; set; }

        /// <summary>
        /// Text format of decimal values to allow
        /// </summary>
        public string DecimalValuesMask
        {
            get { return _decimalValuesMask; }
            set
            {
                // A null or empty text, or a mask that fails the regex check, is dropped silently
                // and the previous mask stays. Assigning an empty string therefore cannot clear a
                // mask once it is set.
                if (!string.IsNullOrEmpty(value) && SmartHelpers.RegexMatch.TextMatchesDecimalValueMask(value))
                {
                    _decimalValuesMask = value;
                }
            }
        }

        /// <summary>
        /// For what type should the value contain of what exact unites and prefixes
        /// </summary>
        public UnitAndPrefix UnitAndPrefix { get; set; }

        /// <summary>
        /// List of text values
        /// </summary>
        public TListT Values { get; set; }

        /// <summary>
        /// List of text values suggested automaticaly
        /// </summary>
        public TListT DefaultValues { get; set; }

        /// <summary>
        /// In today is irelevant, as no choice step in the wizard
        /// </summary>
        public BaseBuildingBlockSelectionMode SelectionMode { get; set; }

        /// <summary>
        /// Precisely what kind of data does this parameter contain - such as computation relevant decimal numbers, choose values texts or 
        /// free text string
        /// </summary>
        public GlobalParameterDataType ValueDataType { get; set; }

        /// <summary>
        /// Stored XML-encoded by StoreToXml and decoded by ParseBaseFromXml. From a DataRow it is
        /// taken as-is from the DataTypeFormat column.
        /// </summary>
        public string ValueDataTypeFormat { get; set; }

        /// <summary>
        /// A null value means no pointer. A non-null value is written as the
        /// DataBaseParameterPointer element and resolved lazily through ParameterPointer.
        /// </summary>
        protected int? _parameterPointer;

        #endregion

        /// <summary>
        /// Sets the pointer from an object. Null clears it, and an object with the same Id as this
        /// one leaves the previous value unchanged rather than clearing it.
        /// </summary>
        protected void p_SetParameterPointerId(BaseBuildingBlock<TMySelf, TNode, TListT> parameter)
        {
            if (parameter == null)
            {
                _parameterPointer = null;
                return;
            }
            // The self check compares Id only. Two different objects that share an Id are treated
            // as the same parameter here.
            if (parameter.Id == Id)
            {
                //Ignore self reference
                return;
            }
            _parameterPointer = parameter.Id;
        }

        /// <summary>
        /// Resolves an id by the exact runtime type TMySelf, each type against its own IntLayer
        /// list. The test uses Type equality, so a subclass of a listed type does not match and
        /// reaches the throw.
        /// </summary>
        protected TMySelf p_GetParameterPointer(int idIn)
        {
            if (typeof(TMySelf) == typeof(StructureParameter))
            {
                return IntLayer.StructureParameters.GetById(idIn) as TMySelf;
            }

            if (typeof(TMySelf) == typeof(ProfileParameter))
            {
                return IntLayer.ProfileParameters.GetById(idIn) as TMySelf;
            }

            if (typeof(TMySelf) == typeof(MeasurementParameter))
            {
                return IntLayer.MeasurementParameters.GetById(idIn) as TMySelf;
            }

            if (typeof(TMySelf) == typeof(MeasurementResult))
            {
                return IntLayer.MeasurementResults.GetById(idIn) as TMySelf;
            }

            if (typeof(TMySelf) == typeof(MeasurementResultLimit))
            {
                return IntLayer.MeasurementResultLimits.GetById(idIn) as TMySelf;
            }

            // Any other TMySelf ends here, and callers such as ParameterPointer and
            // ToTreeViewNodes then fail with this exception.
            throw new Exception("Type not supported in protected TMySelf p_GetParameterPointer(int idIn)");
        }

        /// <summary>
        /// This overload stores the id with no self-reference check. The XML loader uses it, so a
        /// file can make a parameter point to its own id.
        /// </summary>
        protected void p_SetParameterPointerId(int? parameterId)
        {
            _parameterPointer = parameterId;
        }

        #region Tansparent Module Editability

        /// <summary>
        /// The eight flags below all start false. Init sets the four Local flags to true, but only
        /// the id and name constructors call Init. Parameters built from XML or a DataRow keep any
        /// flag false unless the source sets it true.
        /// </summary>
        public bool InstrumentVisibleInSettings { get; set; }
        public bool InstrumentEditableInSettings { get; set; }
        public bool InstrumentVisibleLocal { get; set; }
        public bool InstrumentEditableLocal { get; set; }
        public bool PcVisibleInSettings { get; set; }
        public bool PcEditableInSettings { get; set; }
        public bool PcVisibleLocal { get; set; }
        public bool PcEditableLocal { get; set; }

        /// <summary>
        /// Should the content of this item be translated for other language?
        /// Used for parameters that can contain information about equipment
        /// or other unique records.
        /// </summary>
        public bool NotTranslatable { get; set; }

        /// <summary>
        /// Should the attributes of this item be translated for other language?
        /// Used for parameters that can choice from predefined textual values
        /// or other list records
        /// </summary>
        public bool AttributesNotTranslatable { get; set; }

        #endregion

        #region Constructors
        /// <summary>
        /// Builds a fresh parameter with default lists and flags, with no values loaded.
        /// </summary>
        public BaseBuildingBlock(int id, string name) : base(id, name)
        {
            Init();
        }

        /// <summary>
        /// New constructor
        /// </summary>
        /// <param name="xElement"></param>
        protected BaseBuildingBlock(XElement xElement) : base(xElement)
        {
            // This repeats part of Init without the Local visibility flags, AllowCustomValues or
            // LastAttributeSavingId. ParseBaseFromXml then overrides whatever the element
            // provides. Value nodes are not read here; LoadNormalAttributesAndPointers fills them.
            Values = new TListT();
            DefaultValues = new TListT();
            SelectionMode = BaseBuildingBlockSelectionMode.Single;
            UnitAndPrefix = null;
            // The data type with id 0 is the fallback. It remains when the XML has no
            // ParameterValueType element.
            ValueDataType = IntLayer.ParameterDataTypes.GetById(0);
            ParseBaseFromXml(xElement);
        }


        /// <summary>
        /// The row supplies scalar fields. Optional grouped rows in extraDataHolder supply formulas
        /// and value nodes, keyed by what they describe.
        /// </summary>
        protected BaseBuildingBlock(DataRow row, Dictionary<OnInitFinishedParameterEnum, IEnumerable<DataRow>> extraDataHolder = null)
            : base(row)
        {
            Values = new TListT();
            DefaultValues = new TListT();
            SelectionMode = BaseBuildingBlockSelectionMode.Single;
            UnitAndPrefix = null;
            ValueDataType = IntLayer.ParameterDataTypes.GetById(0);
            ParseBaseFromDataRow(row);
            // Without extraDataHolder the parameter has no values or formulas after construction.
            if (extraDataHolder != null)
                OnInitFinished(extraDataHolder);
        }

        /// <summary>
        /// With parrent
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="parrent"></param>
        public BaseBuildingBlock(int id, string name, TMySelf parrent) : base(id, name, parrent)
        {
            // Same defaults as the id and name constructor, with a parent passed to the base.
            Init();
        }

        /// <summary>
        /// Unified constructor for all variants
        /// </summary>
        private void Init()
        {
            // The Local visibility and editability flags default to true, while the InSettings
            // flags keep their false default.
            InstrumentEditableLocal = true;
            PcEditableLocal = true;
            InstrumentVisibleLocal = true;
            PcVisibleLocal = true;
            Values = new TListT();
            DefaultValues = new TListT();
            // AllowCustomValues is set only in this method. The XML and DataRow constructors leave
            // it at its default.
            AllowCustomValues = false;
            SelectionMode = BaseBuildingBlockSelectionMode.Single;
            UnitAndPrefix = null;
            ValueDataType = IntLayer.ParameterDataTypes.GetById(0);
            // Zero means no attribute id has been saved yet. GetNewAttributeSavingId then starts
            // from one past the largest value Id.
            LastAttributeSavingId = 0;
        }
        #endregion

        #region Initializations
        /// <summary>
        /// Applies grouped extra rows after the scalar fields of the main row are parsed. Keys
        /// other than Formulas and Values are ignored.
        /// </summary>
        private void OnInitFinished(Dictionary<OnInitFinishedParameterEnum, IEnumerable<DataRow>> extraDataHolder = null)
        {
            if (extraDataHolder == null)
                return;

            foreach (var finishedParameterEnum in extraDataHolder.Keys)
            {
                // Each row's FormulaId is resolved through IntLayer.Formulas and appended.
                // Repeated ids are not filtered.
                if (finishedParameterEnum == OnInitFinishedParameterEnum.Formulas)
                {
                    foreach (var as1 in extraDataHolder[finishedParameterEnum])
                    {
                        var id = Convert.ToInt32(as1["FormulaId"]);
                        Formulas.Add(IntLayer.Formulas.GetById(id));
                    }
                }
                // Rows flagged IsValueDefault are collected by LoadNormalAttributeFromSqLite into
                // defaults. Those same node objects go into DefaultValues, so after loading,
                // DefaultValues shares instances with Values.
                if (finishedParameterEnum == OnInitFinishedParameterEnum.Values)
                {
                    var defaults = new List<TNode>();
                    foreach (var valueListItem in LoadNormalAttributeFromSqLite(this, extraDataHolder[finishedParameterEnum], defaults))
                    {
                        // Nodes are appended in row order with no sorting, unlike the XML path,
                        // which orders by pIndex.
                        Values.Add(valueListItem);
                    }

                    foreach (var defaultValueListItem in defaults)
                    {
                        DefaultValues.Add(defaultValueListItem);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// MemberwiseClone copies every field as is, including Id, _parameterPointer and references
        /// held by the base class. Only the two value lists are replaced. A value whose child is a
        /// building block of the same generic type gets a recursively copied child. A FuseType
        /// child is shared by reference. Any other child type throws. Values without a child are
        /// shallow copied.
        /// </summary>
        public TMySelf SpecialShalowCopy()
        {
            var cloned = (TMySelf)MemberwiseClone();
            cloned.Values = new TListT();
            cloned.DefaultValues = new TListT();
            cloned.ClearTreeViewName();

            foreach (var valueListItem in Values)
            {
                if (valueListItem.DataParameterChild != null)
                {
                    // The copied node starts from DeepCopy(false), and its DataParameterChild is
                    // then replaced according to the child's type below.
                    var betterThanShalow = valueListItem.DeepCopy(false);

                    if (valueListItem.DataParameterChild is BaseBuildingBlock<TMySelf, TNode, TListT> castForSearch)
                    {
                        //value is the parameter pointing to the same like in copied situation
                        betterThanShalow.DataParameterChild = castForSearch.SpecialShalowCopy();
                    }
                    else if (valueListItem.DataParameterChild is FuseType casDddt)
                    {
                        betterThanShalow.DataParameterChild = casDddt;
                    }
                    else
                    {
                        // Reached for a child that is neither a building block of this generic
                        // type nor a FuseType.
                        throw new Exception("Implementation error in \"public MeasurementParameter ShalowCopy()\"");
                    }
                    cloned.Values.Add(betterThanShalow as TNode);
                }
                else
                {
                    cloned.Values.Add(valueListItem.ShallowCopy() as TNode);
                }
            }
            // Defaults are copied separately from Values. In the clone they are not the same
            // objects as the clone's Values entries, which differs from the sharing set up when
            // loading.
            foreach (var defaultValueListItem in DefaultValues)
            {
                cloned.DefaultValues.Add(defaultValueListItem.ShallowCopy() as TNode);
            }
            return cloned;
        }


        /// <summary>
        /// With Name "Range" and Id 12 the result is "Parameter:[Range-12]".
        /// </summary>
        public override string ToString()
        {
            return $"Parameter:[{Name}-{Id}]";
        }

        #region Language Support

        /// <summary>
        /// Declared with new, so it hides the base member only when called through this type or a
        /// derived one. When NotTranslatable is set, the untranslated CaptionBase is returned. The
        /// setter always passes through to the base.
        /// </summary>
        public new string Caption
        {
            get { return NotTranslatable ? CaptionBase : base.Caption; }
            set { base.Caption = value; }
        }

        /// <summary>
        /// When NotTranslatable is set, the language and nullableWhenMissing are ignored and
        /// CaptionBase is returned. TranslateWithAttributes therefore gets the base caption in that
        /// case instead of null.
        /// </summary>
        public new string GetCaption(Language language, bool nullableWhenMissing = false)
        {
            return NotTranslatable ? CaptionBase : base.GetCaption(language, nullableWhenMissing);
        }

        /// <summary>
        /// Same rule as Caption: NotTranslatable returns the untranslated DescriptionBase, and the
        /// setter goes straight to the base.
        /// </summary>
        public new string Description
        {
            get { return NotTranslatable ? DescriptionBase : base.Description; }
            set { base.Description = value; }
        }

        /// <summary>
        /// Same as GetCaption, with DescriptionBase used when NotTranslatable is set.
        /// </summary>
        public new string GetDescription(Language language, bool nullableWhenMissing = false)
        {
            return NotTranslatable ? DescriptionBase : base.GetDescription(language, nullableWhenMissing);
        }

        /// <summary>
        /// Looks up the stored node by Id, not by reference, and changes only its Name, Caption and
        /// Description. It returns false when no value has that Id. SingleOrDefault throws if
        /// several values share the Id.
        /// </summary>
        public bool ModifyChild(TNode node, string name, string caption, string description, object child)
        {
            var nodeToModify = Values.SingleOrDefault(x => x.Id == node.Id);
            if (nodeToModify == null)
            {
                return false;
            }

            nodeToModify.Name = name;
            nodeToModify.Caption = caption;
            nodeToModify.Description = description;

            return true;
        }

        /// <summary>
        /// An object that is not a TMySelf is never equal. Otherwise comparison is delegated to
        /// IsEqual from the base class.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is TMySelf))
            {
                return false;
            }
            return IsEqual(obj as CoreEntity<TMySelf>);
        }

        /// <summary>
        /// Builds a tree node for this parameter. A pointed-to parameter becomes a nested subtree,
        /// and each value node becomes a child, filtered or colored according to the regions in the
        /// settings.
        /// </summary>
        public override CTreeNode ToTreeViewNodes(TreeViewNodesSettings treeViewSettings, int? possitionIndex = null)
        {
            // The root text is the settings' TextPrependix plus the position-aware tree name. Name
            // and Tag let later code find this parameter from the node.
            var newBaseTreeNode = new CTreeNode(treeViewSettings.TextPrependix + ToTreeViewName(possitionIndex))
            {
                Name = this.TreeViewName,
                Tag = this,
            };
            // A NodePrependix turns the name into "prefix.TreeViewName", which keeps node names
            // unique when several trees are merged.
            if (!string.IsNullOrEmpty(treeViewSettings.NodePrependix))
            {
                newBaseTreeNode.Name = treeViewSettings.NodePrependix + "." + newBaseTreeNode.Name;
            }
            if (treeViewSettings.Coloring)
            {
                if (treeViewSettings.OverridedColor != null)
                {
                    newBaseTreeNode.ForeColor = treeViewSettings.OverridedColor.Value;
                }
            }
            // The pointer is resolved by the getter and then again by id, and its full subtree is
            // built with the same settings. A chain of pointers is therefore expanded recursively.
            if (ParameterPointer != null)
            {
                newBaseTreeNode.Text += $" [DbRef: {ParameterPointer.Id}]";
                var pointerTreeNodeProvider = p_GetParameterPointer(ParameterPointer.Id).ToTreeViewNodes(treeViewSettings);
                newBaseTreeNode.Nodes.Add(pointerTreeNodeProvider);
            }
            // This runs after the coloring override, so global parameters always show the global
            // color.
            if (IsGlobal)
            {
                newBaseTreeNode.ForeColor = TreeViewColorsDefinition.ColGlobal;
            }
            foreach (var simpleNode in Values)
            {
                // The Id is padded to three digits. Id 7 with caption "Low" gives "[007] Low". If
                // KeyStringName is "lo", the text becomes "[007] Low <<K.Str: lo>>".
                string textNode = "[" + simpleNode.Id.ToString("000") + "] " + simpleNode.Caption;
                if (simpleNode.Caption != simpleNode.KeyStringName)
                {
                    textNode += " <<K.Str: " + simpleNode.KeyStringName + ">>";
                }

                // Each child name is the parent's TreeViewName, the node Id and the node Name
                // joined by dots, for example "P.7.Low".
                var nextBaseTreeNode = new CTreeNode
                {
                    Text = textNode,
                    Name = string.Format("{0}.{1}.{2}", TreeViewName, simpleNode.Id, simpleNode.Name)
                };
                // Defaults are matched by Id, not by reference, so copies made by
                // SpecialShalowCopy are still marked in dark red.
                if (DefaultValues != null && DefaultValues.Any(x => x != null && x.Id == simpleNode.Id))
                {
                    nextBaseTreeNode.ForeColor = Color.DarkRed;
                }
                // When regions are given and RemoveInDevelopmentRegion is set, nodes in master
                // region -1000 are skipped before either display mode is chosen.
                if ((treeViewSettings.Regions != null) && (treeViewSettings.RemoveInDevelopmentRegion && simpleNode.InRegions.ContainsMasterRegion(-1000)))
                {
                    continue;
                }
                // Filtering mode: a node is kept only if the settings' regions contain the node's
                // regions. Kept nodes build their child subtree with the last argument set to
                // true.
                if (treeViewSettings.Regions != null && treeViewSettings.RemoveNonMatchedInRegion)
                {
                    if (!treeViewSettings.Regions.ContainsRegions(simpleNode.InRegions))
                    {
                        continue;
                    }
                    if (simpleNode.DataParameterChild != null)
                    {
                        simpleNode.ToTreeViewNode(nextBaseTreeNode, treeViewSettings.NodesToAttach, treeViewSettings.Coloring, treeViewSettings.NodePrependix, treeViewSettings.Regions, true);
                    }
                    nextBaseTreeNode.Tag = simpleNode;
                    newBaseTreeNode.Nodes.Add(nextBaseTreeNode);
                }
                else
                {
                    // Display mode keeps every node and only colors it. Here the test runs the
                    // other way: the node's regions must contain the settings' regions, or the
                    // node is grayed with NotInRegionColor.
                    if (treeViewSettings.Regions != null && !simpleNode.InRegions.ContainsRegions(treeViewSettings.Regions))
                    {
                        nextBaseTreeNode.ForeColor = ColorDefines.NotInRegionColor;
                    }
                    if (simpleNode.DataParameterChild != null)
                    {
                        if (treeViewSettings.Regions != null)
                        {
                            simpleNode.ToTreeViewNode(nextBaseTreeNode, treeViewSettings.NodesToAttach, treeViewSettings.Coloring, treeViewSettings.NodePrependix, treeViewSettings.Regions, false);
                        }
                        else
                        {
                            simpleNode.ToTreeViewNode(nextBaseTreeNode, treeViewSettings.NodesToAttach, treeViewSettings.Coloring, treeViewSettings.NodePrependix, null, false);
                        }
                    }
                    nextBaseTreeNode.Tag = simpleNode;
                    newBaseTreeNode.Nodes.Add(nextBaseTreeNode);
                }
            }
            // The root holds the optional pointer subtree first, then value nodes in Values order.
            return newBaseTreeNode;
        }
        #endregion

        #region Xml file-based acces methods

        /// <summary>
        /// Every element is optional. A missing element leaves the default set by the constructor.
        /// ValueDataType must be parsed here before LoadNormalnAttributeFromXml runs, because that
        /// method reads it to decide whether key strings are kept.
        /// </summary>
        private void ParseBaseFromXml(XElement xElement)
        {
            // Either element triggers UnitAndPrefix.Create. Otherwise a placeholder unit "N/A" is
            // set, so XML-loaded parameters never keep the null unit that the other constructors
            // leave.
            if (!xElement.Element("UnitAndPrefixes").IsObjNullOrEmpty() || !xElement.Element("Unit").IsObjNullOrEmpty())
            {
                UnitAndPrefix = UnitAndPrefix.Create(xElement);
            }
            else
            {
                UnitAndPrefix = new UnitAndPrefix("N/A", "", false);
            }

            if (!xElement.Element("IsGlobal").IsObjNullOrEmpty())
            {
                // Convert.ToBoolean accepts "true" and "false" in any case, which matches the text
                // XElement writes for bool values in StoreToXml. Other text throws.
                IsGlobal = Convert.ToBoolean(xElement.Element("IsGlobal").Value);
                if (!xElement.Element("IsLockedForChange").IsObjNullOrEmpty())
                {
                    IsLockedForChange = Convert.ToBoolean(xElement.Element("IsLockedForChange").Value);
                }
            }
            if (!xElement.Element("InstrumentEditableLocal").IsObjNullOrEmpty())
            {
                InstrumentEditableLocal = Convert.ToBoolean(xElement.Element("InstrumentEditableLocal").Value);
            }
            if (!xElement.Element("InstrumentEditableInSettings").IsObjNullOrEmpty())
            {
                InstrumentEditableInSettings = Convert.ToBoolean(xElement.Element("InstrumentEditableInSettings").Value);
            }
            if (!xElement.Element("InstrumentVisibleLocal").IsObjNullOrEmpty())
            {
                InstrumentVisibleLocal = Convert.ToBoolean(xElement.Element("InstrumentVisibleLocal").Value);
            }
            if (!xElement.Element("InstrumentVisibleInSettings").IsObjNullOrEmpty())
            {
                InstrumentVisibleInSettings = Convert.ToBoolean(xElement.Element("InstrumentVisibleInSettings").Value);
            }
            // The element name differs from the property name: PcEditableInMeasurements maps to
            // PcEditableLocal, and PcVisibleInMeasurements to PcVisibleLocal. StoreToXml uses the
            // same names, so both places must change together.
            if (!xElement.Element("PcEditableInMeasurements").IsObjNullOrEmpty())
            {
                PcEditableLocal = Convert.ToBoolean(xElement.Element("PcEditableInMeasurements").Value);
            }
            if (!xElement.Element("PcEditableInSettings").IsObjNullOrEmpty())
            {
                PcEditableInSettings = Convert.ToBoolean(xElement.Element("PcEditableInSettings").Value);
            }
            if (!xElement.Element("PcVisibleInMeasurements").IsObjNullOrEmpty())
            {
                PcVisibleLocal = Convert.ToBoolean(xElement.Element("PcVisibleInMeasurements").Value);
            }
            if (!xElement.Element("PcVisibleInSettings").IsObjNullOrEmpty())
            {
                PcVisibleInSettings = Convert.ToBoolean(xElement.Element("PcVisibleInSettings").Value);
            }
            if (!xElement.Element("NotTranslatable").IsObjNullOrEmpty())
            {
                NotTranslatable = Convert.ToBoolean(xElement.Element("NotTranslatable").Value);
            }
            if (!xElement.Element("AttributesNotTranslatable").IsObjNullOrEmpty())
            {
                AttributesNotTranslatable = Convert.ToBoolean(xElement.Element("AttributesNotTranslatable").Value);
            }
            if (!xElement.Element("SelectionMode").IsObjNullOrEmpty())
            {
                // Enum.Parse needs the exact member name or number and throws otherwise.
                SelectionMode = (BaseBuildingBlockSelectionMode)(Enum.Parse(typeof(BaseBuildingBlockSelectionMode), xElement.Element("SelectionMode").Value));
            }
            if (!xElement.Element("ParameterValueType").IsObjNullOrEmpty())
            {
                // The data type is looked up by its stored id. A type without key-string support
                // clears this parameter's own KeyString.
                ValueDataType = IntLayer.ParameterDataTypes.GetById(Convert.ToInt32(xElement.Element("ParameterValueType").Value));
                if (!ValueDataType.BoolProperties.HasKeyString)
                {
                    KeyString = null;
                }
            }
            if (!xElement.Element("ValueDataTypeFormat").IsObjNullOrEmpty())
            {
                ValueDataTypeFormat = XmlTextEncoder.XmlDecode(xElement.Element("ValueDataTypeFormat").Value);
            }
            if (!xElement.Element("DecimalValuesMask").IsObjNullOrEmpty())
            {
                // Assigned through the property setter, so a mask that fails the regex check is
                // dropped and the field stays null.
                DecimalValuesMask = xElement.Element("DecimalValuesMask").Value;
            }
            if (!xElement.Element("lastAttributeSavingId").IsObjNullOrEmpty())
            {
                // Restores the highest attribute id ever saved, so ids of deleted values are not
                // handed out again by GetNewAttributeSavingId.
                LastAttributeSavingId = Convert.ToInt32(xElement.Element("lastAttributeSavingId").Value);
            }
            Loading(true);
        }

        /// <summary>
        /// Appends pointer and value data from the element to the current lists without clearing
        /// them. Calling it twice duplicates the values.
        /// </summary>
        protected void LoadNormalAttributesAndPointers(XElement xElement)
        {
            //Load Parameter Pointer
            var values = new List<Tuple<int, TNode>>();
            if (xElement.Element("DataBaseParameterPointer") != null)
            {
                // Uses the int? overload, so no self-reference check is applied. Non-numeric text
                // makes Convert.ToInt32 throw.
                p_SetParameterPointerId(Convert.ToInt32(xElement.Element("DataBaseParameterPointer").Value));
            }

            //Load Normal attributes
            if (xElement.Element("Attributes") != null)
            {
                values.AddRange(LoadNormalnAttributeFromXml(this, xElement.Element("Attributes"), "Attribute"));
            }
            // Nodes with a pIndex come first, in pIndex order. Nodes without one follow, in Id
            // order. Example: A(pIndex 1, Id 5), B(pIndex 0, Id 9), C(no pIndex, Id 3) and D(no
            // pIndex, Id 2) load as B, A, D, C.
            foreach (var valueListItem in values.Where(x => x.Item1 > -1).OrderBy(x => x.Item1))
            {
                Values.Add(valueListItem.Item2);
            }
            // Nodes without a pIndex carry -1 from LoadNormalnAttributeFromXml and are ordered by
            // Id.
            foreach (var valueListItem in values.Where(x => x.Item1 <= -1).OrderBy(x => x.Item2.Id))
            {
                Values.Add(valueListItem.Item2);
            }

            // This must run after Values is filled. Each defaultValue id is matched to an already
            // loaded node, so DefaultValues holds the same instances. Ids with no matching node
            // are dropped, and SingleOrDefault throws if two values share an id.
            foreach (var defValEl in xElement.Elements("defaultValue"))
            {
                var defVal = Values.SingleOrDefault(x => x.Id == Convert.ToInt32(defValEl.Value));
                if (defVal != null)
                {
                    DefaultValues.Add(defVal);
                }
            }

            // After loading, the parameter has no parent, whatever parameterParrent the element
            // contains; this method does not read that element.
            Parrent = null;
        }

        /// <summary>
        /// Writes the common base element plus the fields ParseBaseFromXml reads. Flags are written
        /// only when true, so a false flag is simply absent and loads back as false through the XML
        /// constructor.
        /// </summary>
        protected XElement StoreToXml(TMySelf bElement, string baseElementTag, int listIndex = -1, int groupIndex = -1, bool isTrEnumerated = true)
        {
            var node = ToXmlCommon(baseElementTag, listIndex, groupIndex, isTrEnumerated);

            if (UnitAndPrefix != null)
            {
                node.Add(UnitAndPrefix.ToXml());
            }
            if (IsGlobal)
            {
                node.Add(new XElement("IsGlobal", IsGlobal));
                if (IsLockedForChange)
                {
                    node.Add(new XElement("IsLockedForChange", IsLockedForChange));
                }
            }
            // Always written, so ValueDataType must be set before saving; the constructors set it
            // to the id 0 type.
            node.Add(new XElement("ParameterValueType", ValueDataType.Id));
            if (!string.IsNullOrEmpty(ValueDataTypeFormat))
            {
                node.Add(new XElement("ValueDataTypeFormat", XmlTextEncoder.XmlEncode(ValueDataTypeFormat)));
            }
            if (_parameterPointer != null)
            {
                node.Add(new XElement("DataBaseParameterPointer", _parameterPointer.Value));
            }
            if (Parrent != null)
            {
                node.Add(new XElement("parameterParrent", Parrent.Id));
            }
            if (InstrumentEditableLocal)
            {
                node.Add(new XElement("InstrumentEditableLocal", InstrumentEditableLocal));
            }
            if (InstrumentEditableInSettings)
            {
                node.Add(new XElement("InstrumentEditableInSettings", InstrumentEditableInSettings));
            }
            if (InstrumentVisibleLocal)
            {
                node.Add(new XElement("InstrumentVisibleLocal", InstrumentVisibleLocal));
            }
            if (InstrumentVisibleInSettings)
            {
                node.Add(new XElement("InstrumentVisibleInSettings", InstrumentVisibleInSettings));
            }
            if (PcEditableLocal)
            {
                node.Add(new XElement("PcEditableInMeasurements", PcEditableLocal));
            }
            if (PcEditableInSettings)
            {
                node.Add(new XElement("PcEditableInSettings", PcEditableInSettings));
            }
            if (PcVisibleLocal)
            {
                node.Add(new XElement("PcVisibleInMeasurements", PcVisibleLocal));
            }
            if (PcVisibleInSettings)
            {
                node.Add(new XElement("PcVisibleInSettings", PcVisibleInSettings));
            }
            if (NotTranslatable)
            {
                node.Add(new XElement("NotTranslatable", NotTranslatable));
            }
            if (AttributesNotTranslatable)
            {
                node.Add(new XElement("AttributesNotTranslatable", AttributesNotTranslatable));
            }
            if (DefaultValues != null)
            {
                foreach (var defaultValueListItem in DefaultValues.Where(x => x != null))
                {
                    node.Add(new XElement("defaultValue", defaultValueListItem.Id));
                }
            }
            if (!string.IsNullOrEmpty(DecimalValuesMask))
            {
                node.Add(new XElement("DecimalValuesMask", DecimalValuesMask));
            }

            if (Parrent != null)
            {
                node.Add(new XElement("parameterParrent", Parrent.Id));
            }

            // Saving raises LastAttributeSavingId to the largest value Id as a side effect. With
            // value ids 1, 4 and 9 and a stored value of 6, it becomes 9.
            if (Values.Any())
            {
                var maxId = Values.Max(x => x.Id);
                if (maxId > LastAttributeSavingId)
                {
                    LastAttributeSavingId = maxId;
                }
            }
            // Zero is not written, and a missing element loads as zero.
            if (LastAttributeSavingId > 0)
            {
                node.Add(new XElement("lastAttributeSavingId", LastAttributeSavingId));
            }
            // The Attributes element is always present, even when there are no values.
            var elementToSaveInto = new XElement("Attributes");
            node.Add(elementToSaveInto);
            if (Values.Any())
            {
                // Values are written in Id order, with pIndex set to the node's current position
                // in Values, so loading restores the list order. For Values [Id 5, Id 2], Id 2 is
                // written first with pIndex 1 and Id 5 with pIndex 0, and the load sorts them back
                // to [5, 2].
                foreach (var valueListItem in Values.OrderBy(x => x.Id))
                {
                    elementToSaveInto.Add(WriteNormalAttributesToXml(valueListItem, Values.IndexOf(valueListItem)));
                }
            }

            return node;
        }

        /// <summary>
        /// //wizard creates another kind of values as normal parameter (Resolution Icon, TABLES, etc.)
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected XElement WriteWizardAttributesToXml(SimpleNode value, int possIndex)
        {
            // Wizard values are written with their Name as is, with no numeric normalization, and
            // with writeTrIndex passed as false.
            var xElement = this.CreateAttributesXmlBase<SimpleNode>(value, possIndex, value.Name, value.Caption, value.InRegions, false);

            if (value.DataParameterChild != null)
            {
                xElement.Add(new XElement("parameterReferenceType", (int)value.DataParameterChildType));
                // Whenever DataParameterChild is set, DataParameterChildsId must have a value;
                // reading .Value on an empty nullable throws.
                xElement.Add(new XElement("parameterReferenceId", value.DataParameterChildsId.Value));
            }
            return xElement;
        }

        protected XElement WriteNormalAttributesToXml(SimpleNode simpleNode, int possitionId)
        {
            // A value that does not start with the exception marker is normalized with
            // ConvertDoubleAndTrim when the data type can be converted to a value with a unit. The
            // node's own Name is not changed.
            var valueToWrite = simpleNode.Name;
            if (!valueToWrite.StartsWithExceptionParameter() && ValueDataType.BoolProperties.IsConvertableToValueWithUnit)
            {
                valueToWrite = SmartWriter.ConvertDoubleAndTrim(valueToWrite);
            }
            // Caption and regions come from the node, and the possibly normalized text becomes the
            // Value element.
            var xElement = this.CreateAttributesXmlBase<SimpleNode>(simpleNode, possitionId, valueToWrite, simpleNode.Caption, simpleNode.InRegions);

            if (simpleNode.DataParameterChild != null)
            {
                xElement.Add(new XElement("parameterReferenceType", (int)simpleNode.DataParameterChildType));
                xElement.Add(new XElement("parameterReferenceId", simpleNode.DataParameterChildsId.Value));
            }
            return xElement;
        }

        /// <summary>
        /// Builds one Attribute element: an Id attribute, an optional pIndex, the Value text and
        /// optional KeyString, MultilineStringData, IsObsolete and InRegions children.
        /// </summary>
        protected XElement CreateAttributesXmlBase<T>(T simpleNode, int possitionIndex, string val, string cap, SimpleRegions inRegion, bool writeTrIndex = true)
            where T : SimpleNode
        {
            var xElement = new XElement("Attribute");

            xElement.Add(new XAttribute("Id", simpleNode.Id));
            // Callers pass -1 to leave out pIndex; the loader then orders such nodes by Id.
            if (possitionIndex > -1)
            {
                xElement.Add(new XAttribute("pIndex", possitionIndex));
            }

            // Trailing spaces, tabs and line breaks are cut before writing and before the text is
            // used as a key-string seed.
            val = val.TrimEnd(new[] { ' ', '\t', '\r', '\n' });
            var valElement = new XElement("Value", val);
            xElement.Add(valElement);

            // When the data type needs key strings and the node lacks a valid one, one is made
            // from the value text. Underscores are appended until no value has it. With "High"
            // already taken, the node gets "High_", or "High__" if that is taken too. This changes
            // the node's KeyString as a side effect of saving.
            if (ValueDataType.BoolProperties.HasKeyString && !simpleNode.IsKeyStringValid())
            {
                var keyStrng = val;
                while (Values.Any(x => String.CompareOrdinal(x.KeyString, keyStrng) == 0))
                {
                    keyStrng += "_";
                }
                simpleNode.KeyString = keyStrng;
            }
            // Only a valid key string is written, so the loader leaves KeyString unset for nodes
            // that had none.
            if (simpleNode.KeyString != null && simpleNode.IsKeyStringValid())
            {
                xElement.Add(new XElement("KeyString", simpleNode.KeyString));
            }
            if (!string.IsNullOrEmpty(simpleNode.MultilineStringData))
            {
                xElement.Add(new XElement("MultilineStringData", XmlTextEncoder.XmlEncode(simpleNode.MultilineStringData)));
            }
            // The element holds the version from which the node is obsolete, and the loader passes
            // it back to SetObsolete.
            if (simpleNode.IsObsolete)
            {
                xElement.Add(new XElement("IsObsolete", simpleNode.ObsoleteFromVersion));
            }
            //Add info about region relation validity
            if (inRegion.Count > 0)
            {
                // Regions are written only when at least one is present.
                xElement.Add(inRegion.ToRegionXml("InRegions"));
            }
            return xElement;
        }

        /// <summary>
        /// Parses Attribute elements into pairs of pIndex and node without adding them to any list.
        /// The caller decides the order. The parent's ValueDataType must already be set, because it
        /// controls whether key strings are kept.
        /// </summary>
        protected static List<Tuple<int, TNode>> LoadNormalnAttributeFromXml<Tparent>(Tparent genericParent, XElement xElement, string elementName = "Attribute")
            where Tparent : BaseBuildingBlock<TMySelf, TNode, TListT>
        {
            var toReturn = new List<Tuple<int, TNode>>();
            var possitionId = 0;
            foreach (var valueEl in xElement.Elements(elementName))
            {
                // The running counter advances for every element, even those with an Id attribute.
                // A third element without Id therefore gets Id 2, which can clash with an explicit
                // Id 2.
                var id = possitionId++;
                if (!valueEl.Attribute("Id").IsObjNullOrEmpty())
                {
                    id = Convert.ToInt32(valueEl.Attribute("Id").Value);
                }
                // Nodes without a pIndex get -1, which the caller orders by Id after the indexed
                // nodes.
                int? pindex = -1;
                if (!valueEl.Attribute("pIndex").IsObjNullOrEmpty())
                {
                    pindex = Convert.ToInt32(valueEl.Attribute("pIndex").Value);
                }

                var newDefaultValue = new TNode();

                newDefaultValue.ResetId(id);
                // Name, Caption and Description all start from the same Value text. Translated
                // captions are loaded separately through LoadTranslatedElement.
                newDefaultValue.Name = valueEl.Element("Value").Value;
                newDefaultValue.Caption = valueEl.Element("Value").Value;
                // A stored key string is dropped when the parent's data type has no key-string
                // support.
                if (
                    genericParent.ValueDataType.BoolProperties.HasKeyString &&
                        !valueEl.Element("KeyString").IsObjNullOrEmpty())
                    newDefaultValue.KeyString = valueEl.Element("KeyString").Value;
                if (!valueEl.Element("MultilineStringData").IsObjNullOrEmpty())
                {
                    newDefaultValue.MultilineStringData = XmlTextEncoder.XmlDecode(valueEl.Element("MultilineStringData").Value);
                }
                newDefaultValue.GenericParent = genericParent;
                newDefaultValue.Description = valueEl.Element("Value").Value;
                newDefaultValue.Parrent = null;
                newDefaultValue.Loading(true);

                // A parameterReferenceType element must be present whenever parameterReferenceId
                // is; the type text is parsed through EnumUtils.
                if (valueEl.Element("parameterReferenceId") != null)
                {
                    var type = EnumUtils.ParseStringInt<ParameterChildType>(valueEl.Element("parameterReferenceType").Value);
                    newDefaultValue.SetChildIdAndType(Convert.ToInt32(valueEl.Element("parameterReferenceId").Value), type);
                }
                if (!valueEl.Element("InRegions").IsObjNullOrEmpty())
                {
                    newDefaultValue.InRegions = new SimpleRegions(valueEl.Element("InRegions"));
                }
                if (!valueEl.Element("IsObsolete").IsObjNullOrEmpty())
                {
                    newDefaultValue.SetObsolete(valueEl.Element("IsObsolete").Value);
                }
                toReturn.Add(new Tuple<int, TNode>(pindex.Value, newDefaultValue));
            }
            return toReturn;
        }

        /// <summary>
        /// Builds nodes from rows. Id, Name and Caption columns are required; the other columns are
        /// read only when present and non-empty. Rows flagged IsValueDefault are also added to the
        /// caller's defaults list, as the same instances.
        /// </summary>
        protected static List<TNode> LoadNormalAttributeFromSqLite(BaseBuildingBlock<TMySelf, TNode, TListT> genericParent, IEnumerable<DataRow> rows
            , List<TNode> defaults)
        {
            var toReturn = new List<TNode>();
            foreach (var row in rows)
            {
                var newDefaultValue = new TNode()
                {
                    Name = row["Name"].ToString(),
                    Caption = row["Caption"].ToString(),
                };

                newDefaultValue.ResetId(Convert.ToInt32(row["Id"].ToString()));
                if (row.Table.Columns.Contains("KeyString") && !string.IsNullOrEmpty(row["KeyString"].ToString()))
                {
                    newDefaultValue.KeyString = row["KeyString"].ToString();
                }

                newDefaultValue.GenericParent = genericParent;
                // Rows have no description column, so the description repeats the name.
                newDefaultValue.Description = newDefaultValue.Name;
                newDefaultValue.Parrent = null;
                newDefaultValue.Loading(true);

                if (row.Table.Columns.Contains("ReferenceId") && !string.IsNullOrEmpty(row["ReferenceId"].ToString()))
                {
                    // ReferenceType is read without a column check, so it must exist whenever
                    // ReferenceId holds a value.
                    var type = (ParameterChildType)(Convert.ToInt32(row["ReferenceType"]));
                    newDefaultValue.SetChildIdAndType(Convert.ToInt32(row["ReferenceId"].ToString()), type);
                }
                if (row.Table.Columns.Contains("InRegionMask") && !string.IsNullOrEmpty(row["InRegionMask"].ToString()))
                {
                    newDefaultValue.InRegions =
                        SimpleRegions.GetRegionsFromStringLine(row["InRegionMask"].ToString());
                }
                if (row.Table.Columns.Contains("ObsoleteFromVersion") &&
                    !string.IsNullOrEmpty(row["ObsoleteFromVersion"].ToString()))
                {
                    newDefaultValue.SetObsolete(row["ObsoleteFromVersion"].ToString());
                }

                toReturn.Add(newDefaultValue);
                if (row.Table.Columns.Contains("IsValueDefault") && Convert.ToBoolean(row["IsValueDefault"].ToString()))
                {
                    defaults.Add(newDefaultValue);
                }
            }
            return toReturn;
        }

        /// <summary>
        /// Builds wizard value nodes tied to a certificate id. For DataBaseAttributes references,
        /// it links the wizard parameter, its database parameter and the referenced database
        /// attribute by id and name. That needs parameter.DataBaseParameterPointer and an attribute
        /// with that id in its Values.
        /// </summary>
        protected static List<WizardSimpleNode> LoadWizardAttributeFromSqLite(WizardParameter parameter, Certificate cert,
            object genericParent, IEnumerable<DataRow> rows, List<WizardSimpleNode> defaults)
        {
            var toReturn = new List<WizardSimpleNode>();
            foreach (var row in rows)
            {
                var newDefVal = new WizardSimpleNode(Convert.ToInt32(row["Id"].ToString()), row["Name"].ToString(),
                    cert.Id)
                {
                    Caption = row["Caption"].ToString(),
                    GenericParent = genericParent,
                    Description = row["Name"].ToString(),
                    Parrent = null
                };
                // MultiLineString is read without a column check, so the rows must include that
                // column.
                if (!string.IsNullOrEmpty(row["MultiLineString"].ToString()))
                {
                    newDefVal.MultilineStringData = row["MultiLineString"].ToString();
                }
                if (row.Table.Columns.Contains("KeyString") && !string.IsNullOrEmpty(row["KeyString"].ToString()))
                {
                    newDefVal.KeyString = row["KeyString"].ToString();
                }
                newDefVal.Loading(true);

                if (row.Table.Columns.Contains("ReferenceId") && !string.IsNullOrEmpty(row["ReferenceId"].ToString()))
                {
                    var type = (ParameterChildType)(Convert.ToInt32(row["ReferenceType"]));
                    // Only database attribute references get the extra reference object. Other
                    // reference types store just the id and type.
                    if (type == ParameterChildType.DataBaseAttributes)
                    {
                        var dbAtributeId = Convert.ToInt32(row["ReferenceId"].ToString());
                        var sirAttr = new SimpleWizardAttributeReference
                        {
                            WizParameterRef = parameter,
                            DbParameterRef = parameter.DataBaseParameterPointer,
                            AttributeReferenceDataBase =
                                new SimpleWizardAttributeReferenceIdName(dbAtributeId,
                                    parameter.DataBaseParameterPointer.Values.GetById(dbAtributeId).Name),
                            AttributeReferenceWizard =
                                new SimpleWizardAttributeReferenceIdName(parameter.Id, newDefVal.Name),
                        };
                        newDefVal.SetChildIdAndType(dbAtributeId, type, sirAttr);
                    }
                    else
                    {
                        newDefVal.SetChildIdAndType(Convert.ToInt32(row["ReferenceId"].ToString()), type);
                    }
                }
                if (row.Table.Columns.Contains("InRegionMask") && !string.IsNullOrEmpty(row["InRegionMask"].ToString()))
                {
                    newDefVal.InRegions =
                        SimpleRegions.GetRegionsFromStringLine(row["InRegionMask"].ToString());
                }
                toReturn.Add(newDefVal);
                if (row.Table.Columns.Contains("IsValueDefault") && Convert.ToBoolean(row["IsValueDefault"].ToString()))
                {
                    defaults.Add(newDefVal);
                }
            }
            return toReturn;
        }
        #endregion

        #region XmlLoading

        /// <summary>
        /// Row columns use their own names, such as InstVisibleInSettings and PcVisibleLocal, which
        /// differ from the XML element names. SelectionMode, IsLockedForChange, DecimalValuesMask
        /// and LastAttributeSavingId are not read from rows.
        /// </summary>
        private void ParseBaseFromDataRow(DataRow row)
        {
            if (row.Table.Columns.Contains("IsGlobal"))
            {
                IsGlobal = Convert.ToBoolean(row["IsGlobal"].ToString());
            }
            if (row.Table.Columns.Contains("InstVisibleInSettings"))
            {
                InstrumentVisibleInSettings = Convert.ToBoolean(row["InstVisibleInSettings"].ToString());
            }
            if (row.Table.Columns.Contains("InstEditableInSettings"))
            {
                InstrumentEditableInSettings = Convert.ToBoolean(row["InstEditableInSettings"].ToString());
            }
            if (row.Table.Columns.Contains("InstVisibleLocal"))
            {
                InstrumentVisibleLocal = Convert.ToBoolean(row["InstVisibleLocal"].ToString());
            }
            if (row.Table.Columns.Contains("InstEditableLocal"))
            {
                InstrumentEditableLocal = Convert.ToBoolean(row["InstEditableLocal"].ToString());
            }

            if (row.Table.Columns.Contains("DataTypeFormat"))
            {
                ValueDataTypeFormat = row["DataTypeFormat"].ToString();
            }
            // The parameter's own key string is set only from a non-empty cell. Unlike the XML
            // path, it is not cleared by data types without key-string support.
            if (row.Table.Columns.Contains("KeyString") && !string.IsNullOrEmpty(row["KeyString"].ToString()))
            {
                KeyString = row["KeyString"].ToString();
            }
            if (row.Table.Columns.Contains("PcVisibleInSettings"))
            {
                PcVisibleInSettings = Convert.ToBoolean(row["PcVisibleInSettings"].ToString());
            }
            if (row.Table.Columns.Contains("PcEditableInSettings"))
            {
                PcEditableInSettings = Convert.ToBoolean(row["PcEditableInSettings"].ToString());
            }
            if (row.Table.Columns.Contains("PcVisibleLocal"))
            {
                PcVisibleLocal = Convert.ToBoolean(row["PcVisibleLocal"].ToString());
            }
            if (row.Table.Columns.Contains("PcEditableLocal"))
            {
                PcEditableLocal = Convert.ToBoolean(row["PcEditableLocal"].ToString());
            }

            if (row.Table.Columns.Contains("NotTranslatable"))
            {
                NotTranslatable = Convert.ToBoolean(row["NotTranslatable"].ToString());
            }
            if (row.Table.Columns.Contains("AttributesNotTranslatable"))
            {
                AttributesNotTranslatable = Convert.ToBoolean(row["AttributesNotTranslatable"].ToString());
            }

            // Both columns must exist. Otherwise UnitAndPrefix stays null, unlike the XML path,
            // which falls back to an "N/A" unit.
            if (row.Table.Columns.Contains("DefaultUnit") && row.Table.Columns.Contains("DefaultPrefix"))
            {
                var defU = Convert.ToInt32(row["DefaultUnit"].ToString());
                var defP = Convert.ToInt32(row["DefaultPrefix"].ToString());

                UnitAndPrefix = UnitAndPrefix.CreateFromSql(defU, defP);
            }

            // Without a DataType column, the data type with id 0 set by the constructor remains.
            if (row.Table.Columns.Contains("DataType"))
            {
                var defV = Convert.ToInt32(row["DataType"].ToString());
                ValueDataType = IntLayer.ParameterDataTypes.GetById(defV);
            }
        }
        #endregion

        /// <summary>
        /// Returns one past the larger of the highest value Id and LastAttributeSavingId. Ids 1 and
        /// 4 with a stored 6 give 7. Ids 1 and 9 with a stored 6 give 10. No values and a stored 0
        /// give 1. The stored counter is not updated here, so two calls without adding a value
        /// return the same id.
        /// </summary>
        public int GetNewAttributeSavingId()
        {
            var max = 0;
            if (Values.Any())
            {
                max = Values.Max(x => x.Id) + 1;
            }
            return max <= LastAttributeSavingId ? LastAttributeSavingId + 1 : max;
        }

        /// <summary>
        /// Only this class sets it: from XML, in Init, and when StoreToXml raises it to the highest
        /// value Id.
        /// </summary>
        public int LastAttributeSavingId { get; private set; }

        #region ISavableToSQlite

        /// <summary>
        /// Gathers every problem into one SavableErrors list instead of stopping at the first.
        /// Checks cover data type flags, value formats, illegal characters in Name, duplicate keys
        /// and missing pointers.
        /// </summary>
        public override SavableErrors IsSavable()
        {
            var errors = new SavableErrors();
            // Only the exact type ExtendedParameter must use a data type marked optional. Every
            // other TMySelf must use one marked general.
            if (typeof(TMySelf) == typeof(ExtendedParameter))
            {
                if (!ValueDataType.BoolProperties.IsOptionalDataType)
                {
                    errors.Add(new ClasicSavableError(GetType().Name, "BaseBuildingBlock", Id, -1,
                        SavableErrorEnum.WrongType, "ValueDataType " + ValueDataType.Name + " not marked as Optional!"));
                }
            }
            else
            {
                if (!ValueDataType.BoolProperties.IsGeneralDataType)
                {
                    errors.Add(new ClasicSavableError(GetType().Name, "BaseBuildingBlock", Id, -1,
                        SavableErrorEnum.WrongType, "ValueDataType " + ValueDataType.Name + " not marked as General!"));
                }
            }

            // The data type is compared with == against the instances with ids 6 and 7. For id 6,
            // each value must parse as a double; for id 7, each must convert to a value with a
            // unit, or be "OFF" in any case. Values starting with the exception marker skip both
            // checks.
            if (ValueDataType == IntLayer.ParameterDataTypes.GetById(6))
            {
                foreach (var item in Values)
                {
                    if (!item.Name.Trim().StartsWithExceptionParameter() && !SmartConverter.TryParseToDouble(item.Name, out double a))
                    {
                        errors.Add(new ClasicSavableError(GetType().Name, "BaseBuildingBlock", Id, -1,
                            SavableErrorEnum.WrongType, "Argument " + item.Name + " not double!"));
                    }
                }
            }
            else if (ValueDataType == IntLayer.ParameterDataTypes.GetById(7))
            {
                foreach (var item in Values)
                {
                    if (!item.Name.Trim().StartsWithExceptionParameter() && item.Name.ToUpper() != "OFF" && !item.Name.TryConvertToDataWithUnit(out double val, out var unote))
                    {
                        errors.Add(new ClasicSavableError(GetType().Name, "BaseBuildingBlock", Id, -1,
                            SavableErrorEnum.WrongType, "Argument " + item.Name + " not value-with-unit!"));
                    }
                }
            }

            // Only the parameter Name is checked for non-ANSI characters. Value names are not
            // checked here.
            if (!RegexMatch.TextContainsOnlyAnsiCcharachters(Name))
            {
                errors.Add(new ClasicSavableError("BaseBuildingBlock", "BaseBuildingBlock", Id, -1,
                    SavableErrorEnum.WrongValue, "Text (Name) contains illegal chars!"));
            }

            // Values are grouped by KeyStringName, giving one error per duplicated key rather than
            // per occurrence. Keys a, b, a, a give a single error for a.
            var duplicates = Values.GroupBy(x => x.KeyStringName)
                .Where(group => group.Count() > 1)
                .Select(group => group.Key).ToList();

            foreach (var dup in duplicates)
            {
                errors.Add(new ClasicSavableError("BaseBuildingBlock - Values", "BaseBuildingBlock", Id, -1,
                    SavableErrorEnum.Duplicates, "Duplicate value " + dup + " in Values!"));
            }

            // Key-value array types need at least one value. Every value must have both a child id
            // and a resolved child object.
            if (ValueDataType.BoolProperties.IsKeyValuesArray)
            {
                if (!Values.Any())
                {
                    errors.Add(new ClasicSavableError("BaseBuildingBlock - Values - IsKeyValuesArray", "BaseBuildingBlock", Id, -1,
                        SavableErrorEnum.MissingOrNull, "No Values"));
                }

                foreach (var value in Values)
                {
                    if (!value.DataParameterChildsId.HasValue || value.DataParameterChild == null)
                    {
                        errors.Add(new ClasicSavableError("BaseBuildingBlock - Values - IsKeyValuesArray", "BaseBuildingBlock", Id, -1,
                            SavableErrorEnum.MissingOrNull, "Value " + value.Name + " has no pointer!"));
                    }
                }
            }

            return errors;
        }

        #endregion

        #region Language Support

        /// <summary>
        /// Returns null when neither caption, description nor any value has a translation, so
        /// callers can skip the parameter. Values are included only when the data type allows
        /// translation, and reserved words are skipped.
        /// </summary>
        internal XElement TranslateWithAttributes(Language language, string elementName)
        {
            bool attributesTr = false;

            var capTr = GetCaption(language, true);
            var descTr = GetDescription(language, true);

            var attributes = new XElement("Attributes");
            if (Values.Any() && ValueDataType.BoolProperties.IsLanguageTranslatable)
            {
                foreach (var node in Values)
                {
                    if (IsReservedWord(node.Name))
                    {
                        continue;
                    }
                    var trAttr = node.TranslateElement(language, "Attribute");
                    if (trAttr != null)
                    {
                        attributesTr = true;
                        attributes.Add(trAttr);
                    }
                }
            }

            // An attribute counts only when its node returned a non-null element, so an empty
            // Attributes element is never emitted.
            if (string.IsNullOrEmpty(capTr) && string.IsNullOrEmpty(descTr) && !attributesTr)
            {
                return null;
            }

            // The result is an element with the given name and an Id attribute, holding Caption
            // and Description when present and the translated Attributes. LoadTranslatedElement
            // reads this same shape.
            var toReturn = new XElement(elementName);
            toReturn.Add(new XAttribute("Id", Id));
            if (!string.IsNullOrEmpty(capTr))
            {
                toReturn.Add(new XElement("Caption", capTr));
            }

            if (!string.IsNullOrEmpty(descTr))
            {
                toReturn.Add(new XElement("Description", descTr));
            }

            if (attributesTr)
            {
                toReturn.Add(attributes);
            }

            return toReturn;
        }

        /// <summary>
        /// The base class loads caption and description. Each Attribute must carry an Id attribute
        /// and is matched to a value by Id; ids with no matching value are skipped through the
        /// null-conditional call.
        /// </summary>
        internal override void LoadTranslatedElement(Language language, XElement xElementIn)
        {
            base.LoadTranslatedElement(language, xElementIn);
            if (!xElementIn.Element("Attributes").IsObjNullOrEmpty())
            {
                foreach (var attribute in xElementIn.Element("Attributes").Elements("Attribute"))
                {
                    int id = Convert.ToInt32(attribute.Attribute("Id").Value);
                    Values.GetById(id)?.LoadTranslatedElement(language, attribute);
                }
            }
        }

        #endregion

    }
}
