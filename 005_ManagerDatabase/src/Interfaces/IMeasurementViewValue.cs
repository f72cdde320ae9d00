/*
 * Contract for one bindable measurement value shown in a view. Besides the committed Value and
 * Status it keeps a separate temporary value and status, set through SetTempValue and
 * SetTempStatus and read through GetTempValue and TempStatus, so an edit can be held apart from
 * the committed value. It also exposes visibility, availability and editability flags, allowed
 * values with their defaults, formulas, a unit, attributes and a caption per language.
 */
using Manager.Database.GUIDataHelper;
using InterLayer.Common;
using InterLayer.Common.Statuses;
using InterLayer.BaseClasses.Regions;
using InterLayer.Common.CommonSimpleNodes;
using System.Collections.Generic;
using InterLayer.BaseClasses.Formulas;
using System.ComponentModel;
using Manager.Util;
using InterLayer.Core;
using InterLayer.Common.UnitsAndPrefixes;

namespace Manager.Database.Interfaces
{
    public interface IMeasurementViewValue : INotifyPropertyChanged
    {
        GeneralStatusWraper Status { get; set; }

        GeneralStatusWraper TempStatus { get; }

        object Value { get; set; }

        object TempValue { get; set; }

        string Name { get; set; }

        string Category { get; set; }

        bool Visible { get; set; }

        bool Available { get; set; }

        bool Editable { get; set; }

        SimpleRegion Region { get; }

        bool AllowCutomValues { get; }

        DataHelper.CategoryIndex CategoryIndex { get; set; }

        bool HasStatus { get; }

        bool IsLoading { get; set; }

        /// <summary>
        /// Read-only, unlike the settable Visible, so it cannot be changed through this interface.
        /// </summary>
        bool VisibleByDefintion { get; }

        string ObjectPresenter { get; }

        void SetAttributeVisible(string attributeName, bool visible);

        void SetTempValue(object editvalue);

        void SetTempStatus(GeneralStatusWraper status);

        object GetTempValue();

        int ObjectDefinitionId { get; }

        bool HasValues { get; }

        SimpleNodes Values { get; }

        SimpleNodes DefaultValues { get; }

        string Caption { get; }

        string GetCaption(InterLayer.LanguageSupport.Language language);

        /// <summary>
        /// Returns a single default node, while DefaultValues returns the whole set.
        /// </summary>
        SimpleNode GetDefaultValue();

        BaseObjectFormulas Formulas { get; }

        bool HasReference { get; }

        GlobalParameterDataType ValueType { get; }

        List<CaptionNamePair> Attributes { get; }

        ObjectFunctionViewData ObjFunctionViewData { get; set; }

        BaseCoreEntity GetObjectDefinition();

        UnitAndPrefix UnitAndPrefix { get; }

        object GetChildViewValue();
    }
}
