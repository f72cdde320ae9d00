/*
 * Shows one measurement result definition in the view, working on a MeasurementResult held in
 * ObjectDefinition. Most members read straight from ObjectDefinition, so it must be set before
 * they are used. The copy constructor rebuilds a result from another MvvResult, copying its child
 * view value recursively and starting with an empty limit collection. Attributes are built on
 * first read and kept. SetTempStatus works out a temporary status from the visible limits'
 * temporary values, and for a limit entry it recalculates every result in the same view data that
 * uses that limit.
 */
namespace Manager.Database.GUIDataHelper
{
    using InterLayer.BaseClasses;
    using InterLayer.BaseClasses.Formulas;
    using InterLayer.BaseClasses.Regions;
    using InterLayer.Common;
    using InterLayer.Common.CommonSimpleNodes;
    using InterLayer.Common.Statuses;
    using InterLayer.Common.UnitsAndPrefixes;
    using InterLayer.Core;
    using InterLayer.LanguageSupport;
    using InterLayer.Measurements.DataSets.Result;
    using Manager.AppUtility;
    using Manager.Database.Interfaces;
    using Manager.Database.Rules;
    using Manager.Database.StructureDefinition;
    using Manager.Util;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    /// <summary>
    /// Result definition view data
    /// </summary>
    [Serializable]
    public class MvvResult : MvvObject<MvvResult>, IDefinitionBlock<MeasurementResult>
    {
        /// <summary>
        /// The limits
        /// </summary>
        private MvvLimitCollection limits;
        /// <summary>
        /// Filled on the first read of Attributes and never reset in this class, so later changes
        /// to the definition or the language are not picked up.
        /// </summary>
        private List<CaptionNamePair> attributes;

        /// <summary>
        /// Initializes a new instance of the <see cref="MvvResult" /> class.
        /// </summary>
        /// <param name="ofvd">The ofvd.</param>
        /// <param name="region">The region.</param>
        public MvvResult(ObjectFunctionViewData ofvd, SimpleRegion region)
        {
            // ObjectDefinition is not set here, so members that read it fail until a caller
            // assigns it.
            ObjFunctionViewData = ofvd;
            Region = region;
            this.limits = new MvvLimitCollection(region);
        }

        /// <summary>
        /// Creates the right object type from <see cref="IMeasurementViewValue"/> object
        /// </summary>
        /// <param name="mvv">The MVV.</param>
        /// <param name="region">The region.</param>
        /// <param name="language">The language.</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        public MvvResult(IMeasurementViewValue mvv, SimpleRegion region, Language language = null)
        {
            //for not simple cast
            if (mvv == null)
            {
                // Any mvv that is not an MvvResult also ends in an ArgumentNullException, below.
                throw new ArgumentNullException();
            }
            Region = region;
            // Limits are not copied from the source; the copy starts with an empty collection for
            // the new region.
            this.limits = new MvvLimitCollection(region);
            MvvResult objFrom = null;
            if (mvv is MvvResult)
            {
                objFrom = mvv as MvvResult;
            }
            else
            {
                throw new ArgumentNullException();
            }

            ObjFunctionViewData = objFrom.ObjFunctionViewData;
            Category = objFrom.Category;
            CategoryIndex = objFrom.CategoryIndex;
            Editable = mvv.Editable;
            if (objFrom.ChildViewValue != null)
            {
                // The child is copied with the same region and language; this is the only place
                // the language argument is used.
                ChildViewValue = new MvvResult(objFrom.ChildViewValue, region, language);
            }
            Name = objFrom.Name;
            ObjectDefinition = objFrom.ObjectDefinition;
            if (objFrom.ObjFunctionViewData.SelFromFileObj != null)
            {
                // SelFromFileObj is replaced by a new object built from the source's one for the
                // new region.
                ObjFunctionViewData.SelFromFileObj = new SelectionFromFileAttributesObject(objFrom.ObjFunctionViewData.SelFromFileObj, region);
            }

            Status = objFrom.Status;
            TempStatus = objFrom.TempStatus;
            // TempValue starts from the source's committed Value, not from its TempValue.
            TempValue = objFrom.Value;
            Value = objFrom.Value;
            Visible = objFrom.Visible;
            Available = objFrom.Available;
        }

        /// <summary>
        /// Gets or sets the limits.
        /// </summary>
        /// <value>
        /// The limits.
        /// </value>
        public MvvLimitCollection Limits
        {
            get
            {
                return this.limits;
            }
            set
            {
                this.limits = value;
            }
        }

        /// <summary>
        /// Gets or sets the Instrument definition object.
        /// </summary>
        /// <value>
        /// The definition.
        /// </value>
        public MeasurementResult ObjectDefinition
        { get; set; }

        /// <summary>
        /// Gets the object definition
        /// </summary>
        /// <returns></returns>
        public override BaseCoreEntity GetObjectDefinition()
        {
            return ObjectDefinition;
        }

        /// <summary>
        /// Gets the object presenter - R is for result
        /// </summary>
        /// <value>
        /// The object presenter.
        /// </value>
        public override string ObjectPresenter
        {
            get
            {
                // For example, a definition Id of 12 gives "R12". A null ObjectDefinition throws
                // here.
                return "R"
                       + ObjectDefinition.Id;
            }
        }

