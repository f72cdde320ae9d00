/*
 * Wraps measurement definitions as GUI view values that hold a committed Value, a separate
 * TempValue, statuses and property-change notifications. MvvObject keeps the shared state and
 * notification plumbing. MvvParameter binds it to a MeasurementParameter and builds its choice
 * list lazily from region-filtered values. A value node may point to a child parameter:
 * SetChildViewValue builds that chain from stored XML and SetEmptyChildViewValue builds it from
 * defaults, each recursing while the new child still has a reference. MvvMask turns raw strings
 * into DateTime or attribute pairs, and MvvObjectFactory makes a same-typed view value for a given
 * region.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using InterLayer.BaseClasses.Regions;
using InterLayer.Common;
using InterLayer.Core;
using Manager.Database.Interfaces;
using InterLayer.Measurements;
using InterLayer.Measurements.DataSets.Parameter;
using InterLayer.LanguageSupport;
using InterLayer.Common.CommonSimpleNodes;
using InterLayer.BaseClasses.Formulas;
using InterLayer.BaseClasses;
using InterLayer.Common.Statuses;
using Manager.AppUtility;
using Manager.Util;
using static Manager.Util.MStructure;
using Manager.Database.StructureDefinition.Parameters;

namespace Manager.Database.GUIDataHelper {
    /// <summary>
    /// Converts raw stored strings into the objects a view value keeps in Value.
    /// </summary>
    public static class MvvMask {
        /// <summary>
        /// Ids 1 to 3 are the date and time types and are parsed to DateTime; every other type is
        /// resolved against the view value's attributes by GetAttribute.
        /// </summary>
        public static object parseValueObject(string value, IMeasurementViewValue fvv) {
            switch (fvv.ValueType.Id) {
                case 1: //Datetime
                case 2: //Date
                case 3: //Time
                    {
                        DateTime tmpDt;
                        // Text that cannot be parsed is returned as the original string instead of
                        // failing.
                        if (MDateTime.TryParseSOLRERELDateTime(value, out tmpDt)) {
                            return tmpDt;
                        } else {
                            return value;
                        }
                    }
                default:
                    return GetAttribute(value, fvv);
            }
        }

        /// <summary>
        /// Builds a fresh KeyValueArrayMeasurementParameter and fills it from the XML element
        /// through Fill.
        /// </summary>
        public static KeyValueArrayMeasurementParameter parseKeyValueArray(XElement value, IMeasurementViewValue fvv) {
            return new KeyValueArrayMeasurementParameter().Fill(value);
        }

        /// <summary>
        /// Returns the attribute whose Name equals the raw string, so "A" with an attribute named
        /// "A" yields that existing pair. Otherwise a new pair is created.
        /// </summary>
        private static CaptionNamePair GetAttribute(string value, IMeasurementViewValue fvv) {
            // An empty attribute list skips the search and goes straight to the fallback pair.
            if (fvv.Attributes.Count > 0) {
                CaptionNamePair attrKVP = fvv.Attributes.FirstOrDefault(x => x.Name.Equals(value));
                if (attrKVP != null)
                    return attrKVP;
            }
            // The fallback caption is the stored value formatted in the current culture, while
            // Name keeps the raw string unchanged.
            return new CaptionNamePair(new StoredValue(value).ToString(CultureInfo.CurrentCulture, true), value);
        }
    }

    /// <summary>
    /// Represents a measurement view value.
    /// </summary>
    [Serializable]
    public abstract class MvvObject<TMySelf> : IReferencedParameter, IMeasurementViewValue, System.ComponentModel.INotifyPropertyChanged
        where TMySelf : MvvObject<TMySelf> {
        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        private GeneralStatusWraper status = new GeneralStatusWraper(GeneralStatus.running);
        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the same instance is
        /// assigned again. This differs from Visible and Available.
        /// </summary>
        public GeneralStatusWraper Status {
            get { return status; }
            set { status = value; OnPropertyChanged("Status"); }
        }

        /// <summary>
        /// Kept apart from status and, like it, starts as running. It changes only through
        /// TempStatus, SetTempStatus or the MvvParameter copy constructor.
        /// </summary>
        private GeneralStatusWraper tempStatus = new GeneralStatusWraper(GeneralStatus.running);

        public GeneralStatusWraper TempStatus {
            get { return tempStatus; }
            set { tempStatus = value; OnPropertyChanged("TempStatus"); }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has status.
        /// </summary>
        /// <value><c>true</c> if this instance has status; otherwise, <c>false</c>.</value>
        public abstract bool HasStatus { get; }


        /// <summary>
        /// Flag to hide Values which are not configured on database
        /// </summary>
        public abstract bool VisibleByDefintion { get; }
        public abstract bool AllowCutomValues { get; }

        /// <summary>
        /// Value and TempValue are stored separately. Constructors and child setup give both the
        /// same object, while SetTempValue changes only TempValue.
        /// </summary>
        private object value;
        public object Value {
            get { return this.value; }
            set { this.value = value; OnPropertyChanged("Value"); }
        }
        private object lastUsedValue;
        public object LastUsedValue {
            get { return this.lastUsedValue; }
            set { this.lastUsedValue = value; OnPropertyChanged("LastUsedValue"); }
        }
        private object tempValue;
        public object TempValue {
            get { return this.tempValue; }
            set { this.tempValue = value; OnPropertyChanged("TempValue"); }
        }


        public abstract GlobalParameterDataType ValueType { get; }
        /// <summary>
        /// Gets the choices.
        /// </summary>
        /// <value>The choices.</value>
        public abstract List<CaptionNamePair> Attributes { get; }
        /// <summary>
        /// Value nodes can carry a child parameter id. HasReference and the child-building methods
        /// of MvvParameter walk these nodes.
        /// </summary>
        public abstract SimpleNodes Values { get; }
        public abstract string ObjectPresenter { get; }
        public abstract int ObjectDefinitionId { get; }
        public abstract bool HasValues { get; }
        public abstract SimpleNodes DefaultValues { get; }
        public abstract string Caption { get; }
        public abstract string GetCaption(InterLayer.LanguageSupport.Language language);

        public abstract BaseObjectFormulas Formulas { get; }

        public abstract InterLayer.Common.UnitsAndPrefixes.UnitAndPrefix UnitAndPrefix { get; }

        public abstract SimpleNode GetDefaultValue();

        public abstract BaseCoreEntity GetObjectDefinition();

        /// <summary>
        /// Only derived classes set the region. MvvParameter uses it to filter both its attribute
        /// list and its default value.
        /// </summary>
        private SimpleRegion _region;
        public SimpleRegion Region {
            get { return _region; }
            protected set { _region = value; }
        }

        /// <summary>
        /// Builds a new list on each read, keeping the attributes whose Visible flag
        /// SetAttributeVisible has not cleared.
        /// </summary>
        public List<CaptionNamePair> VisibleAttributes {
            get {
                return Attributes.Where(x => x.Visible).ToList();
            }
        }
        /// <summary>
        /// True as soon as any value node has a child id whose child type is MeasurementParameter.
        /// When Values is null, this is false. It decides whether child building recurses.
        /// </summary>
        public bool HasReference {
            get {
                if (Values != null) {
                    foreach (var v in Values) {
                        if (v.DataParameterChildsId != null && v.DataParameterChildType == ParameterChildType.MeasurementParameter)
                            return true;
                    }
                }
                return false;
            }
        }

        public bool IsLoading { get; set; }
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The event is raised only when there are subscribers.
        /// </summary>
        protected void OnPropertyChanged(string propertyName) {
            if (PropertyChanged != null) {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        public string Name { get; set; }
        public string Category { get; set; }
        private bool _visible = true;
        /// <summary>
        /// Visible and Available notify only when the stored flag actually changes, so assigning
        /// the same value is silent.
        /// </summary>
        public bool Visible {
            get { return _visible; }
            set {
                if (_visible != value) {
                    _visible = value;
                    OnPropertyChanged("Visible");
                }
            }
        }
        
        private bool _available = true;
        /// <summary>
        /// Same change-only notification as Visible.
        /// </summary>
        public bool Available {
            get { return _available; }
            set {
                if (_available != value) {
                    _available = value;
                    OnPropertyChanged("Available");
                }
            }
        }

        private bool editable = true;
        /// <summary>
        /// Unlike the other flags, this one raises no PropertyChanged.
        /// </summary>
        public bool Editable {
            get { return editable; }
            set { editable = value; }
        }

        public void SetTempStatus(GeneralStatusWraper status) {
            TempStatus = status;
        }

        /// <summary>
        /// Matches the argument's string form against attribute Names. For example, temp "B" with
        /// an attribute named "B" stores that CaptionNamePair, while an unmatched object is stored
        /// as given. A null temp compares against null and is normally stored as null.
        /// </summary>
        public void SetTempValue(object temp) {
            var attr = Attributes.FirstOrDefault(x => x.Name == temp?.ToString());
            if (attr != null) TempValue = attr;
            else TempValue = temp;
        }

        public object GetTempValue() {
            return TempValue;
        }

        /// <summary>
        /// Unknown names are ignored. Because MvvParameter caches its attribute list, the flag
        /// stays on that pair for later reads.
        /// </summary>
        public void SetAttributeVisible(string itemName, bool visible) {
            var attr = Attributes.FirstOrDefault(x => x.Name.Equals(itemName));
            if (attr != null) {
                attr.Visible = visible;
            }
        }

        /// <summary>
        /// Remains Unknown until a constructor or caller assigns a category.
        /// </summary>
        private DataHelper.CategoryIndex categoryIndex = DataHelper.CategoryIndex.Unknown;
        public DataHelper.CategoryIndex CategoryIndex {
            get { return categoryIndex; }
            set { categoryIndex = value; }
        }

        /// <summary>
        /// Each view value links to at most one child and one parent, so nested parameters form a
        /// single chain.
        /// </summary>
        private TMySelf childViewVlaue;

        public TMySelf ChildViewValue {
            get { return childViewVlaue; }
            set { childViewVlaue = value; OnPropertyChanged("ChildViewValue"); }
        }
        /// <summary>
        /// SetChildViewValue sets this on the child it creates, pointing back to the creating
        /// parameter.
        /// </summary>
        private TMySelf parentViewVlaue;
        public TMySelf ParentViewValue {
            get { return parentViewVlaue; }
            set { parentViewVlaue = value; OnPropertyChanged("ParentViewValue"); }
        }


        /// <summary>
        /// Exposes the typed child as a plain object.
        /// </summary>
        public object GetChildViewValue() {
            return ChildViewValue;
        }

        /// <summary>
        /// Supplies the language for attribute captions in MvvParameter and is handed on to every
        /// child that is built.
        /// </summary>
        private ObjectFunctionViewData objFunctionViewData;

        public ObjectFunctionViewData ObjFunctionViewData {
            get { return objFunctionViewData; }
            set { objFunctionViewData = value; }
        }
    }

    public static class MvvObjectFactory {
        /// <summary>
        /// The runtime type selects the constructor, checking MvvResult first. Any other type
        /// raises NotSupportedException with the type name.
        /// </summary>
        public static IMeasurementViewValue Create(object _mvv, SimpleRegion _region) {
            IMeasurementViewValue mvv = null;
                        if (_mvv is MvvResult) {
                mvv = new MvvResult(_mvv as IMeasurementViewValue, _region, null);
            } else if (_mvv is MvvParameter) {
                mvv = new MvvParameter(_mvv as MvvParameter, _region);
            } else if (_mvv is MvvLimit) {
                mvv = new MvvLimit(_mvv as MvvLimit, _region);
            } else {
                throw new NotSupportedException($"MvvObjectFactory.Create -- type --> {_mvv.GetType()}");
            }

            return mvv;
        }
    }

    
    /// <summary>
    /// Represents a measurement view value.
    /// </summary>
    [Serializable]
    public class MvvParameter : MvvObject<MvvParameter>, IDefinitionBlock<MeasurementParameter>, IDisposable {
        /// <summary>
        /// Cache filled on the first Attributes read, using the Region and language current at that
        /// moment. Later changes do not rebuild it.
        /// </summary>
        private List<CaptionNamePair> attributes;
        /// <summary>
        /// Leaves ObjectDefinition unset. It must be assigned, as the child builders do through
        /// initializers, before any member that reads the definition is used.
        /// </summary>
        public MvvParameter(ObjectFunctionViewData ofvd, SimpleRegion region) {
            ObjFunctionViewData = ofvd;
            Region = region;
        }
        /// <summary>
        /// Copies the source's state into a view value for the given region. The child chain is
        /// copied recursively, while the parent reference is shared. TempValue is taken from the
        /// source's Value, not its TempValue. The attribute cache is not copied, so it is rebuilt
        /// for the new region.
        /// </summary>
        public MvvParameter(MvvParameter mvv, SimpleRegion region) {
            if(mvv == null) throw new ArgumentNullException();
            Region= region;
            ObjFunctionViewData = mvv.ObjFunctionViewData;
            Category = mvv.Category;
            CategoryIndex = mvv.CategoryIndex;
            Editable = mvv.Editable;
            if (mvv.ParentViewValue != null)
                ParentViewValue = mvv.ParentViewValue;

            if (mvv.ChildViewValue != null) {
                // Recursion through this constructor copies the whole child chain, each link bound
                // to the same new region.
                ChildViewValue = new MvvParameter(mvv.ChildViewValue, region);
            }

            Name = mvv.Name;
            ObjectDefinition = mvv.ObjectDefinition;
            Status = mvv.Status;
            TempStatus = mvv.TempStatus;
            TempValue = mvv.Value;
            Value = mvv.Value;
            Visible = mvv.Visible;
            Available = mvv.Available;
        }

        /// <summary>
        /// Builds on the minimal constructor, then fixes the category to Parameters and takes the
        /// name and visibility from the parameter definition.
        /// </summary>
        public MvvParameter(ObjectFunctionViewData objectFunctionViewData, MeasurementParameter par, SimpleRegion region) : this(objectFunctionViewData, region) {
            if (par == null) throw new ArgumentNullException();

            ObjectDefinition = par;
            Category = "Parameters";
            CategoryIndex = DataHelper.CategoryIndex.Parameters;
            Name = par.Caption;
            Value = TempValue;
            Visible = par.PcVisibleLocal;
        }

        /// <summary>
        /// The identifier of the parameter object in the InterLayer. Looks like P0 for parameter with id 0.
        /// </summary>
        public override string ObjectPresenter {
            get {
                return "P"+ObjectDefinition.Id;
            }
        }

        public MeasurementParameter ObjectDefinition {
            get;
            set;
        }

        public override BaseCoreEntity GetObjectDefinition() {
            return ObjectDefinition;
        }

        /// <summary>
        /// Returns null when no definition is set; HasReference treats that as having no reference.
        /// </summary>
        public override SimpleNodes Values {
            get {
                if (ObjectDefinition != null) {
                    return ObjectDefinition.Values;
                } else {
                    return null;
                }
            }
        }

        /// <summary>
        /// Disposes the child chain recursively and releases nothing else.
        /// </summary>
        public void Dispose() {
            if (ChildViewValue != null)
                ChildViewValue.Dispose();
        }

        public override bool VisibleByDefintion {
            get {
                return ObjectDefinition.PcVisibleLocal;
            }
        }

        public override bool AllowCutomValues {
            get {
                return ObjectDefinition.AllowCustomValues;
            }
        }

        /// <summary>
        /// Returns null without a definition. Otherwise it builds the cached list once, with one
        /// pair per region-filtered, non-obsolete value node.
        /// </summary>
        public override List<CaptionNamePair> Attributes {
            get {
                if (ObjectDefinition != null) {
                    if (attributes == null) {
                        attributes = new List<CaptionNamePair>();
                        foreach (SimpleNode par in ObjectDefinition.Values.GetByRegion(Region, !Constants.Nadstandard).Where(x => !x.IsObsolete)) {
                            // The caption comes from the node in the view data's language and is
                            // formatted through StoredValue. The Name is the node's KeyStringName,
                            // which later lookups match against.
                            attributes.Add(new CaptionNamePair(new StoredValue(par.GetCaption(ObjFunctionViewData?.Language,false)).ToString(CultureInfo.CurrentCulture, false), par.KeyStringName));
                        }
                    }
                    return attributes;
                } else {
                    return null;
                }
            }
        }

        public override int ObjectDefinitionId {
            get {
                return ObjectDefinition.Id;
            }
        }

        /// <summary>
        /// Counts every value node of the definition, without the region and obsolete filtering
        /// used by Attributes.
        /// </summary>
        public override bool HasValues {
            get {
                return ObjectDefinition.Values.Count > 0;
            }
        }

        public override SimpleNodes DefaultValues {
            get {
                return ObjectDefinition.DefaultValues;
            }
        }

        public override string Caption {
            get {
                return ObjectDefinition.Caption;
            }
        }
        public override string GetCaption(InterLayer.LanguageSupport.Language language) {
            return ObjectDefinition.GetCaption(language,false);
        }

        public override BaseObjectFormulas Formulas {
            get {
                return ObjectDefinition.Formulas;
            }
        }

        public override InterLayer.Common.UnitsAndPrefixes.UnitAndPrefix UnitAndPrefix {
            get {
                return ObjectDefinition.UnitAndPrefix;
            }
        }

        /// <summary>
        /// Returns the first default value valid for the region, or null when none applies.
        /// </summary>
        public override SimpleNode GetDefaultValue() {
            return ObjectDefinition.DefaultValues.GetByRegion(Region, !Constants.Nadstandard).FirstOrDefault();
        }

        public override GlobalParameterDataType ValueType {
            get {
                return ObjectDefinition.ValueDataType;
            }
        }

        /// <summary>
        /// Parameters never report a status.
        /// </summary>
        public override bool HasStatus {
            get {
                return false;
            }
        }

        /// <summary>
        /// Rebuilds the child from stored XML elements. For each value node, it looks for a stored
        /// element for the node's child id and, on a match, creates the child, parses its value and
        /// recurses. The same flat element set is passed down at every level. Exceptions are logged
        /// and swallowed, leaving ChildViewValue as it was at the point of failure.
        /// </summary>
        public void SetChildViewValue(IEnumerable<XElement> enumerable) {
            try {
                // Cleared first, so the child stays null when no value node finds a stored
                // element.
                ChildViewValue = null;
                // Finds this parameter's own element by definition id, then the Value elements of
                // its first GenericValue typed KeyValuesArray. These serve as a second place to
                // look for child values.
                IEnumerable<XElement> subparams = enumerable.FirstOrDefault(MatchesObjectDefinitionId)?.Elements(MStructure.GenericValue.StringValue).Where(gv => gv.Attribute(GenericValueType.StringValue)?.Value == "KeyValuesArray").Select(gv => gv.Elements(Manager.Util.MStructure.Value.StringValue)).FirstOrDefault();
                foreach (SimpleNode node in Values) {
                    // A top-level element whose Id equals the node's child id takes priority. For
                    // example, child id 12 matches Id="12".
                    XElement genVal = enumerable.FirstOrDefault(x => x.Attribute(Id.StringValue)?.Value.Equals(node.DataParameterChildsId.ToString()) ?? false);
                    if (genVal == null && subparams != null) {
                        // Otherwise the key/value array entries are searched by their AttributeID.
                        genVal = subparams.FirstOrDefault(subparam => subparam.Attribute(AttributeID.StringValue)?.Value.Equals(node.DataParameterChildsId.ToString()) ?? false);
                    }
                    if (genVal != null) {
                        // The fetched definition supplies the child's caption and visibility.
                        MeasurementParameter par = InterLayer.InterLayer.IntLayer.MeasurementParameters.GetById(node.DataParameterChildsId.Value);
                        // Each match replaces the previous child, so if several nodes match, the
                        // last one remains.
                        ChildViewValue = new MvvParameter(ObjFunctionViewData, Region) {
                            ObjectDefinition = InterLayer.InterLayer.IntLayer.MeasurementParameters.GetById(node.DataParameterChildsId.Value),
                            Category = "Parameters",
                            CategoryIndex = DataHelper.CategoryIndex.Parameters,
                            Name = par.Caption,
                            Visible = par.PcVisibleLocal,
                            ParentViewValue = this
                        };

                        // The stored text is parsed against the child's own value type and
                        // attributes, and TempValue starts equal to it.
                        ChildViewValue.Value = MvvMask.parseValueObject(genVal.Value, ChildViewValue);
                        ChildViewValue.TempValue = ChildViewValue.Value;
                        // Recursion stops once a child's values carry no measurement-parameter
                        // reference.
                        if (ChildViewValue.HasReference) {
                            ChildViewValue.SetChildViewValue(enumerable);
                        }
                    }
                }
            } catch (Exception ex) {
                MLogger.WriteError("Error on SetChildViewValue", ex, true);
            }
        }

        /// <summary>
        /// Builds the child from the currently selected value and defaults instead of stored data.
        /// A CaptionNamePair is resolved to its node by name, and a SimpleNode is used directly.
        /// Any other Value type, a null Value, or a node without a child leaves the existing child
        /// untouched. Errors are logged and swallowed.
        /// </summary>
        public void SetEmptyChildViewValue() {
            SimpleNode node = null;
            try {
                if (Value == null) return;
                if (Value is CaptionNamePair) {
                    CaptionNamePair pair = Value as CaptionNamePair;
                    node = Values.GetByName(pair.Name);
                } else if (Value is SimpleNode) {
                    node = Value as SimpleNode;
                }
                if (node == null) return;
                if (node != null) {
                    // The node must carry a child object; its id is then used to fetch the
                    // definition.
                    if (node.DataParameterChild == null) return;
                    MeasurementParameter par = InterLayer.InterLayer.IntLayer.MeasurementParameters.GetById(node.DataParameterChildsId.Value);
                    MvvParameter fvv = new MvvParameter(ObjFunctionViewData, Region) {
                        ObjectDefinition = InterLayer.InterLayer.IntLayer.MeasurementParameters.GetById(node.DataParameterChildsId.Value),
                        Category = "Parameters",
                        CategoryIndex = DataHelper.CategoryIndex.Parameters,
                        Name = par.Caption,
                        Visible = par.PcVisibleLocal
                    };
                    // The default is applied only when the child has defaults valid for the
                    // region. Otherwise Value and TempValue stay null.
                    if (fvv.DefaultValues != null && fvv.DefaultValues.GetByRegion(Region, !Constants.Nadstandard).Count() > 0) {
                        // Picks the attribute whose Name equals the default node's KeyStringName,
                        // or null when the default is filtered out of Attributes.
                        fvv.TempValue = fvv.Attributes.FirstOrDefault(x => x.Name.Equals(fvv.GetDefaultValue()?.KeyStringName));
                        fvv.Value = fvv.TempValue;
                    }
                    ChildViewValue = fvv;
                    // Continues down the chain so that every nested child also receives its
                    // default.
                    if (ChildViewValue.HasReference) {
                        ChildViewValue.SetEmptyChildViewValue();
                    }
                }
            } catch (Exception ex) {
                MLogger.WriteError("Error on SetEmptyChildViewValue", ex, true);
            }
        }

        /// <summary>
        /// Compares the element's Id attribute text with the definition id, so Id="5" matches id 5.
        /// An element without an Id attribute never matches.
        /// </summary>
        private bool MatchesObjectDefinitionId(XElement x) {
            return x.Attribute(Id.StringValue)?.Value.Equals(ObjectDefinitionId.ToString()) ?? false;
        }
    }
}
