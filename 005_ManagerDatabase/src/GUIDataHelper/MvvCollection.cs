/*
 * Keeps a region's measurement view values in a bindable list and offers typed filters for
 * parameters, limits, graphs and results. The copy constructor rebuilds each source item through
 * MvvObjectFactory for the given region. It then reattaches limits to the copied results by
 * matching object definitions, so copied results point at limit objects in the new list.
 * ParseSelFromFile writes referenced parameter values into a Fuse and asks the selection rule for
 * a value for each matching limit. It raises ItemChanged for each limit whose value or
 * availability it changes.
 */
using System;
using System.ComponentModel;
using System.Linq;
using InterLayer.BaseClasses.Regions;
using Manager.Database.Interfaces;
using Manager.Database.StructureDefinition;
using Manager.Util;
using InterLayer.Fuses;
using InterLayer.Common.CommonSimpleNodes;
using InterLayer.Measurements.DataSets.Parameter;
using InterLayer.Measurements.DataSets.Limits;
using InterLayer.Core;
using System.Collections.Generic;

namespace Manager.Database.GUIDataHelper
{
    public class MvvCollection : MvvCollection<IMeasurementViewValue>
    {
        public MvvCollection(SimpleRegion region)
          : base(region)
        {
        }

        public MvvCollection(MvvCollection<IMeasurementViewValue> values, SimpleRegion region)
          : base(values, region)
        {
        }

        protected override void OnListChanged(ListChangedEventArgs e) => base.OnListChanged(e);
    }


    /// <summary>
    /// T is MvvLimit here, but the base list still holds IMeasurementViewValue, so any view value
    /// can be added.
    /// </summary>
    public class MvvLimitCollection : MvvCollection<MvvLimit>
    {
        public MvvLimitCollection(SimpleRegion region)
          : base(region)
        {
        }
    }

    /// <summary>
    /// T only constrains the source type of the copy constructor; the stored item type is always
    /// IMeasurementViewValue.
    /// </summary>
    [Serializable]
    public class MvvCollection<T> : BindingList<IMeasurementViewValue> where T : IMeasurementViewValue
    {
        private SimpleRegion _region;

        public SimpleRegion Region => this._region;

        public MvvCollection(SimpleRegion region) => this._region = region;

        public MvvCollection(MvvCollection<T> values, SimpleRegion region) : this(region)
        {
            try
            {
                foreach (IMeasurementViewValue mvv in values)
                    this.Add(MvvObjectFactory.Create(mvv, this._region));

                // Only source results that have limits are revisited; each is matched to the first
                // copied result with the same ObjectDefinition, and if none matches, the member
                // access throws and the catch below logs it.
                foreach (IMeasurementViewValue groupMvv in values.Where(x => x is MvvResult && (x as MvvResult).Limits.Count() != 0))
                    (this.FirstOrDefault(x => x is MvvResult && (x as MvvResult).ObjectDefinition == (groupMvv as MvvResult).ObjectDefinition) as MvvResult).Limits
                      .AddRange(this.getLimits(groupMvv as MvvResult));
            }
            catch (Exception ex)
            {
                MLogger.WriteError(nameof(MvvCollection), ex, true);
                // Rethrows after logging so a failed copy reaches the caller.
                throw ex;
            }
        }

        /// <summary>
        /// Looks up copies in this list, not in the source: for every limit of v, each item here
        /// with the same object definition is cast to MvvLimit. For example, two limits each
        /// matching one copied limit yield two entries.
        /// </summary>
        private IEnumerable<MvvLimit> getLimits(MvvResult v)
        {
            List<MvvLimit> limits = new List<MvvLimit>();
            foreach (IMeasurementViewValue l in v.Limits)
                limits.AddRange(this.Where(x => x.GetObjectDefinition() == l.GetObjectDefinition()).Select(y => y as MvvLimit));
            return limits;
        }

        public MvvParameter GetFunctionViewParameterValue(int id)
        {
            // Returns null when no item has a MeasurementParameter definition with this id, or
            // when the match is not an MvvParameter.
            return this.FirstOrDefault(x => x.GetObjectDefinition() is MeasurementParameter && x.ObjectDefinitionId == id) as MvvParameter;
        }

        public IEnumerable<MvvParameter> GetParameters()
        {
            return this.OfType<MvvParameter>();
        }

        public IEnumerable<MvvLimit> GetLimits()
        {
            return this.OfType<MvvLimit>();
        }

        public IEnumerable<MvvGraph> GetGraphs()
        {
            return this.OfType<MvvGraph>();
        }

        /// <summary>
        /// Returns every MvvResult whatever its CategoryIndex, unlike the two filters below.
        /// </summary>
        public IEnumerable<MvvResult> GetResultsAndSubResults()
        {
            return this.OfType<MvvResult>();
        }
        public IEnumerable<MvvResult> GetResults()
        {
            return this.OfType<MvvResult>().Where(p => p.CategoryIndex == DataHelper.CategoryIndex.Results);
        }
        public IEnumerable<MvvResult> GetSubResults()
        {
            return this.OfType<MvvResult>().Where(p => p.CategoryIndex == DataHelper.CategoryIndex.SubResults);
        }
        public object GetValue(MvvResult parameter)
        {
            return parameter != null ? parameter.Value : null;
        }

