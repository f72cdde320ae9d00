using Manager.Util;
using System.Xml.Linq;
using System;
using System.Collections.Generic;
using InterLayer.Common.CommonSimpleNodes;
using InterLayer.Common.GlobalDataUnits;
using InterLayer.Common.GlobalDataInstrument;
using static ResourceDealer.ResourceDealer;
using InterLayer.Common.GlobalAttributes;
using Manager.Database.Rules;
using Manager.Database.StructureDefinition;
using InterLayer.Common.GlobalMeasure;
using Manager.Database.Attributes;
using Manager.Database.Autotests;
using InterLayer.Common.GlobalDataHint;
using InterLayer.Common.GlobalDataHints;

namespace Manager.Database.GUIDataHelper
{
    /// <summary>
    /// None is last, so it is the highest ordinal rather than the default zero; FileSystem is the
    /// default value.
    /// </summary>
    public enum DataStorageType
    {
        FileSystem,
        Cloud,
        None,
        // Names under which the windows use the local file system.
        Local = FileSystem,
        LocalDB = FileSystem,
        Computer = FileSystem,
        File = FileSystem,
    }

    public enum DragDropDirection
    {
        None,
        Before,
        After
    }

    /// <summary>
    /// Row shown in a table grid; it raises PropertyChanged so bound controls refresh when a
    /// property is set.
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

        /// <summary>
        /// Fills the child view from the given XML elements.
        /// </summary>
        void SetChildViewValue(IEnumerable<XElement> enumerable);
    }

    /// <summary>
    /// Attribute skips the runtime security stack walk on each native call.
    /// </summary>
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static class SafeNativeMethods
    {
        /// <summary>
        /// Natural string ordering from the Windows shell, so embedded digits compare by numeric
        /// value, for example "Item2" sorts before "Item10". Returns negative, zero or positive
        /// like a normal comparer.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("shlwapi.dll", EntryPoint = "StrCmpLogicalW", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern int StrCmpLogicalW(String psz1, String psz2);
    }
}
