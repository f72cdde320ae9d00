/*
 * Holds one measurement's editable values (parameters, results, sub-results and limits) and keeps
 * them in step with an XML element that stores the measurement. A constructor builds the value
 * collection from the measurement definition for a region, optionally filling defaults, and then
 * either builds a fresh XML element or loads values from an existing one. Each change in the
 * collection, outside of loading, runs Values_ListChanged, which recalculates item and overall
 * temporary statuses, updates global parameters, runs formulas through the interpreter and raises
 * events. UpdateValues writes the values back into the XML element, and the isLoading flag keeps
 * those write-backs and bulk loads from re-entering the change handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using InterLayer.BaseClasses.Formulas;
using InterLayer.BaseClasses.Regions;
using InterLayer.Common.CommonSimpleNodes;
using InterLayer.Common.Statuses;
using static InterLayer.InterLayer;
using InterLayer.LanguageSupport;
using InterLayer.Measurements.DataSets.Limits;
using InterLayer.Measurements.DataSets.Measurement;
using InterLayer.Measurements.DataSets.Parameter;
using InterLayer.Measurements.DataSets.Result;
using Manager.Database.StructureDefinition.Parameters;
using Manager.AppUtility;
using Manager.Database.Autotests;
using Manager.Database.DataSets;
using Manager.Database.Interfaces;
using Manager.Database.Rules;
using Manager.Database.StructureDefinition;
using Manager.Database.uBasic;
using Manager.Util;
using Manager.WindowsComponents;

namespace Manager.Database.GUIDataHelper {
    /// <summary>
    /// Predstavuje data merania
    /// </summary>
    [Serializable]
    public class ObjectFunctionViewData : INotifyPropertyChanged, IDisposable {
        /// <summary>
        /// Starts true, and the constructors shown here never set it, so an instance counts as new
        /// until IsNew is assigned.
        /// </summary>
        private bool isNew = true;
        /// <summary>
        /// Starts true; UpdateValues(ObjectFunctionViewData) only ever sets it to true, never back
        /// to false.
        /// </summary>
        private bool _modified = true;
        /// <summary>
        /// Created for the current region at construction; Values.ParseSelFromFile is the part that
        /// acts on changed items.
        /// </summary>
        SelectionFromFileAttributesObject selFromFileObj = new SelectionFromFileAttributesObject(Constants.CurrentRegion);
        /// <summary>
        /// Backing value for Status, used only while TreeVieeDataInfo is null.
        /// </summary>
        GeneralStatusWraper status = new GeneralStatusWraper(GeneralStatus.Unprocessed);
        GeneralStatusWraper tempStatus = new GeneralStatusWraper(GeneralStatus.Unprocessed);

        /// <summary>
        /// Created in the private constructor with a reference back to this object and passed to
        /// every interpreter call; its IsGlobalStatusSet flag decides whether Values_ListChanged
        /// recomputes TempStatus.
        /// </summary>
        private basic.Interface.BasicInterlayerInterface basicImplementation;
        /// <summary>
        /// While true, Values_ListChanged does nothing but raise the begin and end events, so bulk
        /// loads and changes made by the handler itself are not processed again.
        /// </summary>
        private bool isLoading;
        /// <summary>
        /// Assigned only by the constructors; the ListChanged subscription is added there and
        /// removed in Dispose.
        /// </summary>
        private MvvCollection values;
        private SimpleRegion _region;
        /// <summary>
        /// One interpreter instance is reused for every formula run on this object.
        /// </summary>
        Interpreter interpreter = new Interpreter();

        /// <summary>
        /// Raised from Values_ListChanged when the changed item has a child node of the FuseType
        /// kind.
        /// </summary>
        public event EventHandler<EventArgs<IMeasurementViewValue>> FuseTypeChanged;
        /// <summary>
        /// Raised after InterpretFormulas whenever it took the item-formula branch, or ran at least
        /// one function formula.
        /// </summary>
        public event EventHandler AfterFormulas;

        public InterLayer.Measurements.DataSets.Measurement.Measurement FunctionDefinition { get; set; }
        public string FunctionPath { get; set; }
        /// <summary>
        /// When set, Status reads from and writes to this object instead of the local field, and
        /// LoadXMLData asks it whether the instrument is virtual.
        /// </summary>
        public ITreeViewData TreeVieeDataInfo { get; set; }
        public XElement XMLElement { get; set; }
        public IATStep IStep { get; set; }
        public Language Language { get; set; }
        /// <summary>
        /// The getter and setter use the same field that the constructors and the change handler
        /// set directly.
        /// </summary>
        public bool IsLoading
        {
            get { return isLoading; }
            set { isLoading = value; }
        }
        public bool IsNew { get { return isNew; } set { isNew = value; } }
        public bool Modified { get { return _modified; } set { _modified = value; } }
        public SelectionFromFileAttributesObject SelFromFileObj { get { return selFromFileObj; } set { selFromFileObj = value; } }
        /// <summary>
        /// Status that belongs to the whole measurement; the setter spreads the value to every
        /// place that keeps it.
        /// </summary>
        public GeneralStatusWraper Status
        {
            // With a tree node attached, the local field is bypassed, so a value set before the
            // node was attached is not what this returns.
            get
            {
                if (TreeVieeDataInfo != null) {
                    return TreeVieeDataInfo.Status;
                }

                return status;

            }
            // The setter stores the value locally, copies it to the tree node, writes it as an
            // integer into the Status element of the XML, and then notifies listeners, in that
            // order.
            set
            {
                status = value;
                if (TreeVieeDataInfo != null) {
                    TreeVieeDataInfo.Status = value;
                }
                // The XML element is null during most of the constructors, so status values
                // assigned there are not written to XML at that point.
                if (XMLElement != null) {
                    XMLElement.SetElementValue(MStructure.Status.StringValue, (int)status.Value);
                }

                OnPropertyChanged("Status");
            }
        }
        /// <summary>
        /// Status worked out from the current, not yet saved, result values; UpdateValues copies it
        /// into Status when at least one result has data.
        /// </summary>
        public GeneralStatusWraper TempStatus { get { return tempStatus; } set { tempStatus = value; OnPropertyChanged("TempStatus"); } }
        public MvvCollection Values { get { return values; } }
        public SimpleRegion Region { get { return _region; } }

        /// <summary>
        /// Every public constructor chains to this one, so basicImplementation always exists before
        /// the values are built.
        /// </summary>
        private ObjectFunctionViewData(Language language = null) {

            Language = language;
            // The interpreter gets this object through basicImplementation, which lets formulas
            // read and change its values.
            basicImplementation = new BasicImplementationMvvCollection(this);
        }

        /// <summary>
        /// The chained constructor runs first and fills defaults, so the Language and IStep
        /// assignments here only reset fields after the values are already built.
        /// </summary>
        public ObjectFunctionViewData(int measurementId, SimpleRegion region) : this(IntLayer.Measurements.GetById(measurementId), true, region) {
            IStep = null;
            Language = null;

        }
        /// <summary>
        /// After the chained constructor has built a fresh XML element, LoadXMLData swaps it for
        /// the tree node's own element and loads values from it.
        /// </summary>
        public ObjectFunctionViewData(TVDMeasurement measurement, SimpleRegion region) : this(IntLayer.Measurements.GetById(measurement.ObjectID), true, region) {
            LoadXMLData(measurement);
            IStep = null;
            Language = null;
        }
        /// <summary>
        /// Language is passed to the chained constructor so captions are built in it; the
        /// assignment afterwards sets the same value again.
        /// </summary>
        public ObjectFunctionViewData(int measurementId, SimpleRegion region, Language language) : this(IntLayer.Measurements.GetById(measurementId), true, region, language) {
            Language = language;
            IStep = null;
        }
        /// <summary>
        /// Keeping IStep lets each later ItemChanged update pass the changed item to
        /// SwithAdapterHelper.ModifySwitchChannels.
        /// </summary>
        public ObjectFunctionViewData(int measurementId, SimpleRegion region, IATStep _istep) : this(IntLayer.Measurements.GetById(measurementId), true, region) {
            IStep = _istep;
            Language = null;
        }

        /// <summary>
        /// Main constructor: it builds the values from the definition, sets status to Unprocessed,
        /// then subscribes to list changes and finally creates the XML element with a new unique
        /// key.
        /// </summary>
        public ObjectFunctionViewData(InterLayer.Measurements.DataSets.Measurement.Measurement measurement, bool fillWithDefaults, SimpleRegion region, Language language = null) : this(language) {

            // A null definition is rejected before any state is set, because
            // createValuesCollection reads its parameters at once.
            if (measurement == null) {
                throw new ArgumentNullException("measurement");
            }
            _region = region;
            // The loading flag is raised while the collection is filled.
            isLoading = true;
            FunctionDefinition = measurement;
            // The collection has to exist before createValuesCollection, which adds to it through
            // the Values property.
            values = new MvvCollection(_region);
            try {
                createValuesCollection(fillWithDefaults);
                // XMLElement is still null here, so this status goes only to the local field and
                // listeners; createXMLElement writes it to XML later.
                Status = new GeneralStatusWraper(GeneralStatus.Unprocessed);
                isLoading = false;
                // Subscribing only after the collection is filled means the items added above
                // never reach Values_ListChanged.
                Values.ListChanged += Values_ListChanged;
            } catch (Exception exc) {
                // Any failure while building the values is wrapped, and the object is not created.
                throw new Exception("Can not create Function object", exc);

            }
            // Runs outside the try, so an XML build error comes out as the FormatException from
            // createXMLElement rather than the wrapped exception above.
            createXMLElement((DatabaseUtils.GetUniqueKey()));
        }

        /// <summary>
        /// Copy constructor used by DeepCopy; it takes references from the source object for the
        /// definition, the tree node and the XML element.
        /// </summary>
        public ObjectFunctionViewData(ObjectFunctionViewData o) : this() {
            TreeVieeDataInfo = o.TreeVieeDataInfo;
            FunctionDefinition = o.FunctionDefinition;
            FunctionPath = o.FunctionPath;
            // IsLoading is not reset at the end of this constructor, so the copy ignores list
            // changes until LoadXMLData or InterpretAll sets it back to false.
            IsLoading = true;
            IsNew = o.IsNew;
            // TreeVieeDataInfo is assigned first, so this write also goes to the shared tree node,
            // while XMLElement is still null and gets no write.
            Status = o.Status;
            TempStatus = o.TempStatus;
            _region = o.Region;
            // The copy gets its own MvvCollection built from the source collection, and its own
            // subscription to it.
            values = new MvvCollection(o.Values, o.Region);
            Values.ListChanged += Values_ListChanged;
            // Same element as the source; DeepCopy replaces it with a copy afterwards.
            XMLElement = o.XMLElement;
        }
        /// <summary>
        /// Builds the values without defaults and then fills them from the row's tree node, so no
        /// fresh XML element is created here.
        /// </summary>
        public ObjectFunctionViewData(MeasurementInterlayerObject mRowViewData, SimpleRegion region) : this() {
            _region = region;
            // Only this constructor sets the mRowViewData field.
            this.mRowViewData = mRowViewData;
            FunctionDefinition = mRowViewData.BaseInterlayerObjectDefinition;
            values = new MvvCollection(region);
            // Values must exist before LoadXMLData, because loading only fills the items already
            // in the collection.
            createValuesCollection(false);
            // Attaches the tree node, so Status and the virtual-instrument check use that node
            // from here on.
            LoadXMLData(mRowViewData.TreeVieeDataInfo);

            Values.ListChanged += Values_ListChanged;

        }

        /// <summary>
        /// Adds one view value per parameter, then per result, sub-result and limit, in that order,
        /// so that results are already in the collection when limits look for them. It returns the
        /// last view value assigned, or null when nothing was created; the constructors ignore the
        /// return value.
        /// </summary>
        private IMeasurementViewValue createValuesCollection(bool fillWithDefaults) {
            IMeasurementViewValue fvv = null;
            // Only parameters for the region (with the negated Nadstandard flag) are kept, and a
            // parameter is dropped when it is marked obsolete or its Id is listed in the
            // definition's ObsoleteParameters.
            IEnumerable<MeasurementParameter> parameterList_ = FunctionDefinition.Parameters.GetByRegion(_region, !Constants.Nadstandard).Where(x => !x.IsObsolete && FunctionDefinition.ObsoleteParameters.All(y => y.ItemId != x.Id));

            List<MeasurementParameter> parameterList__ = parameterList_.ToList();
            MvvParameter fusetypeParameter = null;
            // Only the first parameter whose data type has Id 47 is used as a possible parent of
            // the other parameters.
            MeasurementParameter fusetypeParameterDefinition = parameterList__.FirstOrDefault(p => p.ValueDataType == IntLayer.ParameterDataTypes.GetById(47));
            // This is a separate view value used only for lookups; the one that is added to Values
            // is created again in the loop below.
            if (fusetypeParameterDefinition != null) {
                fusetypeParameter = new MvvParameter(this, fusetypeParameterDefinition, _region);
            }
            // The ToList above keeps this loop from running the region filter a second time.
            foreach (MeasurementParameter par in parameterList__) {
                fvv = new MvvParameter(this, par, _region);
                if (fusetypeParameter != null) {
                    // A parameter becomes a child when one of the parent's value nodes names its
                    // definition Id; the parent parameter itself is also checked against its own
                    // nodes.
                    if (fusetypeParameter.Values.Any(c => c.DataParameterChildsId == fvv.ObjectDefinitionId)) {
                        ((MvvParameter)fvv).ParentViewValue = fusetypeParameter;
                    }
                }

                // With defaults on, a global parameter value is applied first and the definition
                // default only when Value is still null, so the global value wins.
                if (fillWithDefaults) {
                    // The global entry must have the MeasurementParameter type and the same Id as
                    // this parameter.
                    if (par.IsGlobal) {
                        GlobalParameter globalParameter = ApplicationSettings.ApplicationSettingsPOCO.GlobalParameterColl.
                            FirstOrDefault(x => x.Type == GlobalParameterType.MeasurementParameter && x.Id == par.Id);
                        if (globalParameter != null) {
                            // When the stored global value matches the name of one of the entry's
                            // values, a caption and name pair is used; otherwise the raw stored
                            // value is taken.
                            var value = globalParameter.Values.GetByName(globalParameter.Value?.ToString());
                            if (value != null) {
                                fvv.TempValue = new CaptionNamePair((value.Caption), value.Name);
                            } else {
                                fvv.TempValue = globalParameter.Value;
                            }
                            // Value and TempValue are set to the same thing, so a default counts
                            // as already saved and not as a pending edit.
                            fvv.Value = fvv.TempValue;
                        }
                    }
                    // The default is picked from the item's Attributes by the name of
                    // GetDefaultValue's key; when no name matches, FirstOrDefault gives null and
                    // Value stays null.
                    if (fvv.Value == null && par.DefaultValues != null && par.DefaultValues.GetByRegion(_region, !Constants.Nadstandard).Count() != 0) {
                        fvv.TempValue = fvv.Attributes.FirstOrDefault(x => x.Name.Equals(fvv.GetDefaultValue()?.KeyStringName));
                        fvv.Value = fvv.TempValue;
                    }
                }
                // Items that can have a child get an empty child view value before they are added,
                // so later loading can fill the chain.
                if (fvv.HasReference) {  //obsahuje hodnoty ktore je mozne vybrat - parent value
                    ((MvvParameter)fvv).SetEmptyChildViewValue();
                }
                // Values.ListChanged is not subscribed yet, so these additions run no status or
                // formula logic.
                Values.Add(fvv);
            }
            // Results use the same region and obsolete filter as parameters, with obsolete Ids
            // read from ObsoleteResults.
            foreach (MeasurementResult res in FunctionDefinition.Results.GetByRegion(_region, !Constants.Nadstandard).Where(x => !x.IsObsolete && FunctionDefinition.ObsoleteResults.All(y => y.ItemId != x.Id))) {
                // Available follows PcVisibleLocal here, and createXMLElement, UpdateValues and
                // the TempStatus total all skip items that are not available.
                fvv = new MvvResult(this, _region) { ObjectDefinition = res, Category = "Results", CategoryIndex = DataHelper.CategoryIndex.Results, Name = res.GetCaption(Language, false), Visible = res.PcVisibleLocal, Available = res.PcVisibleLocal };
                fvv.TempValue = null;

                Values.Add(fvv);

            }
            // Sub-results are filtered against the same ObsoleteResults list as results.
            foreach (MeasurementResult res in FunctionDefinition.SubResults.GetByRegion(_region, !Constants.Nadstandard).Where(x => !x.IsObsolete && FunctionDefinition.ObsoleteResults.All(y => y.ItemId != x.Id))) {
                // Unlike results, sub-results are not given an Available value here.
                fvv = new MvvResult(this, _region) { ObjectDefinition = res, Category = "SubResults", CategoryIndex = DataHelper.CategoryIndex.SubResults, Name = res.GetCaption(Language, false), Visible = res.PcVisibleLocal };
                fvv.TempValue = null;

                Values.Add(fvv);

            }
            // Holds a limit that is already in the collection, so one limit shared by several
            // results is added only once.
            MvvLimit lv;
            foreach (ResultLimitWithComparer lim in FunctionDefinition.ResultLimits.GetByRegion(_region, !Constants.Nadstandard)) {
                // A match on ResultLimitId means the limit already exists, and it is only linked
                // to one more result.
                lv = Values.OfType<MvvLimit>().FirstOrDefault(l => l.ObjectDefinitionId == lim.ResultLimitId);
                if (lv == null) {
                    // A new limit takes its caption, visibility and editability from the shared
                    // ResultLimit definition.
                    fvv = new MvvLimit(this, _region) { ObjectDefinition = lim, Category = "Limits", CategoryIndex = DataHelper.CategoryIndex.Limits, Name = lim.ResultLimit.GetCaption(Language, false), Visible = lim.ResultLimit.PcVisibleLocal, Editable = lim.ResultLimit.PcEditableLocal };
                    if (fillWithDefaults) {
                        if (lim.ResultLimit.DefaultValues != null && lim.ResultLimit.DefaultValues.GetByRegion(_region, !Constants.Nadstandard).Count() != 0) {
                            fvv.TempValue = fvv.Attributes.FirstOrDefault(x => x.Name.Equals(fvv.GetDefaultValue()?.KeyStringName));
                        }
                        // With defaults on, Value is set even when no default was found, so it
                        // then holds whatever TempValue already was.
                        fvv.Value = fvv.TempValue;
                    }
                    Values.Add(fvv);

                    // Linking needs the result to be in Values already, which holds because
                    // results were added above.
                    AddLimitToFunctionViewValueResult(fvv, lim.Result);
                } else {
                    // The existing limit object is linked, so editing it affects every result that
                    // uses it.
                    AddLimitToFunctionViewValueResult(lv, lim.Result);
                }
            }
            // Sub-result limits follow the same add-once-and-link rules as result limits and share
            // the same lookup over all limits.
            foreach (ResultLimitWithComparer lim in FunctionDefinition.SubResultLimits.GetByRegion(_region, !Constants.Nadstandard)) {
                lv = Values.OfType<MvvLimit>().FirstOrDefault(l => l.ObjectDefinitionId == lim.ResultLimitId);
                if (lv == null) {
                    fvv = new MvvLimit(this, _region) { ObjectDefinition = lim, Category = "Limits", CategoryIndex = DataHelper.CategoryIndex.Limits, Name = lim.ResultLimit.GetCaption(Language, false), Visible = lim.ResultLimit.PcVisibleLocal, Editable = lim.ResultLimit.PcEditableLocal };
                    if (fillWithDefaults) {
                        if (lim.ResultLimit.DefaultValues != null && lim.ResultLimit.DefaultValues.GetByRegion(_region, !Constants.Nadstandard).Count() != 0) {
                            fvv.TempValue = fvv.Attributes.FirstOrDefault(x => x.Name.Equals(fvv.GetDefaultValue()?.KeyStringName));
                        }
                        fvv.Value = fvv.TempValue;
                    }
                    Values.Add(fvv);

                    AddLimitToFunctionViewValueResult(fvv, lim.Result);
                } else {
                    AddLimitToFunctionViewValueResult(lv, lim.Result);
                }
            }
            // The value returned is the last view value created, which is never an existing shared
            // limit.
            return fvv;
        }


        /// <summary>
        /// Adds the limit to the Limits of the result view value whose definition Id matches; when
        /// no result matches, nothing happens.
        /// </summary>
        private void AddLimitToFunctionViewValueResult(IMeasurementViewValue fvv, MeasurementResult measurementResult) {
            try {
                (Values.FirstOrDefault(x => x.ObjectDefinitionId == measurementResult.Id && x is MvvResult) as MvvResult)?.Limits.Add(fvv);
            } catch (Exception exc) {
                // Failures, for example a null result definition, are logged and not thrown, so
                // building the collection continues.
                MLogger.WriteError("add limit to function errror", exc);
            }
        }

        #region Events
        /// <summary>
        /// Raised at the start and end of every Values_ListChanged call, even when loading makes
        /// the handler skip its work.
        /// </summary>
        public event EventHandler BeginDataChanging;
        public event EventHandler EndDataChanging;
        /// <summary>
        /// Only this class can raise these events, each time with EventArgs.Empty.
        /// </summary>
        private void OnBeginDataChanging() {

            if (BeginDataChanging != null) {
                BeginDataChanging(this, EventArgs.Empty);
            }
        }
        private void OnEndDataChanging() {
            if (EndDataChanging != null) {
                EndDataChanging(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Property Changed Event
        /// <summary>
        /// Property changed event
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called by the Status and TempStatus setters with the property name.
        /// </summary>
        private void OnPropertyChanged(string propertyName) {
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
        /// <summary>
        /// Reacts to a change of one item at e.NewIndex: it parses file selection, works out that
        /// item's temporary status, updates global parameters, raises FuseTypeChanged, runs
        /// formulas for item changes, recomputes TempStatus and updates switch channels. The
        /// loading flag is set around the steps that change items, so their own change notices are
        /// skipped.
        /// </summary>
        private void Values_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e) {
            OnBeginDataChanging();
            // The item is read from the sender, so RefreshAllValues can call this directly with
            // Values as sender.
            MvvCollection collection = sender as MvvCollection;
            // During loading only the begin and end events are raised.
            if (!isLoading) {
                // The changed item is kept now, before formulas run, and the later steps get this
                // object.
                IMeasurementViewValue modifiedViewItem = collection[e.NewIndex];
                Values.ParseSelFromFile(Values[e.NewIndex]);
                // Status and global-parameter steps can change items, and this flag stops those
                // changes from calling the handler again.
                isLoading = true;
                CalculateStatusOfItem(collection, e.NewIndex);
                // Only items whose presenter starts with P and that match a global parameter Id
                // change the stored settings.
                modifyGlobalParameters(modifiedViewItem);
                isLoading = false;
                IMeasurementViewValue mvv = Values[e.NewIndex];
                // A fuse type change is reported only when the item has value nodes and at least
                // one is of the FuseType child kind.
                if (mvv.Values.Count > 0) {
                    if (mvv.Values.Any(x => x.DataParameterChildType == ParameterChildType.FuseType)) {
                        OnFuseTypeChanged(new EventArgs<IMeasurementViewValue>(mvv));
                    }
                }

                // The flag was cleared just above, so this reduces to the ItemChanged check;
                // additions and deletions do not run formulas.
                if (e.ListChangedType == System.ComponentModel.ListChangedType.ItemChanged && !isLoading) {
                    isLoading = true;
                    try {

                        InterpretFormulas(collection, modifiedViewItem);
                    } catch (Exception exc) {
                        MLogger.WriteError("Interpreter error", exc);
                    }
                }
                // InterpretFormulas clears IsGlobalStatusSet before running formulas, so
                // TempStatus is recalculated here unless a formula set it again.
                if (!basicImplementation.IsGlobalStatusSet) {
                    GeneralStatusWraper tempStatus = new GeneralStatusWraper(GeneralStatus.Unprocessed);
                    // Only available results count; starting from Unprocessed, each result whose
                    // temporary status is not Unprocessed is merged with MStatus.CalculateStatus.
                    var restults = (sender as MvvCollection).OfType<MvvResult>().Where(x => x.Available);
                    foreach (MvvResult res in restults) {
                        // Unprocessed results are skipped, so when no result has a status the
                        // total stays Unprocessed.
                        if (res.TempStatus.Value != GeneralStatus.Unprocessed) {
                            tempStatus = MStatus.CalculateStatus(res.TempStatus, tempStatus);
                        }
                    }
                    TempStatus = tempStatus;
                }
                // Switch channels are updated only when a test step is attached and only for item
                // changes.
                if (IStep != null) {

                    // For other change kinds the method returns here, which skips clearing the
                    // loading flag and raising EndDataChanging.
                    if (e.ListChangedType != ListChangedType.ItemChanged) {
                        return;
                    }
                    SwithAdapterHelper.ModifySwitchChannels(IStep, modifiedViewItem);
                }
                // Clears the flag set before the formula run, so the next edit is processed.
                isLoading = false;
            }


            // Also raised when the handler skipped its work because of loading.
            OnEndDataChanging();


        }
        /// <summary>
        /// Runs every item's own formulas, then the definition formulas once with a null item, all
        /// with loading set so the changes made by formulas are not processed again.
        /// </summary>
        public void InterpretAll() {
            IsLoading = true;

            foreach (IMeasurementViewValue item in Values) {
                // Passing false sends every item through the item-formula branch, even when the
                // measurement has its own formulas.
                InterpretFormulas(Values, item, false);
            }
            // With a null item and definition formulas present, only those formulas run; with
            // none, the item branch gets null and does nothing, but AfterFormulas is still raised.
            InterpretFormulas(Values, null);
            IsLoading = false;
        }
        /// <summary>
        /// Runs either the measurement's formulas or the item's formulas, never both in one call:
        /// definition formulas win when there are some and interpretFunctionFormula is true.
        /// </summary>
        private void InterpretFormulas(MvvCollection mvvCollection, IMeasurementViewValue item, bool interpretFunctionFormula = true) {
            bool globalFormulaForMeasurementRule = false;
            // Cleared before any formula runs, so Values_ListChanged can tell whether a formula
            // set the overall status itself.
            basicImplementation.IsGlobalStatusSet = false;
            BaseObjectFormulas objectFormulas = item != null ? item.Formulas : null; // formuly prvku
            BaseObjectFormulas functionFormulas = FunctionDefinition.Formulas; // formuly merania
            // The wait cursor is shown for the whole formula run and removed when the using block
            // ends, also on exceptions.
            using (new WaitCursor()) {

                // For example, with two definition formulas and the default true flag, a change to
                // any item runs those two formulas and none of the item's own.
                if (functionFormulas.Count != 0 && interpretFunctionFormula) {
                    // Nadstandard picks formulas marked RunInDevelopment; otherwise only those
                    // marked RunInProduction run.
                    if (Constants.Nadstandard) {
                        foreach (DataDisplayFormula f in functionFormulas.Where(f => f.RunInDevelopment)) {
                            interpreter.Interpret(f.GetFormulaFileContent(), false, basicImplementation);
                            globalFormulaForMeasurementRule = true;
                        }
                    } else {
                        foreach (DataDisplayFormula f in functionFormulas.Where(f => f.RunInProduction)) {
                            interpreter.Interpret(f.GetFormulaFileContent(), false, basicImplementation);
                            globalFormulaForMeasurementRule = true;
                        }
                    }
                } else {
                    // The flag filter is applied again inside InterpretItemFormulas, which does
                    // not change the result.
                    if (Constants.Nadstandard) {
                        InterpretItemFormulas(mvvCollection, objectFormulas?.Where(f => f.RunInDevelopment));
                    } else {
                        InterpretItemFormulas(mvvCollection, objectFormulas?.Where(f => f.RunInProduction));
                    }
                    // Set whether or not any item formula existed, so AfterFormulas fires every
                    // time this branch is taken.
                    globalFormulaForMeasurementRule = true;
                }

            }
            // Listeners are called after the wait cursor is removed.
            if (globalFormulaForMeasurementRule) {
                AfterFormulas?.Invoke(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Index overload used by the change handler; the item is read from the given collection.
        /// </summary>
        private void CalculateStatusOfItem(MvvCollection mvvCollection, int index) {
            IMeasurementViewValue item = mvvCollection[index];
            CalculateStatusOfItem(item);
        }
        /// <summary>
        /// Sets the temporary status of a result from its limits; a limit change instead recomputes
        /// every result that uses that limit; any other item is set to Unprocessed.
        /// </summary>
        public void CalculateStatusOfItem(IMeasurementViewValue item) {
            GeneralStatusWraper tempStatus = new GeneralStatusWraper(GeneralStatus.Unprocessed);
            GeneralStatusWraper temp = new GeneralStatusWraper(GeneralStatus.Unprocessed);
            // A limit keeps no status of its own; each result that has an available limit with
            // this definition Id recomputes through SetTempStatus.
            if (item is MvvLimit) {
                // Results are found by the limit's definition Id, which matches the shared limit
                // linked by AddLimitToFunctionViewValueResult.
                foreach (var obj in Values.Where(x => x is MvvResult && ((MvvResult)x).Limits.Where(l => l.Available).Any(l => l.ObjectDefinitionId == item.ObjectDefinitionId))) {
                    ((obj as MvvResult)).SetTempStatus();
                }
                // Returns early so that the limit itself is not given the Unprocessed status set
                // at the end for non-result items.
                return;
            }
            // A result starts from Unprocessed; when its value is empty or blank it stays
            // Unprocessed.
            if (item is MvvResult) {
                MvvLimitCollection limits = ((MvvResult)item).Limits;
                // The value must be non-null and give a non-empty string before any limit is
                // checked.
                if (item.TempValue != null && !String.IsNullOrEmpty(item.TempValue.ToString())) {
                    // When no limit is visible, the branch below marks the result Passed; a result
                    // that has a value but no visible limits therefore passes.
                    if (limits.Any(x => x.Visible)) {
                        // Limits that are not available are left out of the total.
                        foreach (MvvLimit lim in limits.Where(l => l.Available)) {

                            // Limits without a value add nothing, so with no limit values the
                            // result stays Unprocessed.
                            if (lim.TempValue != null) {
                                // The general rule from ParseComparer is used for comparers other
                                // than ">" and "<"; for those two the switch below replaces it.
                                temp = StatusRules.ParseComparer(lim.ObjectDefinition.Comparer).GetStatus(new StoredValue(lim.TempValue.ToString()), item.TempValue);
                                // For example, with a comparer of ">" the status comes from
                                // AboveLimitStatusRule given the limit value and then the result
                                // value.
                                switch (lim.ObjectDefinition.Comparer) {
                                case ">": {
                                    temp = new AboveLimitStatusRule().GetStatus(lim.TempValue, item.TempValue);
                                    break;
                                }
                                case "<": {
                                    temp = new BelowLimitStatusRule().GetStatus(lim.TempValue, item.TempValue);
                                    break;
                                }
                                case "none": { // ne implementovane
                                    MLogger.WriteError("Not implemented \\none\\ comparer");
                                    break;
                                }
                                }
                                // Each limit's status is merged into the running total, starting
                                // from Unprocessed, so the merge rules in MStatus decide the final
                                // result.
                                tempStatus = MStatus.CalculateStatus(temp, tempStatus);
                            }
                        }
                    } else if (!String.IsNullOrEmpty(item.TempValue.ToString())) {
                        // A result without visible limits passes as soon as it has a non-empty
                        // value.
                        item.SetTempStatus(new GeneralStatusWraper(GeneralStatus.Passed));
                        tempStatus = MStatus.CalculateStatus(item.TempStatus, tempStatus);
                    } else {
                        item.SetTempStatus(new GeneralStatusWraper(GeneralStatus.Unprocessed));
                        tempStatus = MStatus.CalculateStatus(item.TempStatus, tempStatus);
                    }
                }
                // The total is stored even when it is still the starting Unprocessed.
                item.SetTempStatus(tempStatus);
            } else {
                // Parameters and any other item types always get Unprocessed.
                item.SetTempStatus(new GeneralStatusWraper(GeneralStatus.Unprocessed));
            }

        }

        /// <summary>
        /// Runs the given formulas in order; content that starts with RUN; instead runs the
        /// formulas of the item named after the semicolon.
        /// </summary>
        private void InterpretItemFormulas(MvvCollection list, IEnumerable<DataDisplayFormula> formuls) {
            if (formuls == null) {
                return;
            }
            IEnumerable<DataDisplayFormula> interpretFormulas;
            // The same flag filter is applied here because the recursive call below passes another
            // item's formulas without a filter.
            if (Constants.Nadstandard) {
                interpretFormulas = formuls.Where(f => f.RunInDevelopment);
            } else {
                interpretFormulas = formuls.Where(f => f.RunInProduction);
            }

            // The content is read again at the interpreter call, so GetFormulaFileContent runs
            // twice for ordinary formulas.
            foreach (DataDisplayFormula f in interpretFormulas) {
                string content = f.GetFormulaFileContent();
                // Reference formulas are not run through the interpreter; they only select the
                // item whose formulas are run next.
                if (content.StartsWith("RUN;")) {
                    // The target is the first item whose ObjectPresenter equals the name after the
                    // semicolon; when none matches, the reference is skipped.
                    IMeasurementViewValue tempViewValue = list.FirstOrDefault(x => x.ObjectPresenter.Equals(getItemPresenter(content)));
                    if (tempViewValue != null) {
                        InterpretItemFormulas(list, tempViewValue.Formulas);
                    }
                } else {
                    // Ordinary formulas run with the debug flag taken from Constants.IsDebugMode,
                    // unlike definition formulas, which always run with false.
                    interpreter.Interpret(f.GetFormulaFileContent(), Constants.IsDebugMode, basicImplementation);
                }
            }
        }
        /// <summary>
        /// Returns the part after the first semicolon of trimmed content, for example RUN;P5 gives
        /// P5, and RUN; on its own gives an empty string.
        /// </summary>
        private string getItemPresenter(string formulaWithRUN) {
            string[] split = formulaWithRUN.Trim().Split(';');
            // Without a semicolon there is only one part and an empty string is returned.
            if (split.Count() > 1) {
                return split[1];
            }
            return "";
        }

        /// <summary>
        /// Assigned only by the MeasurementInterlayerObject constructor.
        /// </summary>
        MeasurementInterlayerObject mRowViewData;

        /// <summary>
        /// Writes one result into the Results section and returns true when it left no data: an
        /// empty value with a Passed status removes the element. Any other case returns false, even
        /// when nothing is written.
        /// </summary>
        internal bool UpdateResultParameter(MvvResult result) {
            string value = null;
            bool noData = true;

            try {
                // The Results section is created empty when it is missing, so the lookup below
                // always has a parent element.
                if (XMLElement.Element(MStructure.Results.StringValue) == null) {
                    XMLElement.SetElementValue(MStructure.Results.StringValue, "");
                }
                // Results are matched by their Id attribute; a Result element without one throws
                // and ends in the logging catch.
                XElement resultElement = XMLElement.Element(MStructure.Results.StringValue).Descendants(MStructure.Result.StringValue).FirstOrDefault(f => f.Attribute(MStructure.Id.StringValue).Value.Equals(result.ObjectDefinitionId.ToString()));

                // The value is turned into text by the result definition's data type.
                value = DatasourceHelper.ValueToString(result.TempValue, result.ObjectDefinition.ValueDataType);
                // For example, an empty value with Passed status removes the stored result, while
                // an empty value with a Failed status keeps an existing element and just updates
                // it.
                if (string.IsNullOrEmpty(value) && result.TempStatus.Value == GeneralStatus.Passed) {
                    if (resultElement != null) {
                        resultElement.Remove();
                    }
                } else {
                    // From here on the result counts as having data, and UpdateValues then takes
                    // TempStatus as the measurement status.
                    noData = false;
                    // An existing element is updated even with an empty value; a new element is
                    // created only for a non-empty value.
                    if (resultElement != null) {
                        resultElement.SetElementValue(MStructure.Value.StringValue, value);
                        resultElement.SetElementValue(MStructure.Status.StringValue, (int)result.TempStatus.Value);
                    } else if (!string.IsNullOrEmpty(value)) {
                        XElement tempElement = new XElement(MStructure.Result.StringValue);
                        tempElement.SetAttributeValue(MStructure.Id.StringValue, result.ObjectDefinitionId);
                        tempElement.SetElementValue(MStructure.Value.StringValue, value);
                        tempElement.SetElementValue(MStructure.Status.StringValue, (int)result.TempStatus.Value);
                        XMLElement.Element(MStructure.Results.StringValue).Add(tempElement);

                    }
                }

            } catch (Exception e) {
                MLogger.WriteError("error on update result", e);
            }
            // After a caught exception the flag keeps the value it had when the exception
            // occurred.
            return noData;
        }

        /// <summary>
        /// Writes a parameter and then each parameter down its chain of child view values into the
        /// MeasurementParameters section, and records each written value in the last-used parameter
        /// list of the settings.
        /// </summary>
        internal void UpdateFunctionParameter(MvvParameter parameter) {
            dynamic value = null;
            bool noData = false;
            MvvParameter tempViewValue = parameter;
            // The data type with Id 47 is only honoured for the first parameter; the flag is
            // cleared at the end of the first pass.
            bool KeyValueArrayObject = tempViewValue.ValueType == IntLayer.ParameterDataTypes.GetById(47);
            XElement tempElement;
            XElement tempParameterElement;
            try {
                // Each pass handles one parameter of the chain, and the loop ends when the next
                // child is not an MvvParameter.
                while (tempViewValue != null) {
                    if (XMLElement.Element(MStructure.MeasurementParameters.StringValue) == null) {
                        XMLElement.SetElementValue(MStructure.MeasurementParameters.StringValue, "");
                    }
                    // The lookup covers all descendants of the measurement, so a parameter stored
                    // under another parameter's element is also found.
                    tempParameterElement = XMLElement.Descendants(MStructure.MeasurementParameter.StringValue).FirstOrDefault(f => f.Attribute(MStructure.Id.StringValue).Value.Equals(tempViewValue.ObjectDefinitionId.ToString())); //Je parameter v subore
                    // For this type the stored XML comes from the top parameter's KeyValueArray
                    // value, and noData is set so that an existing element is removed and the new
                    // XML is added instead.
                    if (KeyValueArrayObject) {
                        if (parameter.Value != null) {
                            // A value that is not a KeyValueArray leaves value null and noData
                            // false.
                            if (parameter.Value is KeyValueArray temp) {
                                value = temp.ToXML();
                                noData = true;
                            }
                        }
                    } else {
                        // Other parameters are stored as text from the definition's data type, and
                        // an empty text counts as no data.
                        value = DatasourceHelper.ValueToString(tempViewValue.TempValue, tempViewValue.ObjectDefinition.ValueDataType);
                        noData = string.IsNullOrEmpty(value);
                    }


                    //Ak je parameter v subore pozna hodnotu alebo nemam co zapisat tak ho vymaze z XMLka
                    //Ak je parameter v subore a nepozna hodnotu a pamata ma do zapisu tak zapise hodnotu do XML
                    //Ak parameter nieje v subore
                    if (tempParameterElement != null) {
                        // An empty value removes the existing element, so later loading finds
                        // nothing and treats the parameter as empty.
                        if (noData) {
                            tempParameterElement.Remove();
                        } else if (!KeyValueArrayObject) {
                            tempParameterElement.SetElementValue(MStructure.Value.StringValue, value);
                        }
                    } else {
                        // New elements are written when there is data, and always for the type
                        // with Id 47 even though noData is true there.
                        if (!noData | KeyValueArrayObject) {
                            XElement tempElementParent = null;
                            XElement parent = null;
                            // A child parameter first looks for its parent's element, so it can be
                            // stored inside the parent's key-values generic value.
                            if (tempViewValue.ParentViewValue != null) {
                                tempElementParent = XMLElement.Descendants(MStructure.MeasurementParameter.StringValue).FirstOrDefault(x => x.Attribute(MStructure.Id.StringValue)?.Value?.Equals(tempViewValue.ParentViewValue.ObjectDefinitionId.ToString()) == true);
                            }
                            // Only a GenericValue whose type attribute equals the KeyValuesArray
                            // name is used as the container.
                            if (tempElementParent != null)
                                parent = tempElementParent?.Descendants(MStructure.GenericValue.StringValue).FirstOrDefault(
                                    x => x.Attribute(MStructure.GenericValueType.StringValue)?.Value == GenericValueParameterType.KeyValuesArray.ToString());
                            // Inside the container, the child is stored as a Value element
                            // carrying its definition Id in the AttributeID attribute, which is
                            // how LoadXMLData finds it again.
                            if (parent != null)
                            {
                                XElement xElement = new XElement(MStructure.Value.StringValue);
                                xElement.SetValue(value);
                                xElement.SetAttributeValue(MStructure.AttributeID.StringValue, tempViewValue.ObjectDefinitionId);
                                parent?.Add(xElement);
                            } else if (KeyValueArrayObject) {
                                // The KeyValueArray XML is added as a whole below
                                // MeasurementParameters.
                                XMLElement.Element(MStructure.MeasurementParameters.StringValue)?.Add(value);
                            } else {
                                // Otherwise a plain MeasurementParameter element with the Id
                                // attribute and a Value child is added.
                                var tempElementP = new XElement(MStructure.MeasurementParameter.StringValue);
                                tempElementP.SetAttributeValue(MStructure.Id.StringValue, tempViewValue.ObjectDefinitionId);
                                XMLElement.Element(MStructure.MeasurementParameters.StringValue)?.Add(tempElementP);
                                tempElementP.SetElementValue(MStructure.Value.StringValue, value);
                            }
                        }
                    }
                    // Only when this parameter already had an element: sibling elements of its
                    // MeasurementParameter children are removed. The chain walk below then
                    // writes the child that is current now.
                    if (tempViewValue.HasReference) {
                        foreach (SimpleNode node in tempViewValue.Values) {
                            if (tempParameterElement != null && node.DataParameterChildType == ParameterChildType.MeasurementParameter) {
                                tempElement = tempParameterElement.Parent.Elements(MStructure.MeasurementParameter.StringValue)
                                    .FirstOrDefault(p => p.Attribute(MStructure.Id.StringValue).Value.Equals(node.DataParameterChildsId.ToString()));
                                if (tempElement != null) {
                                    tempElement.Remove();
                                }
                            }
                        }
                    }
                    // The KeyValueArray case is not recorded in the last-used list.
                    if (!KeyValueArrayObject) {
                        // The value is cast to string for the last-used entry, keyed by the
                        // definition Id.
                        ApplicationSettings.ApplicationSettingsPOCO.LastUsedMeasurementParameters.AddOrModify(new LastUsedParameter(tempViewValue.ObjectDefinitionId, (string)value)); //Klucom je pozicia hodnoty - unikatny id prvku
                    }
                    // The type with Id 47 ends the walk after its own pass; other parameters go on
                    // to their child.
                    tempViewValue = KeyValueArrayObject ? null : tempViewValue.ChildViewValue as MvvParameter;
                    // Cleared so that any later pass uses the plain text path.
                    KeyValueArrayObject = false;
                }
            } catch (Exception ex) {
                MLogger.WriteError("Error on updateFunctionParameter " + ex);
            }
        }

        /// <summary>
        /// Writes one limit into the Limits section: an empty value removes the element, otherwise
        /// it is updated or added.
        /// </summary>
        internal void UpdateLimit(MvvLimit limit) {
            string value = null;
            try {
                if (XMLElement.Element(MStructure.Limits.StringValue) == null) {
                    XMLElement.SetElementValue(MStructure.Limits.StringValue, "");
                }
                // Limits are matched by Id attribute, looking only under the Limits section.
                XElement limitElement = XMLElement.Element(MStructure.Limits.StringValue).Descendants(MStructure.Limit.StringValue).FirstOrDefault(f => f.Attribute(MStructure.Id.StringValue).Value.Equals(limit.ObjectDefinitionId.ToString())); //Je parameter v subore
                // The text is based on the view value's ValueType rather than on a definition data
                // type.
                value = DatasourceHelper.ValueToString(limit.TempValue, limit.ValueType);
                if (limitElement != null) {
                    // For example, clearing a limit value removes the element, and LoadXMLData
                    // later reads the limit as an empty string.
                    if (string.IsNullOrEmpty(value)) {
                        limitElement.Remove();
                        return;
                    }
                    limitElement.SetElementValue(MStructure.Value.StringValue, value);
                } else if (!string.IsNullOrEmpty(value)) {
                    XElement tempElement = new XElement(MStructure.Limit.StringValue);
                    tempElement.SetAttributeValue(MStructure.Id.StringValue, limit.ObjectDefinitionId);
                    tempElement.SetElementValue(MStructure.Value.StringValue, value);
                    XMLElement.Element(MStructure.Limits.StringValue).Add(tempElement);

                }
            } catch (Exception e) {
                MLogger.WriteError("error on update limit", e);
            }
        }
        /// <summary>
        /// MemberwiseClone makes a shallow copy, so the clone uses the same Values collection, XML
        /// element, tree node and event delegates as this object.
        /// </summary>
        public object Clone() {

            return this.MemberwiseClone();

        }

        /// <summary>
        /// Unlike Clone, the copy has its own values collection and its own copy of the XML element.
        /// </summary>
        public ObjectFunctionViewData DeepCopy() {
            // The copy constructor shares the source's XML element until the line below replaces
            // it.
            var copy = new ObjectFunctionViewData(this);
            if (XMLElement != null) {
                // Without an XML element the copy keeps null.
                copy.XMLElement = new XElement(XMLElement);
            }
            return copy;
        }


        /// <summary>
        /// Builds the measurement XML only once: an existing element is returned unchanged, and the
        /// key is used only the first time.
        /// </summary>
        public XElement createXMLElement(string uniqueKey) {
            if (XMLElement != null) {
                return XMLElement;
            }
            // The root carries the unique key as its Id attribute and the definition Id as a
            // MeasurementID child.
            XMLElement = new XElement(MStructure.Measurement.StringValue,
                            new XAttribute(MStructure.Id.StringValue, uniqueKey),
                            new XElement(MStructure.MeasurementID.StringValue, this.FunctionDefinition.Id)
                            );
            // Items that are not available are not written.
            foreach (IMeasurementViewValue item in Values.Where(x => x.Available)) {
                try {
                    if (item is MvvResult) {
                        setValue(XMLElement, MStructure.Results.StringValue, MStructure.Result.StringValue, item, item.ObjectDefinitionId, item.Status);
                    } else if (item is MvvLimit) {
                        setValue(XMLElement, MStructure.Limits.StringValue, MStructure.Limit.StringValue, item, item.ObjectDefinitionId);
                    } else if (item is MvvParameter) {
                        setValue(XMLElement, MStructure.MeasurementParameters.StringValue, MStructure.MeasurementParameter.StringValue, item, item.ObjectDefinitionId);
                    }
                    // The status is written once per available item; when no item is available the
                    // element has no Status child.
                    XMLElement.SetElementValue(MStructure.Status.StringValue, (int)Status.Value);
                } catch {
                    // Any failure is rethrown as a FormatException without the original exception.
                    throw new FormatException("Can not create XML");
                }
            }

            return XMLElement;
        }
        /// <summary>
        /// Adds an element for the view value and for each of its child view values under the
        /// category section, creating the section when needed, and returns the element for the last
        /// value of the chain.
        /// </summary>
        private XElement setValue(XElement xElement, string CategoryTag, string tag, IMeasurementViewValue viewValue, int id) {
            XElement tempElement = null;
            if (xElement.Element(CategoryTag) == null) {
                xElement.SetElementValue(CategoryTag, "");
            }
            // The chain ends when GetChildViewValue gives nothing that is an
            // IMeasurementViewValue.
            while (viewValue != null) {
                // Each element gets the definition Id and the value text built from the value's
                // own ValueType.
                tempElement = MXElement.AddElementValue(xElement.Element(CategoryTag), tag, MStructure.Id.StringValue, viewValue.ObjectDefinitionId.ToString(), DatasourceHelper.ValueToString(viewValue.Value, viewValue.ValueType));
                viewValue = viewValue.GetChildViewValue() as IMeasurementViewValue;
            }

            // Null when the view value passed in was null.
            return tempElement;
        }

        /// <summary>
        /// Result overload: after the chain is written, the status is stored as an integer on the
        /// last element only.
        /// </summary>
        private void setValue(XElement xElement, string CategoryTag, string tag, IMeasurementViewValue value, int id, GeneralStatusWraper status) {
            XElement tempElement = setValue(xElement, CategoryTag, tag, value, id);
            if (tempElement != null) {
                // Nothing is written when the chain added no element.
                tempElement.SetElementValue(MStructure.Status.StringValue, (int)status.Value);
            }
        }

        /// <summary>
        /// Rebuilds the Results, MeasurementParameters and Limits sections from the available
        /// values and then sets Status from the result data.
        /// </summary>
        public void UpdateValues()
        {
            if (XMLElement == null) {
                return;
            }
            // Stays true only while every available result reports no data, because each result's
            // return value is combined with a logical AND.
            bool haveAnyResultValue = true;

            try {
                // All three sections are emptied first, so values removed since the last save do
                // not remain in the XML.
                XMLElement.SetElementValue(MStructure.Results.StringValue, ""); //Prepíšeme vlastné  - aby nam nepretekali stare hodnoty 
                XMLElement.SetElementValue(MStructure.MeasurementParameters.StringValue, "");
                XMLElement.SetElementValue(MStructure.Limits.StringValue, "");
                //XMLElement is the structure wich contains xml measurement data operated with this object
                foreach (IMeasurementViewValue item in values.Where(x => x.Available)) {
                    // Dispatch uses the full type name, so only these three exact types are
                    // written and any other type is skipped.
                    switch (item.GetType().ToString()) {
                    case "Manager.Database.GUIDataHelper.MvvResult":
                        // For example, with two results where one has a value, the AND gives false
                        // and Status becomes TempStatus.
                        haveAnyResultValue &= UpdateResultParameter(item as MvvResult);
                        break;
                    case "Manager.Database.GUIDataHelper.MvvParameter":
                        UpdateFunctionParameter(item as MvvParameter);
                        break;
                    case "Manager.Database.GUIDataHelper.MvvLimit":
                        UpdateLimit(item as MvvLimit);
                        break;
                    }
                }

                // When no result has data the measurement goes back to Unprocessed, whatever
                // TempStatus says.
                if (haveAnyResultValue) {
                    Status = new GeneralStatusWraper(GeneralStatus.Unprocessed);
                } else {
                    Status = TempStatus;
                }
            } catch (Exception exc) {
                // Errors are wrapped and thrown again; the write-up methods above already log and
                // swallow their own errors.
                throw new Exception("Error on update Values", exc);
            }
        }




        /// <summary>
        /// The tree node is set before loading, so the virtual-instrument check and Status use it.
        /// </summary>
        public void LoadXMLData(ITreeViewData treeViewData) {
            TreeVieeDataInfo = treeViewData;
            // The node's Element becomes this object's XML element.
            LoadXMLData(treeViewData.Element);
        }
        public void LoadXMLData() {
            LoadXMLData(XMLElement);
        }
        /// <summary>
        /// Fills every parameter, result and limit from the given element; items without stored
        /// data get an empty string and, on a non-virtual instrument, are made unavailable.
        /// </summary>
        public void LoadXMLData(XElement xtreeViewData) {
            XMLElement = xtreeViewData;
            try {
                IsLoading = true;
                // Null when no tree node is attached; only an explicit false makes missing items
                // unavailable.
                bool? isVirtual = TreeVieeDataInfo?.GetInstrumentInfo().IsVirtual();
                XElement parentElement = null;
                MvvParameter tempViewValueParameter = null;
                // Parameters are handled in collection order, which matters because parent links
                // are carried from one parameter to the next.
                foreach (MvvParameter fvv in Values.GetParameters()) {
                    // A MeasurementParameter element without an Id attribute throws here and ends
                    // loading through the logging catch.
                    var xmlElement = xtreeViewData?.Descendants(MStructure.MeasurementParameter.StringValue).FirstOrDefault(x => ((string)x.Attribute(MStructure.Id.StringValue)).Equals(fvv.ObjectDefinitionId.ToString()));
                    // A parameter that has its own element becomes the parent candidate for the
                    // parameters that follow it.
                    if (xmlElement != null) {
                        tempViewValueParameter = fvv;
                    } else {
                        // A parameter without its own element is linked to the last parameter that
                        // had one, or to null when none did yet.
                        fvv.ParentViewValue = tempViewValueParameter;
                    }
                    // Clears the case of a parameter being linked to itself.
                    if (fvv.ParentViewValue == fvv) { 
                        fvv.ParentViewValue = null;
                    }
                    // Then the child is searched inside the key-values GenericValue of the last
                    // found parameter that has a reference, matched on AttributeID, as
                    // UpdateFunctionParameter stores it.
                    if (xmlElement == null) {
                        // When there is no parent element or no matching GenericValue, an empty
                        // list is searched and nothing is found.
                        xmlElement = (parentElement?.Elements(MStructure.GenericValue.StringValue)
                                                  .Where(gv => gv.Attribute(MStructure.GenericValueType.StringValue)?.Value == GenericValueParameterType.KeyValuesArray.ToString())
                                                  .Select(gv => gv.Elements(MStructure.Value.StringValue))
                                                  .FirstOrDefault() ?? new List<XElement>())
                                                  .Where(el => el?.Attribute(MStructure.AttributeID.StringValue)?.Value == fvv.ObjectDefinitionId.ToString()).FirstOrDefault();
                    }
                    var element = xmlElement; 
                    // Missing parameters get an empty string rather than null, so the
                    // default-value check in createValuesCollection does not apply to them.
                    if (element == null) {
                        // A missing virtual-instrument state keeps the item available; only an
                        // explicit false hides it.
                        if (isVirtual == false) {
                            fvv.Available = false;
                        }
                        fvv.Value = "";
                        fvv.TempValue = fvv.Value;
                    } else {
                        // A parameter with a reference becomes the container for the following
                        // children and builds its child chain from all stored parameters.
                        if (fvv.HasReference) {
                            parentElement = element;
                            fvv.SetChildViewValue(xtreeViewData.Descendants(MStructure.MeasurementParameter.StringValue));
                        }
                        // The data type with Id 47 is read from the whole element, while other
                        // types read the Value child.
                        if (fvv.ValueType.Id == 47) {
                            fvv.Value = MvvMask.parseKeyValueArray(element, fvv);
                            fvv.TempValue = fvv.Value;
                        } else {
                            // When there is no Value child, the element's own text is used, which
                            // covers values stored directly as element content.
                            fvv.Value = MvvMask.parseValueObject((string)element.Element(MStructure.Value.StringValue) ?? element.Value, fvv);
                            fvv.TempValue = fvv.Value;
                        }
                    }
                }

                // Results and sub-results are read the same way, each matched by its Id attribute
                // anywhere in the element.
                foreach (MvvResult res in Values.GetResultsAndSubResults()) {
                    var element = xtreeViewData?.Descendants(MStructure.Result.StringValue).FirstOrDefault(x => ((string)x.Attribute(MStructure.Id.StringValue)).Equals(res.ObjectDefinitionId.ToString()));
                    if (element == null) {
                        if (isVirtual == false) {
                            res.Available = false;
                        }
                        res.Value = "";
                        res.TempValue = res.Value;
                    } else {
                        // A missing Value child gives null to the parser.
                        res.Value = MvvMask.parseValueObject((string)element.Element(MStructure.Value.StringValue), res);
                        res.TempValue = res.Value;
                        GeneralStatus status;
                        // Status is written as an integer, and Enum.TryParse also accepts numeric
                        // text; if parsing fails the item keeps its previous status.
                        if (Enum.TryParse((string)element.Element(MStructure.Status.StringValue), out status)) {
                            res.Status = new GeneralStatusWraper(status);
                            res.TempStatus = res.Status;
                        }
                    }
                }

                // Limits are read from the whole element text, which for a Limit element with only
                // a Value child is that value.
                foreach (MvvLimit lim in Values.GetLimits()) {
                    var element = xtreeViewData?.Descendants(MStructure.Limit.StringValue).FirstOrDefault(x => ((string)x.Attribute(MStructure.Id.StringValue)).Equals(lim.ObjectDefinitionId.ToString()));
                    if (element == null) {
                        if (isVirtual == false) {
                            lim.Available = false;
                        }
                        lim.Value = "";
                        lim.TempValue = lim.Value;
                    } else {
                        // For example, a Limit element whose Value child is 5 gives the text 5,
                        // since the Id attribute is not part of the text.
                        lim.Value = MvvMask.parseValueObject((string)element, lim);
                        lim.TempValue = lim.Value;
                    }
                }
            } catch (Exception exc) {
                // A failure stops loading of the rest and is only logged, so some items can keep
                // old values.
                MLogger.WriteError("Error on load xml function data", exc);
            } finally {
                // The loading flag is always cleared, even after an error.
                isLoading = false;
            }
        }

        /// <summary>
        /// Takes over the values of another instance: Modified is set when any value differs, then
        /// status is copied and this collection is refilled with the other's items.
        /// </summary>
        public void UpdateValues(ObjectFunctionViewData viewData) {

            // Every definition Id in the other instance must also be present here, because
            // FirstOrDefault returns null otherwise and reading its Value throws.
            foreach (var v in viewData.Values) {
                // test zmeny objektu measurement po navrate z pc view
                string value1 = values.FirstOrDefault(x => x.ObjectDefinitionId == v.ObjectDefinitionId).Value?.ToString();
                // Values are compared as text, so null and empty count as equal, and equal text
                // counts as unchanged.
                string value2 = v.Value?.ToString();
                // For example, an empty old value and a new value of 3 set Modified, while two
                // nulls do not.
                if (string.IsNullOrEmpty(value1)) {
                    if (!string.IsNullOrEmpty(value2)) {
                        Modified = true;
                    }
                } else {
                    if (!value1.Equals(value2)) {
                        Modified = true;
                    }
                }
            }
            // The status is copied before the collection is refilled.
            this.Status = viewData.Status;
            bool wasLoading = isLoading;
            // Clearing happens with loading set, so the clear notice does nothing.
            isLoading = true;
            // The handler stays subscribed, and the items added below are processed if loading was
            // off before.
            Values.Clear();
            // The flag goes back to its earlier value instead of false, so a caller that was
            // loading stays loading.
            isLoading = wasLoading;
            foreach (IMeasurementViewValue v in viewData.Values)
                Values.Add(v);
        }

        /// <summary>
        /// Runs the change handler as an ItemChanged for each index, or only for index 0 when the
        /// measurement has formulas and no full refresh is asked for.
        /// </summary>
        public void RefreshAllValues(bool needToRefreshAllValues = false) {
            // Without definition formulas each item needs its own pass, because item formulas and
            // status are worked out per item.
            if (FunctionDefinition.Formulas.Count == 0 || needToRefreshAllValues) {
                for (int i = 0; i < Values.Count; i++) {
                    Values_ListChanged(Values, new ListChangedEventArgs(ListChangedType.ItemChanged, i));
                }
            } else {
                // With definition formulas, one pass runs them for the whole measurement; only
                // item 0 gets its status recalculated, and Values must not be empty.
                Values_ListChanged(Values, new ListChangedEventArgs(ListChangedType.ItemChanged, 0));
            }
        }

        /// <summary>
        /// Only removes the list subscription; the collection and XML element stay usable.
        /// </summary>
        public void Dispose() {
            Values.ListChanged -= Values_ListChanged;
        }

        /// <summary>
        /// Called only from Values_ListChanged.
        /// </summary>
        private void OnFuseTypeChanged(EventArgs<IMeasurementViewValue> e) {
            if (FuseTypeChanged != null) {
                FuseTypeChanged(this, e);
            }
        }
        /// <summary>
        /// Copies the temporary value of a changed parameter into the matching global parameter and
        /// saves the settings.
        /// </summary>
        private void modifyGlobalParameters(IMeasurementViewValue item) {
            // Only items whose presenter starts with P are treated as parameters here.
            if (item.ObjectPresenter.StartsWith("P")) {
                int searchedId = item.ObjectDefinitionId;
                // The match is on Id alone, without the type check used when defaults are filled.
                GlobalParameter tempObject = ApplicationSettings.ApplicationSettingsPOCO.GlobalParameterColl.
                    FirstOrDefault(x => x.Id == searchedId);
                if (tempObject != null) {
                    // A caption and name pair is stored by its Name, which is the text
                    // createValuesCollection matches by name when it fills defaults.
                    if (item.GetTempValue() is CaptionNamePair) {
                        tempObject.Value = (item.GetTempValue() as CaptionNamePair).Name;
                    } else {
                        tempObject.Value = item.GetTempValue()?.ToString();
                    }
                    // The settings are saved on every matching change.
                    ApplicationSettings.Serialize();
                }
            }
        }
    }
}