        /// <summary>
        /// Löst die ValidRule "SelFromFile" von bis zu drei auf, als Sole voneinander abhängiger Parameter
        /// </summary>
        public void ParseSelFromFile(IMeasurementViewValue item)
        {
            // Only parameters that carry a selection-from-file rule can drive limit recalculation.
            if (!(item is MvvParameter) || item.ObjFunctionViewData.SelFromFileObj == null) return;

            IMeasurementViewValue Parameter = null;
            // Created once and not reset between limits, so a column set while handling one limit
            // keeps its value for later limits unless overwritten.
            Fuse _fuseForSelection = new Fuse(-1, null);

            try
            {
                foreach (MvvLimit lv in this.OfType<MvvLimit>().Where(v => v.ValueType.Id == 9))
                {
                    // The rule is parsed from the limit's Values before LookinParameters is read,
                    // since that list comes from this parse.
                    item.ObjFunctionViewData.SelFromFileObj.parseSelectionFromFileObjectSimpleNode(lv.Values, this);

                    foreach (int parId in item.ObjFunctionViewData.SelFromFileObj.LookinParameters) 
                    {

                        // Parameters missing from the list or without a TempValue are skipped and
                        // leave the fuse unchanged.
                        Parameter = this.FirstOrDefault(p => p is MvvParameter && p.ObjectDefinitionId == parId) as MvvParameter;
                        // Aktualisierung nur, falls das Parameter Value Objekt auch vorhanden ist.
                        // Kann nicht vorhanden sein, falls es nachträglich aus dem BBL gelöscht wurde
                        if (Parameter != null && Parameter.TempValue != null)
                        {
                            var _selection = new SelectionFromFileAttributesObject(_region);
                            _selection.parseSelectionFromFileObjectSimpleNode(Parameter.Values, this);

                            // Dynamische Eigenschaft in Fuse Klasse gemappt
                            switch (_selection.ColumnName)
                            {
                                case FuseColumnName.DisconnectionTime:
                                    double time;
                                    Double.TryParse(Parameter.TempValue.ToString(), System.Globalization.NumberStyles.Number,
                                        System.Globalization.NumberFormatInfo.InvariantInfo, out time);

                                    _fuseForSelection.DisconnectionTime = (double)new StoredValue(Parameter.TempValue.ToString()).FloatValue;
                                    break;

                                case FuseColumnName.RatedCurrent:
                                    double rCurr;
                                    Double.TryParse(Parameter.TempValue.ToString(), System.Globalization.NumberStyles.Number,
                                        System.Globalization.NumberFormatInfo.InvariantInfo, out rCurr);

                                    _fuseForSelection.RatedCurrent = (double)new StoredValue(Parameter.TempValue.ToString()).FloatValue;
                                    break;
                                default:
                                    break;
                            }

                        }
                    }

                    // Calls GetAutoCalculatedValue once as a test for null and again below to
                    // build the value with the limit's unit and prefix.
                    if (_fuseForSelection != null && item.ObjFunctionViewData.SelFromFileObj.GetAutoCalculatedValue(_fuseForSelection) != null)
                    {
                        var val = new StoredValue(item.ObjFunctionViewData.SelFromFileObj.GetAutoCalculatedValue(_fuseForSelection), lv.ObjectDefinition.ResultLimit.UnitAndPrefix);

                        // An unchanged text form raises no event, so bound views are not refreshed
                        // needlessly.
                        if (lv.TempValue == null || !val.ToString().Equals(lv.TempValue.ToString()))
                        {
                            lv.TempValue = val;
                            lv.Available = true;
                            // BindingList events carry an index, so the limit's position is looked
                            // up.
                            this.OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.IndexOf(lv)));
                        }
                    }
                    else
                    {
                        // With no computed value, a table keyed "Custom" leaves TempValue as is
                        // and marks the limit available.
                        if (_fuseForSelection != null && item.ObjFunctionViewData.SelFromFileObj.Table?.KeyStringName == "Custom")
                        {
                            var val = new StoredValue(item.ObjFunctionViewData.SelFromFileObj.GetAutoCalculatedValue(_fuseForSelection), lv.ObjectDefinition.ResultLimit.UnitAndPrefix);

                            if (lv.TempValue != null && val.ToString().Equals(lv.TempValue.ToString()))
                            {
                                // Nichts ändern
                            }
                            else
                            {
                                lv.Available = true;
                                this.OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.IndexOf(lv)));
                            }
                        }
                        else
                        {
                            // Any other case clears the limit and marks it unavailable.
                            lv.TempValue = null;
                            lv.Available = false;
                            this.OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, this.IndexOf(lv)));
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so limits handled before the failure keep
                // their new values.
                MLogger.WriteError("Error in comboBox_QueryEditValueChanged in CParameterEditor", ex, true);
            }
        }

        /// <summary>
        /// Takes a non-generic sequence and casts each element with as; each one goes through Add,
        /// so BindingList raises one ItemAdded per element.
        /// </summary>
        internal void AddRange(System.Collections.IEnumerable coll)
        {
            foreach (Object o in coll)
            {
                this.Add(o as IMeasurementViewValue);
            }
        }
    }

}
