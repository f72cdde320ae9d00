/*
 * Wraps a result limit definition for display and editing within one region, forwarding captions,
 * values, defaults, formulas, unit and value type to ObjectDefinition.ResultLimit. The first
 * constructor sets only view data and region, so ObjectDefinition must be assigned before most
 * members are read, because they dereference it without a null check. The second constructor
 * copies another instance's state for a new region and rebuilds its selection-from-file attributes
 * for that region. The Attributes list is built on first read and cached.
 */
namespace Manager.Database.GUIDataHelper
{
    using AppUtility;
    using InterLayer.BaseClasses.Formulas;
    using InterLayer.BaseClasses.Regions;
    using InterLayer.Common;
    using InterLayer.Common.CommonSimpleNodes;
    using InterLayer.Common.UnitsAndPrefixes;
    using InterLayer.Core;
    using InterLayer.Measurements.DataSets.Limits;
    using InterLayer.Measurements.DataSets.Result;
    using Manager.AppUtility;
    using Manager.Database.Interfaces;
    using Manager.Database.StructureDefinition;
    using Manager.Database.StructureDefinition.Parameters;
    using Manager.Util;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;

    [Serializable]
    public class MvvLimit : MvvObject<MvvLimit>, INotifyPropertyChanged, IReferencedParameter, IMeasurementViewValue, IDefinitionBlock<ResultLimitWithComparer>
    {
        #region Fields
        /// <summary>
        /// Cache for Attributes. It is filled on the first read while ObjectDefinition is set and
        /// is not rebuilt afterwards, so later changes to Region or the definition do not show up
        /// in it.
        /// </summary>
        private List<CaptionNamePair> attributes;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="MvvLimit"/> class.
        /// </summary>
        /// <param name="ofvd">The object function view data.</param>
        /// <param name="region">The region.</param>
        public MvvLimit(ObjectFunctionViewData ofvd, SimpleRegion region)
        {
            ObjFunctionViewData = ofvd;
            Region = region;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MvvLimit"/> class.
        /// </summary>
        /// <param name="mvv">The MVV.</param>
        /// <param name="region">The region.</param>
        public MvvLimit(MvvLimit mvv, SimpleRegion region)
        {
            if (mvv == null)
            {
                // A null source cannot be copied, because its view data and definition are read
                // below.
                throw new ArgumentNullException();
            }

            Region = region;
            ObjFunctionViewData = mvv.ObjFunctionViewData;
            Category = mvv.Category;
            CategoryIndex = mvv.CategoryIndex;
            Available = mvv.Available;
            Editable = mvv.Editable;
            Name = mvv.Name;
            ObjectDefinition = mvv.ObjectDefinition;
            // The selection-from-file attributes are recreated for the new region only when the
            // source has them.
            if (mvv.ObjFunctionViewData.SelFromFileObj != null)
            {
                ObjFunctionViewData.SelFromFileObj = new SelectionFromFileAttributesObject(mvv.ObjFunctionViewData.SelFromFileObj, region);
            }

            Status = mvv.Status;
            TempStatus = mvv.TempStatus;
            TempValue = mvv.Value;
            Value = mvv.Value;
            Visible = mvv.Visible;
        }
        #endregion

        #region Properties
        public ResultLimitWithComparer ObjectDefinition { get; set; }

        public override BaseCoreEntity GetObjectDefinition()
        {
            // Returns the inner ResultLimit, not the ResultLimitWithComparer wrapper.
            return this.ObjectDefinition.ResultLimit;
        }

        /// <summary>
        /// Unlike the other forwarding members, this one yields null when ObjectDefinition is
        /// missing instead of throwing.
        /// </summary>
        public override SimpleNodes Values => ObjectDefinition?.ResultLimit.Values;

        public override bool VisibleByDefintion => ObjectDefinition.ResultLimit.PcVisibleLocal;

        public override bool AllowCutomValues => ObjectDefinition.ResultLimit.AllowCustomValues;

        public override List<CaptionNamePair> Attributes
        {
            get
            {
                if (ObjectDefinition != null)
                {
                    if (attributes == null)
                    {
                        attributes = new List<CaptionNamePair>();
                        // Only values valid for Region (queried with the negated Nadstandard flag)
                        // that are not obsolete are kept. Each becomes a pair made of its caption
                        // in the view data's language, formatted with the current culture, and its
                        // KeyStringName.
                        foreach (var at in ObjectDefinition.ResultLimit.Values.GetByRegion(Region, !Constants.Nadstandard).Where(x => !x.IsObsolete))
                        {
                            attributes.Add(new CaptionNamePair(new StoredValue(at.GetCaption(ObjFunctionViewData?.Language)).ToString(CultureInfo.CurrentCulture), at.KeyStringName));
                        }
                    }

                    return attributes;
                }

                // Without a definition, null is returned and nothing is cached, so a later read
                // can still build the list.
                return null;
            }
        }

        /// <summary>
        /// Prefixes the limit id with "L", e.g. id 12 gives "L12".
        /// </summary>
        public override string ObjectPresenter => "L" + this.ObjectDefinitionId;

        public override int ObjectDefinitionId => this.ObjectDefinition.ResultLimitId;

        /// <summary>
        /// Counts all values of the limit, without the region filter that Attributes and
        /// DefaultValues apply.
        /// </summary>
        public override bool HasValues => this.ObjectDefinition.ResultLimit.Values.Count > 0;

        public override SimpleNodes DefaultValues => ObjectDefinition.ResultLimit.DefaultValues.GetByRegion(Region, !Constants.Nadstandard);

        public override string Caption => ObjectDefinition.ResultLimit.Caption;

        public override string GetCaption(InterLayer.LanguageSupport.Language language)
        {
            return this.ObjectDefinition.ResultLimit.GetCaption(language);
        }

        public override BaseObjectFormulas Formulas => ObjectDefinition.ResultLimit.Formulas;

        public override UnitAndPrefix UnitAndPrefix => ObjectDefinition.ResultLimit.UnitAndPrefix;

        public override SimpleNode GetDefaultValue()
        {
            // The first region-filtered default value, or null when the region has none.
            return ObjectDefinition.ResultLimit.DefaultValues.GetByRegion(Region, !Constants.Nadstandard).FirstOrDefault();
        }

        /// <summary>
        /// Limits never carry a status of their own.
        /// </summary>
        public override bool HasStatus => false;

        public override GlobalParameterDataType ValueType => ObjectDefinition.ResultLimit.ValueDataType;

        #endregion
    }
}