        /// <summary>
        /// Gets the values.
        /// </summary>
        /// <value>
        /// The values.
        /// </value>
        public override SimpleNodes Values
        {
            get
            {
                if (ObjectDefinition != null)
                {
                    return ObjectDefinition.Values;
                }
                return null;
            }
        }

        /// <summary>
        /// All attributes
        /// </summary>
        public override List<CaptionNamePair> Attributes
        {
            get
            {
                if (ObjectDefinition != null)
                {
                    if (attributes == null)
                    {
                        attributes = new List<CaptionNamePair>();
                        // Obsolete values are skipped. Each pair holds the value's caption, shown
                        // in the view data's language or with a null language when there is no
                        // view data and formatted for the current culture, together with its
                        // KeyStringName.
                        foreach (var v in ObjectDefinition.Values.GetByRegion(Region, !Constants.Nadstandard)
                            .Where(x => !x.IsObsolete))
                        {
                            attributes.Add(new CaptionNamePair(new StoredValue(v.GetCaption(ObjFunctionViewData?.Language, false))
                                    .ToString(System.Globalization.CultureInfo.CurrentCulture, true),
                                    v.KeyStringName));
                        }
                    }
                    return attributes;
                }
                return null;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [visible by defintion].
        /// </summary>
        /// <value>
        /// <c>true</c> if [visible by defintion]; otherwise, <c>false</c>.
        /// </value>
        public override bool VisibleByDefintion
        {
            get
            {
                return ObjectDefinition.PcVisibleLocal;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [allow cutom values].
        /// </summary>
        /// <value>
        /// <c>true</c> if [allow cutom values]; otherwise, <c>false</c>.
        /// </value>
        public override bool AllowCutomValues
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Sets the temporary status.
        /// </summary>
        public void SetTempStatus()
        {
            // Both start at FAULT. If no visible limit has a TempValue, FAULT is the status that
            // remains.
            var curSt = new GeneralStatusWraper(GeneralStatus.FAULT);
            var max = new GeneralStatusWraper(GeneralStatus.FAULT);
            var limitsEd = Limits;
            if (CategoryIndex == DataHelper.CategoryIndex.Limits)
            {
                // For a limit entry this object's own TempStatus is left alone. Each result in the
                // same view data whose Limits contain this definition id is recalculated instead.
                foreach (MvvResult r in ObjFunctionViewData.Values.Where(x => (x is MvvResult && (x as MvvResult).Limits.Any(y => y.ObjectDefinitionId == ObjectDefinitionId))))
                {
                    r.SetTempStatus();
                }
            }
            else
            {
                if (TempValue != null)
                {
                    foreach (MvvLimit mvvLimit in limitsEd.Where(l => l.Visible))
                    {
                        if (mvvLimit.TempValue != null)
                        {
                            var comp = mvvLimit.ObjectDefinition.Comparer;
                            // The status comes from the rule for the parsed comparer first. For
                            // ">" and "<" that result is then replaced by the above-limit or
                            // below-limit rule, and for "none" an error is logged and the parsed
                            // result stays.
                            curSt = StatusRules.ParseComparer(comp).GetStatus(new StoredValue(mvvLimit.TempValue.ToString()), TempValue);
                            switch (comp)
                            {
                                case ">":
                                    curSt = new AboveLimitStatusRule().GetStatus(mvvLimit.TempValue, TempValue);
                                    break;

                                case "<":
                                    curSt = new BelowLimitStatusRule().GetStatus(mvvLimit.TempValue, TempValue);
                                    break;

                                case "none":
                                    MLogger.WriteError("Not implementet \\none\\ comparer", true);
                                    break;
                            }
                            // Each limit's status is combined into the running value through
                            // CommonData.CompareWith, and the final value becomes TempStatus.
                            max = CommonData.CompareWith(max, curSt);
                        }
                    }
                    TempStatus = max;
                }
                else
                {
                    // Without a temporary value the status is FAULT, and the limits are not looked
                    // at.
                    TempStatus = new GeneralStatusWraper(GeneralStatus.FAULT);
                }
            }
        }

        /// <summary>
        /// These members pass straight through to ObjectDefinition and throw a
        /// NullReferenceException if it is unset.
        /// </summary>
        public override int ObjectDefinitionId
        {
            get
            {
                return ObjectDefinition.Id;
            }
        }

        public override bool HasValues
        {
            get
            {
                return ObjectDefinition.Values.Count > 0;
            }
        }

        public override SimpleNodes DefaultValues
        {
            get
            {
                return ObjectDefinition.DefaultValues;
            }
        }

        public override string Caption
        {
            get
            {
                return ObjectDefinition.Caption;
            }
        }

        public override string GetCaption(Language language)
        {
            return ObjectDefinition.GetCaption(language, false);
        }

        public override BaseObjectFormulas Formulas
        {
            get
            {
                return ObjectDefinition.Formulas;
            }
        }

        public override UnitAndPrefix UnitAndPrefix
        {
            get
            {
                return ObjectDefinition.UnitAndPrefix;
            }
        }

        public override SimpleNode GetDefaultValue()
        {
            // Returns the first default value for this region, or null if there is none.
            return DefaultValues.GetByRegion(Region, !Constants.Nadstandard).FirstOrDefault();
        }

        public override bool HasStatus
        {
            get
            {
                // A result always reports that it has a status, in the same way that
                // AllowCutomValues is always true.
                return true;
            }
        }

        public override GlobalParameterDataType ValueType
        {
            get
            {
                return ObjectDefinition.ValueDataType;
            }
        }
    }
}
