/*
 * Contract for a bindable object that raises property-change notices and must be disposed; it
 * holds its tree-node info, row data sets, bound row values and child objects, and converts itself
 * to XML.
 */
using Manager.Database.GUIDataHelper;
using System;
using System.Xml.Linq;
using InterLayer.Common.Statuses;
using System.ComponentModel;
using Manager.Database.DataSets;

namespace Manager.Database.Interfaces
{
    public interface IBaseObject : INotifyPropertyChanged, IDisposable
    {
        string FunctionPath { get; set; }

        ITreeViewData TreeVieeDataInfo { get; set; }

        ListTableRowData RowDataSets { get; set; }

        BindingList<Manager.Database.DataSets.IRowObject> Values { get; set; }

        /// <summary>
        /// The items are of this same contract, so objects can nest into a tree.
        /// </summary>
        BindingList<IBaseObject> BaseObjectList { get; set; }

        string UniqueId { get; set; }

        string Name { get; }

        Object Value { get; set; }

        GeneralStatusWraper Status { get; set; }

        string Comment { get; set; }

        bool IsLoading { get; set; }

        bool IsNew { get; set; }

        XElement ToXML();

        void CalculateFormulas();
    }
}
