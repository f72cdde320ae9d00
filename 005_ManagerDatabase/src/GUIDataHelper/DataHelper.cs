/*
 * Defines where data is stored, where a dragged row lands, and the contract for one bindable table
 * row that carries its XML, caption, value, status, formulas and linked parent and child view
 * rows.
 */
using Manager.Util;
using System.Xml.Linq;
using System;
using System.Collections.Generic;
using InterLayer.Common.CommonSimpleNodes;
using Manager.Database.Rules;
using Manager.Database.StructureDefinition;
using Manager.Database.Attributes;
using Manager.Database.Autotests;

namespace Manager.Database.GUIDataHelper
{
    public enum DataStorageType
    {
        /// <summary>
        /// FileSystem is 0, so an unset DataStorageType field means file system storage.
        /// </summary>
        FileSystem,
        Cloud,
        None,
        // Names under which the windows use the local file system.
        Local = FileSystem,
        /// <summary>
        /// Each alias has FileSystem's value, so a parsed "Local" or "File" compares equal to
        /// FileSystem, and ToString on that value may return any of these names.
        /// </summary>
        LocalDB = FileSystem,
        Computer = FileSystem,
        File = FileSystem,
    }

    /// <summary>
    /// None is 0, so a default-initialized direction means no drop position.
    /// </summary>
    public enum DragDropDirection
    {
        None,
        Before,
        After,
        AsChild
    }

    /// <summary>
    /// Property-change notices let bound grids refresh when a row's values change.
    /// </summary>
    public interface ITableRowData : System.ComponentModel.INotifyPropertyChanged
    {
        XElement Xml { get; set; }

        string Name { get; set; }

        string Caption { get; set; }

        string Description { get;}

        string ObjectPresenter { get; set; }

        string Category { get; }

        DataHelper.CategoryIndex CategoryIndex { get; set; }

        /// <summary>
        /// The child and parent view values are rows of this same contract, so rows can be linked
        /// to each other.
        /// </summary>
        ITableRowData ChildViewValue { get; set; }

        ITableRowData ParentViewValue { get; set; }

        bool HasReference { get; set; }

        InterLayer.Common.Statuses.GeneralStatusWraper Status { get; set; }

        Manager.Util.CaptionObjectPair Value { get; set; }

        bool Visible { get; }

        bool Available { get; set; }

        List<InterLayer.BaseClasses.Formulas.DataDisplayFormula> Formulas { get; set; }

        int ValueType { get; }

        int ObjectId { get; }

        Interfaces.IBaseObject BaseObject { get; set; }

        SimpleNodes Values { get; }

        void SetChildViewValue(IEnumerable<XElement> enumerable);
    }

}
