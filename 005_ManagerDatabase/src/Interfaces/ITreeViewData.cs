/*
 * Contract for one node of a tree view backed by an XML element. Each node has an Id and a
 * ParentID, owner links and a Children list, so the tree can be walked both up and down. It also
 * tracks status, sort order, attachments, reports, and loading, empty and modified flags, and can
 * rebuild or export its XML.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Manager.Database.GUIDataHelper;
using InterLayer.Common.Statuses;
using InterLayer.Common.CommonSimpleNodes;
using System.ComponentModel;

namespace Manager.Database.Interfaces
{
    public interface ITreeViewData : INotifyPropertyChanged, IDisposable
    {
        XElement Element { get; set; }

        GeneralStatusWraper Status { get; set; }

        string Name { get; set; }

        string Id { get; set; }

        string ParentID { get; set; }

        string OriginalId { get; set; }

        string BaseId { get; set; }

        int ObjectID { get; set; }

        string ObjectPresenter { get; }

        string Comment { get; set; }

        int SortIndex { get; set; }

        bool IsLoading { get; set; }

        bool IsEmpty { get; }

        bool IsModified { get; set; }

        BindingList<string> Attachments { get; set; }

        BindingList<string> Reports { get; set; }

        bool HasAttachments { get; set; }

        bool HasReports { get; set; }

        /// <summary>
        /// Being a byte, the index ranges from 0 to 255.
        /// </summary>
        byte AttachmentImageIndex { get; set; }

        bool HavingInstrumentData { get; }

        bool IsMeasurementType { get; }

        ITreeViewData DataOwner { get; set; }

        ITreeViewData ObjectOwner { get; set; }

        List<ITreeViewData> Children { get; set; }

        void CreateXMLElement();

        string GetDetailsForHoveredNode();

        Instruments GetInstrumentInfo();

        UserData GetUserData();

        bool CheckIsVirtualInstument();

        int ObjectOrder { get; }

        /// <summary>
        /// Takes another node of this same contract as its source.
        /// </summary>
        void Update(ITreeViewData tVDStructureObject);

        XElement ToXML();
    }
}
