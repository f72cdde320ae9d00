/*
 * Loads a project from a zip archive into a flat, bindable list of tree nodes: autotests,
 * measurements, structure objects, inspections and custom inspections. SetDataSource opens the
 * archive and parses its first .padf entry. It checks the CRC and file owner, then fills the
 * header, instruments, users and nodes while IsLoading keeps list changes from marking the project
 * modified. Add, AddNew, AddRelocate and FillListWithNewItems turn XElements into nodes, either
 * keeping the ids in the XML or issuing new keys and clearing results. The range, merge and
 * download methods use a map from source ids to ids in this list so that children find their
 * re-created parents. Save and SaveAs rebuild the XML with ToXML, stamp a new CRC and write the
 * entry back into the archive.
 */
using Ionic.Crc;
using InterLayer.Core;
using InterLayer.Measurements.DataSets.Measurement;
using Ionic.Zip;
using Manager.Database.Interfaces;
using Manager.Database.Parser;
using Manager.Util;
using Manager.Util.Exceptions;
using Manager.WindowsComponents;
using IxvoTro.StructureTranslator;
using Ion.Cloud.Service.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using InterLayer.Common.Statuses;
using InterLayer.LanguageSupport;
using IxvoTro.StructureTranslator.Models;
using ResourceDealer.Properties;
using Manager.AppUtility;
using InterLayer.Instruments;

namespace Manager.Database.GUIDataHelper
{
    /// <summary>
    /// Nodes are held flat. The hierarchy exists only through each node's ParentID string, with
    /// "-1" used for top-level structure objects, and parents are found by a linear FirstOrDefault
    /// search on Id.
    /// </summary>
    public class ListTreeViewData : BindingList<ITreeViewData>,INotifyPropertyChanged,IDisposable, ICloudDataSourceFile
    {
        #region NotifyPropertyChanged
        /// <summary>
        /// Raised only by the IsLoading and Name setters, each time they are assigned, even when
        /// the value does not change.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        /// <summary>
        /// Read once from DealerSpecificPropertiesBase.Current when the list is created.
        /// SetDataSource uses it for the file-owner, OEM and region checks.
        /// </summary>
        protected DealerSpecificPropertiesBase DealerSpecificProperties = DealerSpecificPropertiesBase.Current;

        #region Property
        /// <summary>
        /// While true, OnListChanged neither sets Modified nor forwards ListChanged. Bulk loads and
        /// merges set it so that they appear as one silent change.
        /// </summary>
        private bool isLoading = false;
        /// <summary>
        /// ModifiedChanged and ModifingChanged pass the new bool value as the sender, not this
        /// list. SelectedElementChanged passes the selected node.
        /// </summary>
        public event EventHandler ModifiedChanged;
        public event EventHandler ModifingChanged;
        public event EventHandler SelectedElementChanged;

        /// <summary>
        /// Stays false in this class. While it is false, SetDataSource rejects any file whose owner
        /// OEM differs from the dealer's OEM.
        /// </summary>
        private bool isDemo = false;
        /// <summary>
        /// Replaced by the archive passed to SetDataSource. Save, SaveAs, CalculateCRC and Dispose
        /// all work through this object.
        /// </summary>
        private ZipFileInfo fileArchiveInfo = new ZipFileInfo();
        public DataStorageType DataStorageType { get; set; } = DataStorageType.None;

        /// <summary>
        /// What happened while the project's data was taken in (a download writes here).
        /// </summary>
        public List<LogMessage> Log { get; } = new List<LogMessage>();

        private Header header;
        /// <summary>
        /// Holds the parsed XDocument and its sections. ToXML copies MetaDatas and XData from here,
        /// and the instrument and user XML helpers rewrite XInstruments and XUsers.
        /// </summary>
        private XDataSource xdatasource = new XDataSource();
        public bool IsLoading
        {
            get { return isLoading; }
            set
            {
                isLoading = value;
                OnPropertyChanged("IsLoading");
            }
        }

        public ZipFileInfo FileArchiveInfo
        {
            get { return fileArchiveInfo; }
            set { fileArchiveInfo = value; }
        }

        public Header Header
        {
            get { return header; }
            set { header = value; }
        }

        public CloudFileInformation CloudFileInfo { get; set; }
        #endregion property

        #region properties for interface ITreeviewdata
        public XDataSource XDataSource
        {
            get { return xdatasource; }
            set { xdatasource = value; }
        }

        private ITreeViewData selectedElement;
        /// <summary>
        /// The setter raises SelectedElementChanged on every assignment, including a repeat of the
        /// same node or null.
        /// </summary>
        public ITreeViewData SelectedElement
        {
            get { return selectedElement; }
            set
            {
                selectedElement = value;
                OnSelectedElementChanged(EventArgs.Empty);
            }
        }
        private void OnSelectedElementChanged(EventArgs e)
        {
            SelectedElementChanged?.Invoke(SelectedElement, e);
        }

        private string name;
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                OnPropertyChanged("Name");
            }
        }
        #endregion properties for interface ITreeviewdata

        #region Data Sources

        private Instruments instruments = new Instruments();
        public Instruments Instruments
        {
            get { return instruments; }
            set { instruments = value; }
        }
        private Users users = new Users();
        public Users Users
        {
            get { return users; }
            set { users = value; }
        }
        (bool Broken, string InstrumentId) isInstrumentIdsBroken = (false, null);
        public (bool Broken, string InstrumentId) IsInstrumentIdsBroken
        {
            get { return isInstrumentIdsBroken; }
            set { isInstrumentIdsBroken = value; }
        }

        /// <summary>
        /// Starts as true. SetDataSource loads with IsLoading set, so OnListChanged never clears
        /// it. A freshly loaded list therefore still reports Modified until a caller sets it to
        /// false.
        /// </summary>
        private bool modified = true;
        public bool Modified
        {
            get { return modified; }
            set
            {
                modified = value;
                OnModifiedChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Modified, under the name the project windows use.
        /// </summary>
        public bool IsDirty
        {
            get { return Modified; }
            set { Modified = value; }
        }

        /// <summary>
        /// Forwards subscriptions straight to ModifiedChanged, so both event names share one
        /// invocation list and fire together on every Modified assignment.
        /// </summary>
        public event EventHandler IsDirtyChanged
        {
            add { ModifiedChanged += value; }
            remove { ModifiedChanged -= value; }
        }

        private void OnModifiedChanged(EventArgs e)
        {
            ModifiedChanged?.Invoke(Modified, e);
        }

        /// <summary>
        /// Changed only by callers. The setter raises ModifingChanged on every assignment.
        /// </summary>
        private bool modifing = false;
        public bool Modifing
        {
            get { return modifing; }
            set
            {
                modifing = value;
                OnModifingChanged(EventArgs.Empty);
            }
        }

        private void OnModifingChanged(EventArgs e)
        {
            ModifingChanged?.Invoke(Modifing, e);
        }

        /// <summary>
        /// Shared by MergeRange, ChekAllMergeRange and FindAndUpdateMergeNode during one merge. It
        /// maps a node id from the source tree to the id of the matching node in this list, and
        /// MergeRange clears it at the start of each merge.
        /// </summary>
        private Dictionary<string, string> ids = new Dictionary<string, string>();
        #endregion

        #region constructor & destroyer

        public ListTreeViewData() : base()
        {
        }

        /// <summary>
        /// Loads the archive right away. A failure to open the zip surfaces as a plain Exception,
        /// and a failure while reading or parsing surfaces as a MessageBoxException.
        /// </summary>
        public ListTreeViewData(ZipFileInfo zfi) : this()
        {
            SetDataSource(zfi);
        }
        #endregion

        #region "methods"
        /// <summary>
        /// Each item goes through Add, so each one raises ListChanged and sets Modified unless
        /// IsLoading is true.
        /// </summary>
        public void AddRange(IEnumerable<ITreeViewData> list)
        {
            foreach (var item in list)
            {
                this.Add(item);
            }
        }

        /// <summary>
        /// Copies nodes from another list under parent. The list must be ordered parents before
        /// children, because each node's parent is looked up by its source ParentID in a map that
        /// holds only the first item's ParentID and the items already copied. Example: items [SO a
        /// with parent p0, M b with parent a] under P. The map starts as {p0 → P.Id}. Node a is
        /// added under P and stored as a → its id, so b then resolves its parent to the new a. An
        /// empty list throws on list[0].
        /// </summary>
        public ITreeViewData AddNewRange(
            ITreeViewData parent, 
            ListTreeViewData list, 
            HashSet<string> alreadyExistsResultIds,
            bool pasteMeasurements)
        {
            bool newRecord = true;
            Dictionary<string, string> ids = new Dictionary<string, string>();  //<staro ID (iz prenosenja), novo ID> 
            ids.Add(list[0].ParentID, parent.Id);
            ITreeViewData result=null;
            foreach (var data in list)
            {
                // A skipped measurement never enters the id map. Any later item whose parent it
                // was makes the ids lookup throw KeyNotFoundException.
                if (pasteMeasurements == false && data.GetType() == typeof(TVDMeasurement))
                    continue;
                Instruments instr = data.GetInstrumentInfo();
                Instruments thisInstruments = Instruments;
                // Only instruments whose GuId is not yet in this list are appended, so instruments
                // shared between nodes are stored once.
                if (instr != null)
                    Instruments.AddRange(instr.Where(a => Instruments.All(x => x.GuId != a.GuId)));

                // An id that already exists in the target becomes a collision. That node gets a
                // fresh key, and the same flag tells Add to strip its results. Nodes not in the
                // set keep their source ids and their results.
                newRecord = alreadyExistsResultIds.Contains(data.Id);
                ITreeViewData newTV = this.Add(data.Element, this.FirstOrDefault(x => x.Id == ids[data.ParentID]), newRecord);
                if(result == null)
                {
                    result = newTV;
                }
                if (newRecord)
                {
                    newTV.Id = DatabaseUtils.GetUniqueKey();
                }
                // The map records the source id against whatever id the new node ended up with, so
                // the node's children attach to the copy. A duplicate source id throws
                // ArgumentException here.
                ids.Add(data.Id, newTV.Id);
            }
            return result;
        }

        /// <summary>
        /// Works like AddNewRange but accepts any sequence and returns null when it is empty. It
        /// places nodes through AddRelocate, so structure objects and inspections always get fresh
        /// keys from AddNew. Autotests and measurements keep their XML ids unless they collide with
        /// alreadyExistsResultIds.
        /// </summary>
        public ITreeViewData AddNewRangeRelocate(
            ITreeViewData parent,
            IEnumerable<ITreeViewData> list,
            HashSet<string> alreadyExistsResultIds,
            bool pasteMeasurements)
        {

            if (!list.Any())
                return null;
            bool newRecord = true;
            Dictionary<string, string> ids = new Dictionary<string, string>();  //<staro ID (iz prenosenja), novo ID> 
            ids.Add(list.First().ParentID, parent.Id);
            ITreeViewData result=null;
            foreach (var data in list)
            {
                if (pasteMeasurements == false && data.GetType() == typeof(TVDMeasurement))
                    continue;
                Instruments instr = data.GetInstrumentInfo();
                Instruments thisInstruments = Instruments;
                if (instr != null)
                {
                    IEnumerable<Instrument> list2 = instr?.Where(a => Instruments.All(x => x.GuId != a.GuId));
                    Instruments.AddRange(list2);
                }

                newRecord = alreadyExistsResultIds.Contains(data.Id);
                ITreeViewData newTV = this.AddRelocate(data.Element, this.FirstOrDefault(x => x.Id == ids[data.ParentID]), newRecord);
                if (result == null)
                {
                    result = newTV;
                }
                if (newRecord)
                {
                    newTV.Id = DatabaseUtils.GetUniqueKey();
                }
                ids.Add(data.Id, newTV.Id);
            }
            return result;
        }

        /// <summary>
        /// With keepExisting, a node that this list already holds (the same Id) stays as it is;
        /// otherwise it takes the source's data and place.
        /// </summary>
        public ITreeViewData MergeRange(ITreeViewData parent,ListTreeViewData sourceListTVD, RecursiveTreeViewdataCollection list, bool pasteMeasurements, bool keepExisting = false)
        {
            // Returns null when there is nothing to merge. A non-null collection with an empty
            // List still throws at First when a parent is given.
            if (list == null)
                return null;
            try
            {
                // Keeps the whole merge silent and unmarked. The finally block turns IsLoading off
                // even when a step throws, but Modified is not set afterwards. Per-node
                // notification goes through ElementMerged instead.
                IsLoading = true;
                // Stored in a field because FindAndUpdateMergeNode, which reads it, is also
                // reached through the recursive ChekAllMergeRange.
                this.keepExisting = keepExisting;
                ITreeViewData desiredAddedElement =null;
                this.ids.Clear();  //<staro ID (iz prenosenja), novo ID> 
                if (parent != null)
                {
                    // With a parent, the first top-level item's source ParentID maps to parent.Id,
                    // so top-level nodes land under it. Without a parent, top-level items with an
                    // unmapped ParentID are added with no parent, which only structure objects
                    // accept.
                    this.ids.Add(list.List.First().iTVD.ParentID, parent.Id);
                }
                foreach (RecursiveTreeViewData item in list.List)
                {
                    FindAndUpdateMergeNode(pasteMeasurements, item);
                    // The top-level node is mapped to its own id, on the assumption that it kept
                    // its source id. Its children need this entry to resolve their parent. A
                    // repeated top-level id throws ArgumentException.
                    this.ids.Add(item.iTVD.Id, item.iTVD.Id);
                    // The value kept is the first node handled among the first top-level item's
                    // direct children, not the top-level item itself. If that item has no
                    // children, the next top-level item's first child is used, and so on.
                    ITreeViewData newItem = ChekAllMergeRange(item, pasteMeasurements);
                    if (desiredAddedElement == null)
                    {
                        desiredAddedElement = newItem;
                    }
                    // Only the top-level item's own Attachments are passed. The archive of the
                    // source list is read and the archive of this list receives the copies.
                    ListTreeViewDataHelper.CopyAttachments(sourceListTVD.FileArchiveInfo, this.FileArchiveInfo, item.iTVD.Attachments);

                }

                return desiredAddedElement;
            }
            finally
            {
                IsLoading = false;
            }
        }


        /// <summary>
        /// Walks the children depth-first. The result of each FindAndUpdateMergeNode call arrives
        /// through the foundItem field, so it has to be read right after the call and before the
        /// recursion overwrites it. Returns the node handled for the first child, or null when
        /// there are no children.
        /// </summary>
        private ITreeViewData ChekAllMergeRange(RecursiveTreeViewData list, bool pasteMeasurements)
        {

            ITreeViewData firstAdded = null;

            foreach (RecursiveTreeViewData item in list.Children)
            {
                FindAndUpdateMergeNode(pasteMeasurements, item);
                if (firstAdded == null)
                    firstAdded = foundItem;

                // Maps the child's source id to the id it has in this list, so the child's own
                // children find it as their parent.
                if (foundItem != null)
                    this.ids.Add(item.iTVD.Id, foundItem.Id);
                // Children of an autotest are not visited, because Add on an autotest element
                // already creates nodes for the measurements inside it.
                if (!(item.iTVD is TVDAutotest))
                {
                    ChekAllMergeRange(item, pasteMeasurements);
                }
            }
            return firstAdded;
        }

        /// <summary>
        /// Raised once for each node FindAndUpdateMergeNode handles, whether that node was updated
        /// or newly added. It fires even while IsLoading suppresses ListChanged.
        /// </summary>
        public event EventHandler ElementMerged;
        ITreeViewData foundItem;
        bool keepExisting;
        /// <summary>
        /// Merges one source node. It skips measurements when they are not pasted and merges
        /// instruments and users by GuId. A node with the same Id is updated and re-parented unless
        /// keepExisting is set. Otherwise a new node is added under the mapped parent, or at top
        /// level when the parent is unmapped. The node updated or added is left in foundItem.
        /// </summary>
        private void FindAndUpdateMergeNode(bool pasteMeasurements, RecursiveTreeViewData recursiveTVD)
        {
            if (pasteMeasurements == false && recursiveTVD.iTVD.IsMeasurementType)
            {
                return;
            }
            Instruments instr = recursiveTVD.iTVD.GetInstrumentInfo();
            Instruments thisInstrumentList = this.Instruments;
            // The filter is lazy and compares against the list as it stands when AddRange
            // enumerates it. A node with no instrument info gives null and adds nothing.
            var newInstruments = instr?.Where(a => thisInstrumentList.All(x => x.GuId != a.GuId));
            if (newInstruments != null)
                this.Instruments.AddRange(newInstruments);
            var datauser = recursiveTVD.iTVD.GetUserData();
            if (datauser != null && this.Users.All(userData => userData.GuId != datauser.GuId))
                this.Users.Add(datauser);

            foundItem = this.FirstOrDefault(treeData => treeData.Id.Equals(recursiveTVD.iTVD.Id));
            if (foundItem != null)
            {
                if (!keepExisting)
                    foundItem.Update(recursiveTVD.iTVD);
                // The parent is moved only when the source parent id has been mapped. If the
                // mapped id is not in this list, ParentID becomes null.
                if (!keepExisting && ids.Any(item => item.Key == recursiveTVD.iTVD.ParentID))
                {
                    ITreeViewData updatedParent = this.FirstOrDefault(treeData => treeData.Id.Equals(ids[recursiveTVD.iTVD.ParentID]));
                    foundItem.ParentID = updatedParent == null ? null : updatedParent.Id;
                }
            }
            else
            {

                // Another node already has this incoming id as its BaseId. A new node is still
                // added, with no check that its parent is mapped, so an unmapped ParentID throws
                // KeyNotFoundException here.
                if (this.FirstOrDefault(treeData => treeData.BaseId != null && treeData.BaseId.Equals(recursiveTVD.iTVD.Id)) != null)
                {
                    this.foundItem = this.Add(recursiveTVD.iTVD.Element,
                        this.FirstOrDefault(treeData => treeData.Id == ids[recursiveTVD.iTVD.ParentID]), false);
                }
                else
                {
                    if (ids.Keys.Contains(recursiveTVD.iTVD.ParentID))
                    {
                        var foundParent = this.FirstOrDefault(treeData => treeData.Id == ids[recursiveTVD.iTVD.ParentID]);
                        this.foundItem = this.Add(recursiveTVD.iTVD.Element,
                            this.FirstOrDefault(treeData => treeData.Id == ids[recursiveTVD.iTVD.ParentID]), false);
                    }
                    else
                    {
                        // A null parent is accepted only by structure objects. For the other node
                        // kinds, Add reads parentObject.Id and throws.
                        this.foundItem = this.Add(recursiveTVD.iTVD.Element, null, false);
                    }

                    // Removes an empty node whose Id equals the new node's BaseId, together with
                    // its descendants. Example: a new node with BaseId "B1" removes an empty node
                    // with Id "B1". A null BaseId never compares equal, so nothing is removed.
                    var existsItem = this.FirstOrDefault(treeData => string.CompareOrdinal(treeData.Id ?? string.Empty, foundItem?.BaseId) == 0 && treeData.IsEmpty);
                    if (existsItem != null)
                        RemoveWithChildren(existsItem);
                }
            }

            ElementMerged?.Invoke(this, new ElementMergedEventArgs { ElementToAdd = foundItem });

        }

        /// <summary>
        /// Removes the children before the node, depth-first. The children are copied with ToList
        /// before recursing, because removing from this list while enumerating it would break the
        /// enumeration. Every node is expected to have a non-null ParentID, since Equals is called
        /// on it.
        /// </summary>
        private void RemoveWithChildren(ITreeViewData existsItem)
        {
            var children = this.Where(x => x.ParentID.Equals(existsItem.Id)).ToList();
            foreach (var item in children)
                RemoveWithChildren(item);
            this.Remove(existsItem);
        }

        /// <summary>
        /// Take structureObject and measurements from one list (copied new list of meas from certain structureObject)
        /// and add one after another to the existing ListTreeViewData 
        /// </summary>
        /// <returns></returns>
        public IEnumerable<ITreeViewData> AddNewRangeAsNew(ITreeViewData parent,IEnumerable<ITreeViewData> list, HashSet<string> alreadyExistsResultIds, bool pasteMeasurements)         {
            // Unlike the other range methods, the map holds the new parent objects rather than
            // ids, and every node goes through AddNew, so every node gets a fresh key anyway. An
            // empty sequence throws at First.
            Dictionary<string, ITreeViewData> ids = new Dictionary<string, ITreeViewData>() { { list.First().ParentID , parent } };  //<staro ID (iz prenosenja), novo ID> 

            List<ITreeViewData> addedTvd = new List<ITreeViewData>();
            foreach (var data in list)
            {
                // The double negation keeps every item except measurements when pasteMeasurements
                // is false.
                if ((pasteMeasurements == false && data.IsMeasurementType)==false)
                {
                    Instruments instr = data.GetInstrumentInfo();
                    Instruments thisInstruments = Instruments;
                    var addInstrumentConditionfdfd = instr?.Where(a => Instruments.All(x => x.GuId != a.GuId));
                    // Since instr is non-null here, the filter is never null, so instruments are
                    // added only when at least one new GuId exists. Count runs the lazy query once
                    // and AddRange runs it again.
                    if (instr != null && (addInstrumentConditionfdfd == null || addInstrumentConditionfdfd.Count() != 0))
                    {
                        Instruments.AddRange(addInstrumentConditionfdfd);
                    }
                    bool newRecord = alreadyExistsResultIds.Contains(data.Id);
                    ITreeViewData newTV = this.AddNew(data.Element, ids[data.ParentID], true);
                    // Each new node is inserted at the front, so the returned list is in reverse
                    // order of processing.
                    addedTvd.Insert(0, newTV);
                    if (newRecord)
                    {
                        newTV.Id = DatabaseUtils.GetUniqueKey();
                    }
                    ids.Add(data.Id, newTV);
                }
            }

            return addedTvd;
        }

        /// <summary>
        /// Builds one node from an XML element according to its local name and appends it. The node
        /// keeps the id written in the XML. Every kind except a structure object needs a non-null
        /// parentObject. A required child element that is absent, such as the header name of an
        /// autotest, throws NullReferenceException.
        /// </summary>
        public ITreeViewData Add(XElement xElement, ITreeViewData parentObject, bool removeResultsdTag = false)
           
        {
            try
            {
                TVDAutotest ata;

                switch (xElement.Name.LocalName)
                {
                    case TVD.AT:
                        ata = new TVDAutotest();
                        ata.Id = (string)xElement.Attribute(MStructure.Id.StringValue);
                        ata.ParentID = parentObject.Id;
                        ata.BaseId = (string)xElement.Element(MStructure.BaseID.StringValue);
                        ata.Name = (string)xElement.Element(MStructure.AT_Header.StringValue).Element(MStructure.Name.StringValue);
                        ata.ObjectOwner = parentObject;
                        if (xElement.Element(MStructure.InstrumentGuid.StringValue) != null)
                        {
                            ata.Instruments = GetInstrumentData(xElement);
                        }
                        if (xElement.Element(MStructure.UserGuid.StringValue) != null)
                        {
                            ata.User = GetUserData(xElement.Element(MStructure.UserGuid.StringValue));
                        }

                        ata.Status = InterlayerUtils.GetGeneralStatus(xElement.Element(MStructure.Status.StringValue));
                        // The autotest stores a copy of its element. Its measurement children are
                        // created from the source element, so their nodes hold elements outside
                        // that copy.
                        ata.Element = new XElement(xElement);
                        ata.IsLoading = false;
                        this.Add(ata);
                        // Takes only measurements whose nearest Autotest ancestor is this element.
                        // Measurements of a nested autotest are therefore not attached to this one
                        // a second time.
                        foreach (XElement el in xElement.Descendants(MStructure.Measurements.StringValue).Where(m => m.Ancestors(MStructure.Autotest.StringValue).FirstOrDefault() == xElement).Elements())
                        {
                            Add(el, ata,removeResultsdTag).ObjectOwner = ata;
                        }
                        return ata;
                    case TVD.M:
                        TVDMeasurement meas = new TVDMeasurement();
                        meas.Id = (string)xElement.Attribute(MStructure.Id.StringValue);
                        meas.ParentID = parentObject.Id;
                        meas.BaseId = (string)xElement.Element(MStructure.BaseID.StringValue);
                        meas.ObjectOwner = parentObject;
                        // int.Parse throws when the measurement id is missing or not numeric. The
                        // id must also be known to InterLayer, whose Caption becomes the name.
                        meas.ObjectID = int.Parse(xElement.Element(MStructure.MeasurementID.StringValue).Value);
                        meas.Name = InterLayer.InterLayer.IntLayer.Measurements.GetById(meas.ObjectID).Caption;
                        meas.Comment = (string)xElement.Element(MStructure.Comment.StringValue);
                        // The measurement keeps the caller's element rather than a copy. The
                        // removals below therefore edit the caller's XML tree as well.
                        meas.Element = xElement;
                      
                        if (xElement.Element(MStructure.InstrumentGuid.StringValue) != null)
                        {
                            meas.Instruments = GetInstrumentData(xElement);
                        }
                        if (xElement.Element(MStructure.UserGuid.StringValue) != null)
                        {
                            meas.User = GetUserData(xElement.Element(MStructure.UserGuid.StringValue));
                        }
                        MXElement.RemoveDescendantByTagAndIdValue(meas.Element, MStructure.MeasurementParameter.StringValue,0);
                        meas.IsLoading = false;
                        // Whichever branch runs decides the final Instruments, replacing any value
                        // set above. With results stripped, the status is NotMeasured and the only
                        // instrument is the virtual one.
                        if (removeResultsdTag)
                        {
                            MXElement.RemoveTagAndInstrumentId(meas.Element, MStructure.Results.StringValue);
                            meas.Status = new GeneralStatusWraper(GeneralStatus.NotMeasured);
                            meas.Instruments = GetInstrumentData(null);
                        }
                        else
                        {
                            meas.Status = InterlayerUtils.GetGeneralStatus(xElement.Element(MStructure.Status.StringValue));
                            meas.Instruments = GetInstrumentData(xElement);
                        }
                        this.Add(meas);
                        return meas;
                    case TVD.SO:
                        TVDStructureObject StrObj = new TVDStructureObject()
                        {
                            Element = new XElement(xElement),
                            Id = xElement.Attribute(MStructure.Id.StringValue).Value,
                            Name = xElement.Element(MStructure.Name.StringValue).Value,
                            ObjectID = Int32.Parse(xElement.Element(MStructure.ObjectID.StringValue).Value),
                            Comment = (string)xElement.Element(MStructure.Comment.StringValue)
                        };
                        // The copy loses its Measurements content, because measurements live as
                        // separate nodes in this list.
                        if (StrObj.Element.Element(MStructure.Measurements.StringValue) != null)
                            StrObj.Element.Element(MStructure.Measurements.StringValue).RemoveAll();
                        if (xElement.Element(MStructure.Attachments.StringValue) != null)
                            StrObj.HasAttachments = xElement.Element(MStructure.Attachments.StringValue).HasElements;
                        StrObj.IsLoading = false;

                        // ObjectID 0 marks a top-level structure object, whose ParentID is "-1"
                        // whatever parent is given. A null parent also gives "-1".
                        if (parentObject != null)
                            StrObj.ParentID = (StrObj.ObjectID == 0) ? "-1" : parentObject.Id;
                        else
                            StrObj.ParentID = "-1";
                        this.Add(StrObj);
                        return StrObj;

                    // An inspection always receives Instruments, falling back to the single
                    // virtual instrument when the element names none.
                    case TVD.IT:
                    #region Inspection
                        TVDInspection inspect = new TVDInspection();
                        inspect.Id = (string)xElement.Attribute(MStructure.Id.StringValue);
                        inspect.ParentID = parentObject.Id;
                        inspect.BaseId = (string)xElement.Element(MStructure.BaseID.StringValue);
                        inspect.ObjectOwner = parentObject;
                        inspect.ObjectID = int.Parse(xElement.Element(MStructure.IT_ObjectID.StringValue).Value);
                        inspect.Name = InterLayer.InterLayer.IntLayer.Inspections.GetById(inspect.ObjectID).Caption;
                        inspect.Status = InterlayerUtils.GetGeneralStatus(xElement.Element(MStructure.Status.StringValue));
                        inspect.Comment = (string)xElement.Element(MStructure.Comment.StringValue);
                        inspect.Element = new XElement(xElement);
                        if(xElement.Element(MStructure.InstrumentGuid.StringValue) != null)
                        {
                            inspect.Instruments = GetInstrumentData(xElement);
                        }
                        else
                        {
                            inspect.Instruments = GetInstrumentData(null);
                        }
                        if (xElement.Element(MStructure.UserGuid.StringValue) != null)
                        {
                            inspect.User = GetUserData(xElement.Element(MStructure.UserGuid.StringValue));
                        }
                        inspect.IsLoading = false;
                        this.Add(inspect);
                        return inspect;
                        #endregion
                    case TVD.CIT:
                        #region CustomInspection
                        TVDCustomInspection cinspect = new TVDCustomInspection();
                        cinspect.Id = (string)xElement.Attribute(MStructure.Id.StringValue);
                        cinspect.ParentID = parentObject.Id;
                        cinspect.BaseId = (string)xElement.Element(MStructure.BaseID.StringValue);
                        cinspect.ObjectOwner = parentObject;
                        // A custom inspection takes its name from its own Name element instead of
                        // an InterLayer lookup.
                        cinspect.Name = (string)xElement.Element(MStructure.Name.StringValue);
                        cinspect.Status = InterlayerUtils.GetGeneralStatus(xElement.Element(MStructure.Status.StringValue));
                        cinspect.Comment = (string)xElement.Element(MStructure.Comment.StringValue);
                        cinspect.Element = new XElement(xElement);
                        if (xElement.Element(MStructure.InstrumentGuid.StringValue) != null)
                        {
                            cinspect.Instruments = this.GetInstrumentData(xElement);
                        }
                        else
                        {
                            cinspect.Instruments = GetInstrumentData(null);
                        }
                        if (xElement.Element(MStructure.UserGuid.StringValue) != null)
                        {
                            cinspect.User = GetUserData(xElement.Element(MStructure.UserGuid.StringValue));
                        }
                        cinspect.IsLoading = false;
                        this.Add(cinspect);
                        return cinspect;
                    #endregion
                    // Any element name other than the five node kinds is rejected.
                    default:
                        throw new Exception("Nepodprti XElement.Name pri dodajanju TreeViewData v Listo");


                }
            }
            catch(Exception e)
            {
                throw e;
            }
        }
        #endregion

        #region new methods
        /// <summary>
        /// ADDs XELEMENT to datasource
        /// </summary>
        /// <param name="xElement"></param>
        /// <param name="parentObject"></param>
        /// <param name="removeResultsdTag"></param>
        /// <returns></returns>
        public ITreeViewData AddRelocate(XElement xElement, ITreeViewData parentObject, bool removeResultsdTag = false)
        {
            try
            {
                switch (xElement.Name.LocalName)
                {
                    case TVD.AT:
                        return this.Add(xElement, parentObject, removeResultsdTag);
                    case TVD.M:
                        return this.Add(xElement, parentObject, removeResultsdTag); ;
                    case TVD.SO:
                        return this.AddNew(xElement, parentObject, removeResultsdTag);

                    case TVD.IT:
                        return this.AddNew(xElement, parentObject, removeResultsdTag);
                    case TVD.CIT:
                        return this.AddNew(xElement, parentObject, removeResultsdTag);
                    default:
                        throw new Exception("Nepodprti XElement.Name pri dodajanju TreeViewData v Listo");
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Creates a fresh copy of a node. Every kind gets a new unique key and a NotMeasured
        /// status. Every kind except a structure object has its Attachment elements removed and its
        /// BaseId first cleared, although inspections and custom inspections then take BaseId back
        /// from the XML. The autotest branch also places its measurements through Add with fresh id
        /// attributes.
        /// </summary>
        public ITreeViewData AddNew(XElement xElement, ITreeViewData parentObject, bool removeResultsdTag = false)
        {
            try
            {
                TVDAutotest ata;

                switch (xElement.Name.LocalName)
                {
                    case TVD.AT:
                        ata = new TVDAutotest();
                        ata.ObjectID = 0;
                        ata.Name = (string)xElement.Element(MStructure.AT_Header.StringValue).Element(MStructure.Name.StringValue);
                        ata.Comment = (string)xElement.Element(MStructure.Comment.StringValue);
                        ata.Element = new XElement(xElement);

                        ata.IsLoading = false;
                        ata.Status = new GeneralStatusWraper(GeneralStatus.NotMeasured);
                        ata.Id = DatabaseUtils.GetUniqueKey();
                        ata.ParentID = parentObject.Id;
                        ata.BaseId = "";
                        ata.ObjectOwner = parentObject;
                        //Pocisti autotest od na novo generiranih instrumentov in userjev
                        MXElement.RemoveDescendantByTag(ata.Element, MStructure.InstrumentGuid.StringValue);
                        MXElement.RemoveDescendantByTag(ata.Element, MStructure.Attachment.StringValue);
                        Add(ata);
                        // This covers every Measurements descendant of the copy, including those
                        // of nested autotests. Each child gets a new id attribute first, so the
                        // node that Add creates afterwards carries that new id and is parented to
                        // the new autotest.
                        foreach (XElement el in ata.Element.Descendants(MStructure.Measurements.StringValue).Elements())
                        {
                            el.Attribute(MStructure.Id.StringValue)?.SetValue(DatabaseUtils.GetUniqueKey());
                            //this removes inspections results so we wont send them to instrument
                            MXElement.RemoveTagAndInstrumentId(el, MStructure.Results.StringValue);
                            //this sets all baseTest values to not measured
                            if (el.Name.ToString().Equals(TVD.CIT))
                            {
                                // Every IB value in a custom inspection is reset to NotMeasured
                                // instead of being removed.
                                foreach (var isp in el.Descendants("IB"))
                                {
                                    isp.SetElementValue(MStructure.Value.StringValue, (int)GeneralStatus.NotMeasured);
                                }
                            }
                            else
                            {
                                MXElement.RemoveTagAndInstrumentId(el, MStructure.IT_BaseTests.StringValue);
                            }
                            // The child's Status element is set to NotMeasured only when it
                            // exists.
                            el.Element(MStructure.Status.StringValue)?.SetValue((int)GeneralStatus.NotMeasured);
                            // The child's results are cleared above. removeResultsdTag then also
                            // decides whether Add resets its status and instruments.
                            this.Add(el, ata, removeResultsdTag);
                        }
                        return ata;
                    case TVD.M:
                        TVDMeasurement meas = new TVDMeasurement();
                        meas.ObjectID = int.Parse(xElement.Element(MStructure.MeasurementID.StringValue).Value);
                        meas.Name = InterLayer.InterLayer.IntLayer.Measurements.GetById(meas.ObjectID).Caption;
                        meas.Comment = (string)xElement.Element(MStructure.Comment.StringValue);
                        meas.Element = new XElement(xElement);
                        meas.ObjectOwner = parentObject;
                        MXElement.RemoveDescendantByTagAndIdValue(meas.Element, MStructure.MeasurementParameter.StringValue,0);
                        XElement parent = null;
                        // Besides becoming a node, the copied measurement is appended under the
                        // parent's Measurements element, which is created when absent. This
                        // changes parentObject.Element.
                        if (parentObject.Element.Element(MStructure.Measurements.StringValue) != null)
                        {
                            parent = parentObject.Element.Element(MStructure.Measurements.StringValue);
                            parent.Add(meas.Element);
                        }
                        else 
                        {
                            parent = new XElement(MStructure.Measurements.StringValue);
                            parent.Add(meas.Element);
                            parentObject.Element.Add(parent);
                        }
                            
                        meas.IsLoading = false;
                        meas.Id = DatabaseUtils.GetUniqueKey();
                        meas.ParentID = parentObject.Id;
                        meas.BaseId = "";
                        MXElement.RemoveTagAndInstrumentId(meas.Element, MStructure.Results.StringValue);
                        MXElement.RemoveDescendantByTag(meas.Element, MStructure.Attachment.StringValue);
                        meas.Status = new GeneralStatusWraper(GeneralStatus.NotMeasured);
                        meas.Instruments = GetInstrumentData(null);
                        this.Add(meas);
                        return meas;
                    
                    case TVD.SO:


                        TVDStructureObject StrObj = new TVDStructureObject()
                        {
                            Element = new XElement(xElement),
                            Name = xElement.Element(MStructure.Name.StringValue).Value,
                            ObjectID = Int32.Parse(xElement.Element(MStructure.ObjectID.StringValue).Value),
                            Comment = (string)xElement.Element(MStructure.Comment.StringValue)

                        };
                        StrObj.IsLoading = false;
                        StrObj.Id = DatabaseUtils.GetUniqueKey(); ;
                        // A parentObject is needed only when ObjectID is non-zero. Unlike the
                        // other kinds, a structure object keeps its Attachment elements here, and
                        // HasAttachments reflects them.
                        StrObj.ParentID = (StrObj.ObjectID == 0) ? "-1" : parentObject.Id;
                        if (StrObj.Element.Element(MStructure.Attachments.StringValue) != null)
                            StrObj.HasAttachments = StrObj.Element.Element(MStructure.Attachments.StringValue).HasElements;

                        this.Add(StrObj);
                        return StrObj;

                    case TVD.IT:
                    #region Inspection
                        TVDInspection inspect = new TVDInspection();
                        inspect.Element = new XElement(xElement);
                        inspect.ObjectID = int.Parse(xElement.Element(MStructure.IT_ObjectID.StringValue).Value);
                        inspect.Name = InterLayer.InterLayer.IntLayer.Inspections.GetById(inspect.ObjectID).Caption;
                        inspect.Comment = (string)xElement.Element(MStructure.Comment.StringValue);
                        inspect.ParentID = parentObject.Id;
                        inspect.BaseId = "";
                        // The empty BaseId set just before is replaced by the element's BaseID
                        // text, which is null when that element is absent.
                        inspect.BaseId = (string)xElement.Element(MStructure.BaseID.StringValue);
                        inspect.ObjectOwner = parentObject;
                        if (xElement.Element(MStructure.InstrumentGuid.StringValue) != null)
                        {
                            inspect.Instruments = GetInstrumentData(xElement);
                        }
                        inspect.IsLoading = false;
                        inspect.Id = DatabaseUtils.GetUniqueKey();
                        MXElement.RemoveTagAndInstrumentId(inspect.Element, MStructure.IT_BaseTests.StringValue);
                        MXElement.RemoveDescendantByTag(inspect.Element, MStructure.Attachment.StringValue);


                        inspect.Status = new GeneralStatusWraper(GeneralStatus.NotMeasured);
                        // Any instruments read from the element above are replaced, so the copy
                        // ends with only the virtual instrument.
                        inspect.Instruments = GetInstrumentData(null);
                        this.Add(inspect);
                        return inspect;
                    #endregion
                    case TVD.CIT:
                        #region CustomInspection
                        TVDCustomInspection cinspect = new TVDCustomInspection();
                        cinspect.Element = new XElement(xElement);
                        // The object id of a custom inspection comes from its InspectionScope
                        // element. int.Parse throws if that element is absent or not numeric.
                        cinspect.ObjectID = int.Parse(xElement.Element(MStructure.InspectionScope.StringValue).Value);
                        cinspect.Name = xElement.Element(MStructure.Name.StringValue).Value;
                        cinspect.Comment = (string)xElement.Element(MStructure.Comment.StringValue);
                        cinspect.ParentID = parentObject.Id;
                        cinspect.BaseId = "";
                        cinspect.BaseId = (string)xElement.Element(MStructure.BaseID.StringValue);
                        cinspect.ObjectOwner = parentObject;
                        if (xElement.Element(MStructure.InstrumentGuid.StringValue) != null)
                        {
                            cinspect.Instruments = this.GetInstrumentData(xElement);
                        }
                        cinspect.IsLoading = false;
                        cinspect.Id = DatabaseUtils.GetUniqueKey();
                        MXElement.RemoveTagAndInstrumentId(cinspect.Element, MStructure.IT_BaseTests.StringValue);
                        MXElement.RemoveDescendantByTag(cinspect.Element, MStructure.Attachment.StringValue);


                        cinspect.Status = new GeneralStatusWraper(GeneralStatus.NotMeasured);
                        cinspect.Instruments = GetInstrumentData(null);
                        this.Add(cinspect);
                        return cinspect;
                    #endregion
                    default:
                        throw new Exception("Nepodprti XElement.Name pri dodajanju TreeViewData v Listo");


                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Take XElement, turn it into a list of new ITVD and add them
        /// to List<ITVD> for later processing
        /// </summary>
        /// <param name="list"></param>
        /// <param name="xElement"></param>
        /// <param name="parentObject"></param>
        /// <param name="removeResultsdTag"></param>
        /// <param name="createNewXElement"></param>
        /// <param name="generateNewKeys"></param>
        /// <param name="initiailizeParametersWithDefaults"></param>
        public void FillListWithNewItems(
            List<ITreeViewData> list, 
            XElement xElement,
            ITreeViewData parentObject,
            bool removeResultsdTag = false,
            bool createNewXElement = true,
            bool generateNewKeys = true,
            bool initiailizeParametersWithDefaults = false)
        {
            try
            {
                TVDAutotest ata;

                switch (xElement.Name.LocalName)
                {
                    case TVD.AT:
                        ata = new TVDAutotest();

                        ata.ObjectID = 0;
                        ata.Name = (string)xElement.Element(MStructure.AT_Header.StringValue).Element(MStructure.Name.StringValue);
                        ata.Comment = (string)xElement.Element(MStructure.Comment.StringValue);
                        ata.Element = new XElement(xElement);
                        ata.IsLoading = false;
                        ata.Status = new GeneralStatusWraper(GeneralStatus.NotMeasured);
                        if (generateNewKeys)
                        {
                            ata.Id = DatabaseUtils.GetUniqueKey();
                        }
                        else
                        {
                            ata.Id = ata.Element.Attribute(MStructure.Id.StringValue).Value;
                        }
                        ata.ParentID = parentObject.Id;
                        ata.BaseId = "";
                        ata.ObjectOwner = parentObject;

                        // The instruments are kept only if at least one is real. When all are
                        // virtual, the node keeps whatever Instruments it was created with.
                        var instruments = GetInstrumentData(xElement);
                        if (!instruments.All(x => x.IsVirtual))
                        {
                            ata.Instruments = instruments;
                        }

                        list.Add(ata);
                        // The children come from the autotest's copy and are passed with
                        // createNewXElement false. Their nodes therefore share elements inside
                        // that copy, and edits to a child also change the autotest's XML.
                        foreach (XElement el in ata.Element.Descendants(MStructure.Measurements.StringValue).Where(m => m.Ancestors(MStructure.Autotest.StringValue).FirstOrDefault() == ata.Element).Elements())
                        {
                            this.FillListWithNewItems(list, el, ata, removeResultsdTag, false, generateNewKeys,initiailizeParametersWithDefaults);
                        }
                        break;
                    case TVD.M:
                        TVDMeasurement meas = new TVDMeasurement();

                        meas.ObjectID = int.Parse(xElement.Element(MStructure.MeasurementID.StringValue).Value);
                        var measEntity = InterLayer.InterLayer.IntLayer.Measurements.GetById(meas.ObjectID);
                        meas.Name = measEntity.Caption;
                        meas.Comment = (string)xElement.Element(MStructure.Comment.StringValue);
                        if (createNewXElement)
                            meas.Element = new XElement(xElement);
                        else
                            meas.Element = xElement;

                        // For each parameter Value that is empty, the parameter's numeric Id
                        // selects a definition from ObjectFunctionViewData, and the first caption
                        // pair becomes its text. An Id that does not parse gives 0 and is still
                        // looked up, while -1 is skipped. A parameter without an Id attribute
                        // throws.
                        if (initiailizeParametersWithDefaults)
                        {
                            var mvv = new ObjectFunctionViewData(measEntity, true,AppUtility.Constants.CurrentRegion);
                            foreach (var baseTest in meas.Element.Descendants(MStructure.MeasurementParameter.StringValue))
                            {
                                foreach (var val in baseTest?.Descendants(MStructure.Value.StringValue))
                                {
                                    if (string.IsNullOrEmpty(val.Value))
                                    {
                                        int.TryParse(baseTest.Attributes(MStructure.Id.StringValue).FirstOrDefault().Value, out int id);
                                        if (id != -1)
                                        {
                                            var currentParameter = mvv.Values.OfType<MvvParameter>().FirstOrDefault(p => p.ObjectDefinitionId == id);
                                            CaptionNamePair pair = currentParameter?.Attributes?.FirstOrDefault();
                                            if (pair != null)
                                                val.SetValue(pair.ToString());
                                        }
                                    }
                                }
                            }
                            // Drops every parameter whose Values are all still empty. A parameter
                            // with no Value elements at all counts as all empty and is removed
                            // too.
                            meas.Element.Descendants(MStructure.MeasurementParameter.StringValue).Where(par=>par.Descendants(MStructure.Value.StringValue).All(value=> string.IsNullOrEmpty(value.Value))).Remove();
                        }
                        meas.ObjectOwner = parentObject;

                        if (xElement.Element(MStructure.InstrumentGuid.StringValue) != null)
                        {
                            meas.Instruments = GetInstrumentData(xElement);
                        }
                        // Runs after the defaults step, so a parameter with id 0 is removed even
                        // if it was just given a default.
                        MXElement.RemoveDescendantByTagAndIdValue(meas.Element, MStructure.MeasurementParameter.StringValue,0);
                        MXElement.RemoveDescendantByTag(meas.Element, MStructure.Attachment.StringValue);


                        meas.IsLoading = false;
                        
                        if (generateNewKeys)
                        {
                            meas.Id = DatabaseUtils.GetUniqueKey();
                        }
                        else
                        {
                            // With generateNewKeys false, the id attribute must exist or this
                            // throws.
                            meas.Id = meas.Element.Attribute(MStructure.Id.StringValue).Value;
                        }
                        meas.ParentID = parentObject.Id;
                        meas.BaseId = "";
                        MXElement.RemoveTagAndInstrumentId(meas.Element, MStructure.Results.StringValue);
                        meas.Status = new GeneralStatusWraper(GeneralStatus.NotMeasured);
                        // The instruments are read again from the source element, and if any is
                        // real they replace the value set above.
                        var instrument = GetInstrumentData(xElement);
                        if (!instrument.All(x => x.IsVirtual))
                        {
                            meas.Instruments = instrument;
                        }
                        list.Add(meas);
                        break;
                    case TVD.SO:

                        TVDStructureObject StrObj = new TVDStructureObject()
                        {
                            Element = new XElement(xElement),
                            Name = xElement.Element(MStructure.Name.StringValue).Value,
                            ObjectID = Int32.Parse(xElement.Element(MStructure.ObjectID.StringValue).Value),
                            Comment = (string)xElement.Element(MStructure.Comment.StringValue)
                        };
                        
                        StrObj.IsLoading = false;
                        if (generateNewKeys)
                        {
                            StrObj.Id = DatabaseUtils.GetUniqueKey();
                        }
                        else
                        {
                            StrObj.Id = StrObj.Element.Attribute(MStructure.Id.StringValue).Value;
                        }
                        StrObj.ParentID = (StrObj.ObjectID == 0) ? "-1" : parentObject.Id;
                        // Attachment elements are removed before HasAttachments is computed. The
                        // flag therefore counts only whatever other children remain under
                        // Attachments.
                        MXElement.RemoveDescendantByTag(StrObj.Element, MStructure.Attachment.StringValue);
                        if (StrObj.Element.Element(MStructure.Attachments.StringValue) != null)
                            StrObj.HasAttachments = StrObj.Element.Element(MStructure.Attachments.StringValue).HasElements;

                        list.Add(StrObj);

                    break;

                    case TVD.IT:
                        #region Inspection
                        TVDInspection inspect = new TVDInspection();
                        if (createNewXElement)
                            inspect.Element = new XElement(xElement);
                        else
                            inspect.Element = xElement;
                        inspect.ObjectID = int.Parse(xElement.Element(MStructure.IT_ObjectID.StringValue).Value);
                        inspect.Name = InterLayer.InterLayer.IntLayer.Inspections.GetById(inspect.ObjectID).Caption;
                        inspect.Comment = (string)xElement.Element(MStructure.Comment.StringValue);
                        inspect.ParentID = parentObject.Id;
                        inspect.BaseId = "";
                        inspect.BaseId = (string)xElement.Element(MStructure.BaseID.StringValue);
                        inspect.ObjectOwner = parentObject;
                        if (xElement.Element(MStructure.InstrumentGuid.StringValue) != null)
                        {
                            inspect.Instruments = GetInstrumentData(xElement);
                        }
                        inspect.IsLoading = false;
                        if (generateNewKeys)
                        {
                            inspect.Id = DatabaseUtils.GetUniqueKey();
                        }
                        else
                        {
                            inspect.Id = inspect.Element.Attribute(MStructure.Id.StringValue).Value;
                        }
                        MXElement.RemoveTagAndInstrumentId(inspect.Element, MStructure.IT_BaseTests.StringValue);
                        MXElement.RemoveDescendantByTag(inspect.Element, MStructure.Attachment.StringValue);

                        inspect.Status = new GeneralStatusWraper(GeneralStatus.NotMeasured);
                        // Instruments read from the element above are replaced, so the inspection
                        // ends with only the virtual instrument.
                        inspect.Instruments = GetInstrumentData(null);
                        list.Add(inspect);
                        break;
                    #endregion
                    case TVD.CIT:
                        #region CustomInspection
                        TVDCustomInspection cinspect = new TVDCustomInspection();
                        if (createNewXElement)
                            cinspect.Element = new XElement(xElement);
                        else
                            cinspect.Element = xElement;
                        cinspect.ObjectID = int.Parse(xElement.Element(MStructure.InspectionScope.StringValue).Value);

                        cinspect.Name = xElement.Element(MStructure.Name.StringValue).Value;
                        cinspect.Comment = (string)xElement.Element(MStructure.Comment.StringValue);
                        cinspect.ParentID = parentObject.Id;
                        cinspect.BaseId = "";
                        cinspect.BaseId = (string)xElement.Element(MStructure.BaseID.StringValue);
                        cinspect.ObjectOwner = parentObject;
                        if (xElement.Element(MStructure.InstrumentGuid.StringValue) != null)
                        {
                            cinspect.Instruments = this.GetInstrumentData(xElement);
                        }
                        cinspect.IsLoading = false;
                        
                        // With a new key, every ParentID element inside the custom inspection that
                        // held the old id is rewritten. Example: old id "a1" and new key k turn
                        // each <ParentID>a1</ParentID> into k, so inner items still point at this
                        // inspection.
                        if (generateNewKeys)
                        {
                            String oldId = cinspect.Element.Attribute(MStructure.Id.StringValue).Value;
                            cinspect.Id = DatabaseUtils.GetUniqueKey();
                            foreach (var element in cinspect.Element.Descendants(MStructure.ParentID.StringValue)
                                .Where(a => a.Value == oldId))
                            {
                                element.Value = cinspect.Id;
                            }

                        }
                        else
                        {
                            cinspect.Id = cinspect.Element.Attribute(MStructure.Id.StringValue).Value;
                        }

                        // Custom inspections lose their Value tags here, whereas AddNew resets the
                        // IB values of custom inspection children to NotMeasured instead.
                        MXElement.RemoveTagAndInstrumentId(cinspect.Element, MStructure.Value.StringValue);
                        MXElement.RemoveDescendantByTag(cinspect.Element, MStructure.Attachment.StringValue);
                        cinspect.Status = new GeneralStatusWraper(GeneralStatus.NotMeasured);
                        cinspect.Instruments = GetInstrumentData(null);
                        list.Add(cinspect);
                        break;
                    #endregion
                    default:
                        throw new Exception("Nepodprti XElement.Name pri dodajanju TreeViewData v Listo");
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion

        /// <summary>
        /// While IsLoading is true the change is neither counted nor forwarded, so bound controls
        /// see nothing. Setting IsLoading back to false does not raise a reset here.
        /// </summary>
        protected override void OnListChanged(ListChangedEventArgs e)
        {
            if (!IsLoading)
            {
                Modified = true;
                base.OnListChanged(e);
            }
        }
    

        /// <summary>
        /// Loads in three stages. It opens the zip if it is not already open, then reads, checks
        /// and parses the first .padf entry, and finally builds the header, instruments, users and
        /// nodes. The first stage rethrows as a plain Exception. The other two turn every failure
        /// into a MessageBoxException carrying FileIsEmptyOrCorrupted.
        /// </summary>
        public void SetDataSource(ZipFileInfo zfile)
        {
            this.FileArchiveInfo = zfile;
            #region "Zip"
            try
            {
                if (this.FileArchiveInfo.ZipArchive == null)
                {
                    // UTF-8 is always used for entry names, so names that are not ASCII round-trip
                    // when the archive is saved.
                    this.FileArchiveInfo.ZipArchive = Ionic.Zip.ZipFile.Read(zfile.FileInfo.FullName);
                    this.FileArchiveInfo.ZipArchive.AlternateEncodingUsage = ZipOption.Always;
                    this.FileArchiveInfo.ZipArchive.AlternateEncoding = Encoding.UTF8;
                }

            }
            catch (Exception e)
            {
                throw new Exception("Can not set Datasource. " + e.Message);
            }
            #endregion
            #region  "Load"
            try
            {
                foreach (var xFile in this.FileArchiveInfo.ZipArchive.Entries)
                {
                    // Only the first entry whose name ends in .padf is read, because the loop
                    // breaks after it. An archive without one leaves XDataSource unparsed before
                    // the last stage.
                    if (xFile.FileName.EndsWith(".padf"))
                    {
                        xFile.AlternateEncoding = Encoding.UTF8;
                        using (CrcCalculatorStream stream = xFile.OpenReader())
                        {
                            using (StreamReader sr = new StreamReader(stream, Encoding.UTF8))
                            {
                                string fileContent = sr.ReadToEnd();
                                // The XML is parsed before the CRC check because the expected
                                // value sits in the root element. The check itself runs on the raw
                                // text prepared by CRCheck, not on the parsed document.
                                this.XDataSource.XDoc = XDocument.Parse(fileContent, LoadOptions.SetLineInfo);
                                this.XDataSource.MetaDatas = this.XDataSource.XDoc.Root?.Element(MStructure.MetaDatas.StringValue);



                                CRCheck cRCcheck = new CRCheck();
                                String content = cRCcheck.getContentForElsalixCrcChecking(fileContent);

                                if (!cRCcheck.CheckContentWithCrc(this.XDataSource.XDoc.Root.Attribute(MStructure.Id.StringValue).Value, content))
                                {
                                    // With DALVORIX or FileFixer set, a mismatch only shows a message
                                    // and loading continues. Otherwise the demo form of the
                                    // content gets a second chance, and only when both checks fail
                                    // is the file rejected.
                                    if (AppUtility.Constants.DALVORIX || AppUtility.Constants.FileFixer)
                                    {
                                        Prompt.ShowMessageBoxInfo("CRC ni pravi, ampak te spustimo skuzi.");
                                    }
                                    else
                                    {
                                        content = cRCcheck.getContentForDemoCrcChecking(fileContent);
                                        if (!cRCcheck.CheckContentWithCrc(this.XDataSource.XDoc.Root.Attribute(MStructure.Id.StringValue).Value, content))
                                        {
                                            MLogger.WriteError("crc error", true);
                                            throw new MessageBoxException(ResourceDealer.Properties.Messages.FileIsEmptyOrCorrupted);
                                        }
                                    }
                                }
                                // The owner check runs only when both Nadstandard is off and the
                                // dealer has not disabled it.
                                if (!AppUtility.Constants.Nadstandard && !DealerSpecificProperties.FileOwnerCheckDisabled)
                                {
                                    // The owner text is upper-cased before the OEM lookup. A
                                    // missing header or FileOwner leaves the OEM null, which fails
                                    // against any non-null dealer OEM.
                                    var fileOwner = this.XDataSource.XDoc.Root.Element(MStructure.Header.StringValue)?.Element(MStructure.FileOwner.StringValue)?.Value.ToUpper();
                                    CommonData.OEMVersion? oemFromFile = null;
                                    if (!string.IsNullOrEmpty(fileOwner))
                                    {
                                        oemFromFile = CommonData.GetOEM(fileOwner);
                                    }

                                    //Invalid OEM
                                    if (DealerSpecificProperties.OEMVersion != oemFromFile && !isDemo)
                                    {
                                        if (string.IsNullOrEmpty(fileOwner))
                                            MLogger.WriteError("FileOwner not defined.", true);
                                        throw new Exception(Messages.NotSupportedOEM);
                                    }
                                    else if (DealerSpecificProperties.OEMVersion == CommonData.OEMVersion.Dravedor)
                                    {
                                        if (!int.TryParse(this.XDataSource.XDoc.Root.Element(MStructure.Header.StringValue)?.Element(MStructure.RegionId.StringValue)?.Value, out var regionId)
                                            || !DealerSpecificProperties.IsFileRegionSupported(regionId))
                                            throw new Exception(Messages.NotSupportedOEM);
                                    }
                                }
                            }
                        }
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                MLogger.WriteError("FileIsEmptyOrCorrupted", e, true);
                throw new MessageBoxException(ResourceDealer.Properties.Messages.FileIsEmptyOrCorrupted);
            }
            try
            {
                IsLoading = true;
                this.Header = new Header(this.XDataSource.XHeader);
                // Instruments and users are filled before the nodes, because GetInstrumentData and
                // GetUserData resolve GUIDs only against these lists.
                this.Instruments.AddRange(StructureParser.ParseInstruments(this));
                this.Users.AddRange(StructureParser.ParseUsers(this));
                this.AddRange(StructureParser.ParseStructureObjects(this));
                // The list takes the archive's file name, including its extension.
                Name = zfile.FileInfo.Name;
                IsLoading = false;

            }
            catch (Exception e)
            {
                MLogger.WriteError("FileIsEmptyOrCorrupted", e, true);
                throw new MessageBoxException(ResourceDealer.Properties.Messages.FileIsEmptyOrCorrupted);
            }
            #endregion
        }



        /// <summary>
        /// Acts only when the two nodes differ in type, such as a function dropped onto an object.
        /// It moves the source element into the target's Measurements element and creates that
        /// element when absent. ParentID is not changed here, and errors are only logged.
        /// </summary>
        public void MoveFunction(ITreeViewData sourceFunctionTvd, ITreeViewData targetObjectTvd, DragDropDirection direction)
        {
            try
            {
                if (sourceFunctionTvd.GetType() != targetObjectTvd.GetType())
                {
                    //ta if je zaradi toga ker mas pri clone funkciji ze prej narjene te tvd-je
                    if (sourceFunctionTvd.Element.Parent != null)
                        sourceFunctionTvd.Element.Remove();
                    if (targetObjectTvd.Element.Element(MStructure.Measurements.StringValue) == null)
                    {
                        targetObjectTvd.Element.SetElementValue(MStructure.Measurements.StringValue, "");
                    }
                    targetObjectTvd.Element.Element(MStructure.Measurements.StringValue).Add(sourceFunctionTvd.Element);
                }
            }
            catch (Exception e)
            {
                MLogger.WriteError("Can not move Function", e, true);
            }
        }

        /// <summary>
        /// Changes only the node's ParentID. The XML stays where it is.
        /// </summary>
        public void UpdateData(ITreeViewData sourcetvd, ITreeViewData parent)
        {
            sourcetvd.ParentID = parent.Id;
        }

        /// <summary>
        /// Copies a node under parent with a new id attribute, then places it through Add with
        /// results stripped. Measurements and inspections that are pasted get a NotMeasured status
        /// and lose results or base tests unless Nadstandard is on. A structure object gets the new
        /// ParentID and has every Measurements element emptied. Returns the new node.
        /// </summary>
        public ITreeViewData CopyData(ITreeViewData sourcetvd, ITreeViewData parent,
            bool pasteMeasurements)
        {
            if (sourcetvd.Element == null)
            {
                throw new ArgumentNullException("Element");
            }
            // The copy leaves the source node's XML untouched. A missing id attribute throws
            // NullReferenceException on the next line.
            XElement element = new XElement(sourcetvd.Element);
            
            try
            {
                element.Attribute(MStructure.Id.StringValue).Value = DatabaseUtils.GetUniqueKey();
                if ((pasteMeasurements == true) && (sourcetvd.GetType() == typeof(TVDMeasurement)))
                {
                    element.SetElementValue(MStructure.Status.StringValue, (int)GeneralStatus.NotMeasured);


                    if (!AppUtility.Constants.Nadstandard)
                        MXElement.RemoveTagAndInstrumentId(element, MStructure.Results.StringValue);
                    MXElement.RemoveDescendantByTagAndIdValue(element, MStructure.MeasurementParameter.StringValue,0);
                }
                else if ((pasteMeasurements == true) && (sourcetvd.GetType() == typeof(TVDInspection)))
                {
                    element.SetElementValue(MStructure.Status.StringValue, (int)GeneralStatus.NotMeasured);


                    if (!AppUtility.Constants.Nadstandard)
                        MXElement.RemoveTagAndInstrumentId(element, MStructure.IT_BaseTests.StringValue);
                }
                else if ((sourcetvd.GetType() == typeof(TVDStructureObject)))
                {
                    element.SetElementValue(MStructure.ParentID.StringValue, parent.Id);
                    foreach (XElement el in element.Descendants(MStructure.Measurements.StringValue))
                    {
                        el.RemoveNodes();
                    }

                }
            }
            catch (Exception e)
            {
                throw e;
            }
            return sourcetvd = Add(element, parent,true);
        }

        /// <summary>
        /// Removing and adding again raises two ListChanged events and moves the node to the end of
        /// the list. DataOwner is changed between the two steps.
        /// </summary>
        public void UpdateFunction(ITreeViewData sourcetvd, ITreeViewData parent)
        {
            try
            {
                this.Remove(sourcetvd);
                sourcetvd.DataOwner = parent;
                this.Add(sourcetvd);
            }
            catch (Exception e)
            {
                throw e;
            }
        }


        /// <summary>
        /// Copies a function with the same steps as the measurement branch of CopyData, whatever
        /// its actual type. The new node is not returned.
        /// </summary>
        public void CopyFunction(ITreeViewData sourcetvd, ITreeViewData parent)
        {
            if (sourcetvd.Element == null)
            {
                throw new ArgumentNullException("Element");
            }

            try
            {
                XElement el = new XElement(sourcetvd.Element);
                el.Attribute(MStructure.Id.StringValue).Value = DatabaseUtils.GetUniqueKey();

                el.SetElementValue(MStructure.Status.StringValue, (int)GeneralStatus.NotMeasured);
                if (!AppUtility.Constants.Nadstandard)
                    MXElement.RemoveTagAndInstrumentId(el, MStructure.Results.StringValue);
                MXElement.RemoveDescendantByTagAndIdValue(el, MStructure.MeasurementParameter.StringValue,0);
                Add(el, parent,true);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public void Save()
        {
            try
            {
                // The CRC must be written into the entry before the archive is saved, or the saved
                // file would carry the old checksum.
                CalculateCRC();
                this.FileArchiveInfo.Save();

            }
            catch (Exception e)
            {
                MLogger.WriteError("Error creating file", e, true);
                throw e;
            }
        }

        /// <summary>
        /// The checksum is stored in the root Id attribute. It is computed from the XML before that
        /// attribute is set. The content goes through getContentForElsalixCrcChecking, the same
        /// function SetDataSource uses when it verifies, so a file saved here passes the first
        /// check on load. Only the first .padf entry is rewritten.
        /// </summary>
        private void CalculateCRC()
        {
            foreach (var xFile in this.FileArchiveInfo.ZipArchive.Entries)
            {
                if (xFile.FileName.EndsWith(".padf"))
                {
                    StringWriter sw = new Utf8StringWriter();
                    XElement xmlToSave = this.ToXML();

                    CRCheck cRCcheck = new CRCheck();
                    // ToString leaves out any XML declaration. The CRC covers this prepared text,
                    // not the exact bytes that Save writes next.
                    String content = cRCcheck.getContentForElsalixCrcChecking(xmlToSave.ToString());
                    var crcValue = cRCcheck.ComputeCRC(content);

                    xmlToSave.SetAttributeValue(MStructure.Id.StringValue, crcValue);
                    xmlToSave.Save(sw, SaveOptions.None);
                    // UpdateEntry replaces the entry's contents only in the in-memory archive.
                    // Nothing reaches disk until FileArchiveInfo saves the archive.
                    this.FileArchiveInfo.ZipArchive.UpdateEntry(xFile.FileName, sw.ToString(), Encoding.UTF8);
                    break;
                }
            }
        }

        public void SaveAs(string filePath)
        {
            try
            {
                CalculateCRC();
                this.FileArchiveInfo.SaveAs(filePath);
            }
            catch (Exception e)
            {
                MLogger.WriteError("Error creating file", e, true);
                throw e;
            }
        }

        public void SaveDemoFile()
        {

        }




        /// <summary>
        /// Rebuilds the XInstruments section from the non-virtual instruments only. Any failure,
        /// including a null section, is rethrown wrapped with its cause.
        /// </summary>
        public void AddInstrumentsToXML()
        {
            try
            {
                this.XDataSource.XInstruments.RemoveAll();
                foreach (Instrument item in this.Instruments.Where(x => x.IsVirtual == false))
                {
                    this.XDataSource.XInstruments.Add(item.ToXML());
                }
            }
            catch (Exception e)
            {
                throw new Exception("Error while add instruments", e);
            }
        }

        /// <summary>
        /// If the XUsers section is null, the null-conditional calls do nothing and no error is
        /// raised.
        /// </summary>
        public void AddUsersToXML()
        {
            try
            {
                this.XDataSource.XUsers?.RemoveAll();
                foreach (UserData item in this.Users)
                {
                    this.XDataSource.XUsers?.Add(item.ToXML());
                }
            }
            catch (Exception e)
            {
                throw new Exception("Error while add users", e);
            }
        }

        #region ICloudDataSourceFile

        /// <summary>
        /// Download response from a cloud and fills the Filedb with downloaded list data
        /// </summary>
        /// <param name="rootId"></param>
        /// <param name="list"></param>
        /// <param name="merge"></param>
        public void AddDownloadedData(string rootId, ListTreeViewData list, bool merge)
        {
            // Maps each downloaded node's id to the id it ends up with in this list. Child nodes
            // later use it to find their parent.
            Dictionary<string, string> ids = new Dictionary<string, string>();
            try
            {
                if (merge)
                {
                    // Structure objects are merged first so that the second loop can map
                    // instrument-bearing nodes onto them. An exception from the duplicate check in
                    // this loop reaches the outer catch and ends the whole download.
                    foreach (TVDStructureObject data in list.Where(x => x.GetType() == typeof(TVDStructureObject)))
                    {
                        if (ids.Any(x => x.Value.Equals(data.OriginalId)))
                        {
                            throw new MessageBoxException(string.Format("Id {0} already exists", data.OriginalId));
                        }

                        if (data.OriginalId != null)
                        {
                            // An OriginalId means the node came from this project. If it still
                            // exists, only its name is taken. If not, the node returns under its
                            // OriginalId with a mapped parent. An unmapped parent throws inside
                            // this try, and the empty catch drops the node.
                            try
                            {
                                ITreeViewData firstData = this.FirstOrDefault(x => x.Id.Equals(data.OriginalId));
                                if ((firstData) != null)
                                {
                                    firstData.Name = data.Name;
                                    ids.Add(data.Id, data.OriginalId);

                                }
                                else
                                {
                                    if (data.ParentID == "-1")
                                        data.ParentID = rootId;
                                    else if (ids[data.ParentID] != null)
                                        data.ParentID = ids[data.ParentID];
                                    ids.Add(data.Id, data.OriginalId);
                                    data.Id = data.OriginalId;
                                    data.Element.Attribute(MStructure.Id.StringValue).Value = data.Id;
                                    this.Add(data);
                                }
                            }
                            catch
                            {
                            }
                        }
                        else
                        {
                            // A new structure object is attached to the existing node whose
                            // OriginalId matches its ParentID, or to the root.
                            ITreeViewData parentData = this.FirstOrDefault(x => x.OriginalId != null && x.OriginalId.Equals(data.ParentID));
                            if (parentData != null)
                            {
                                data.ParentID = parentData.Id;
                            }
                            else
                            {
                                data.ParentID = rootId;
                            }
                            ids.Add(data.Id, data.Id);
                            this.Add(data);
                        }

                    }
                    // Failures here are caught for each node and logged, so one bad measurement or
                    // inspection does not stop the others.
                    foreach (var data in list.Where(x => x.HavingInstrumentData))
                    {
                        try
                        {
                            if (ids.Any(x => x.Value.Equals(data.OriginalId)))
                            {
                                throw new MessageBoxException(string.Format("Id {0} already exists", data.OriginalId));
                            }
                            if (data.Id != null)
                            {
                                ITreeViewData firstData = this.FirstOrDefault(x => x.Id.Equals(data.OriginalId));
                                if ((firstData) != null)
                                {
                                    firstData.Name = data.Name;
                                    ids.Add(data.Id, data.OriginalId);
                                }
                                else
                                {
                                    // Throws KeyNotFoundException when the parent was not mapped
                                    // by the first loop. The node is then logged and skipped.
                                    if (ids[data.ParentID] != null)
                                        data.ParentID = ids[data.ParentID];
                                    ids.Add(data.Id, data.OriginalId);
                                    data.Id = ((data.OriginalId != null) ? data.OriginalId : data.Id);
                                    data.Element.Attribute(MStructure.Id.StringValue).Value = data.Id;
                                    this.Add(data);
                                }
                            }
                            else
                            {
                                ITreeViewData firstData = this.FirstOrDefault(x => x.Id != null && x.Id.Equals(data.ParentID));
                                if ((firstData) != null)
                                {
                                    data.ParentID = firstData.Id;
                                }
                                else
                                {
                                    data.ParentID = rootId;
                                }
                                this.Add(data);

                            }
                        }
                        catch (Exception ge)
                        {
                            MLogger.WriteError(ge.Message, true);
                        }

                    }
                }
                else
                {
                    // Without merge, every downloaded node is appended as it is. Top-level
                    // parents, whether "-1" or empty, are redirected to rootId, and then the
                    // instruments are copied by GuId.
                    foreach (var data in list)
                    {
                        if ((data.ParentID == "-1") || (string.IsNullOrEmpty(data.ParentID)))
                            data.ParentID = rootId;
                        this.Add(data);
                    }
                    this.CopyInstrumentDefinitionsFrom(list);
                }
            }
            catch (Exception e)
            {
                // Errors are only logged, so the caller cannot tell a failed download from a
                // successful one.
                MLogger.WriteError("Error while downloading", e, true);
            }

        }
        #endregion


        #region xml
        /// <summary>
        /// pretvori this v xml za sejvanje
        /// </summary>
        /// <returns></returns>
        public XElement ToXML()
        {
            // Assembles the Database element from the header, optional metadata, XData,
            // instruments and users. Elements that already belong to the parsed document are
            // copied by LINQ to XML when added, so the loaded document is left unchanged.
            XElement xelement = new XElement(MStructure.Database.StringValue);
            xelement.Add(this.Header.ToXML());
            if (this.XDataSource.MetaDatas != null)
                xelement.Add(this.XDataSource.MetaDatas);
            xelement.Add(this.XDataSource.XData);
            xelement.Add(this.Instruments.ToXML());
            xelement.Add(this.Users.ToXML());
            return xelement;
        }
        #endregion

        #region Additional functions

        /// <summary>
        /// With includeMyself false, the path starts at the node's parent. An id that is not found
        /// throws NullReferenceException.
        /// </summary>
        public string GetStructurePath(string id, bool includeMyself)
        {
            if (includeMyself)
                return GetStructurePath(id);
            else
                return GetStructurePath(this.FirstOrDefault(x => x.Id.Equals(id)).ParentID);
        }

        /// <summary>
        /// Walks up by ParentID and puts each name in front of the path with a "/". Example: "Site"
        /// with Id r and "Room" with ParentID r give "Site/Room" for Room's id. The walk ends at
        /// the first ParentID that has no node, such as "-1". Every node Id must be non-null.
        /// </summary>
        public string GetStructurePath(string id)
        {
            string result = "";
            ITreeViewData currentItem = this.FirstOrDefault(x => x.Id.Equals(id));
            while (currentItem != null)
            {
                // An empty name at the start counts as no text yet, so the next name up is stored
                // without a separator.
                if (string.IsNullOrEmpty(result))
                {
                    result = currentItem.Name;
                }
                else
                {
                    result = result.Insert(0, currentItem.Name + "/");
                }
                currentItem = this.FirstOrDefault(x => x.Id.Equals(currentItem.ParentID));
            }

            return result;
        }

        /// <summary>
        /// copy all instrument from source list to self (Instrument.GUID is key)
        /// </summary>
        /// <param name="list"></param>
        public void CopyInstrumentDefinitionsFrom(ListTreeViewData list)
        {
            foreach (ITreeViewData item in list.Where(x => x.GetInstrumentInfo() != null))
            {
                foreach (Instrument instrument in item.GetInstrumentInfo())
                {
                    if (!this.Instruments.Any(x => x.GuId != null && x.GuId.Equals(instrument.GuId)))
                    {
                        this.Instruments.Add(instrument);
                    }
                }
            }
        }

        /// <summary>
        /// A null element, or one without InstrumentGuid descendants, yields a list holding only
        /// the virtual instrument. Otherwise each GUID is resolved against this.Instruments, or
        /// rebuilt from its text when it is unknown. A GUID that cannot be rebuilt is skipped, so
        /// the result can be empty rather than virtual.
        /// </summary>
        public Instruments GetInstrumentData(XElement xElement)
        {
            if (xElement == null)
            {
                return new Instruments() { Instrument.GetVirtualInstrumt() };
            }
            var instruments = xElement.Descendants(MStructure.InstrumentGuid.StringValue).ToList();
            if (instruments.Any())
            {
                Instruments results = new Instruments();
                foreach (XElement xGUID in instruments)
                {
                    Instrument instrument = this.Instruments.FirstOrDefault(x => x.GuId != null && x.GuId.Equals(xGUID.Value));
                    if (instrument != null)
                    {
                        results.Add(instrument);
                    }
                    else
                    {
                        try
                        {
                            if (xGUID != null && this.Instruments.All(x => x.GuId != xGUID.Value))
                            {
                                XElement xInstrument = new XElement(MStructure.Instrument.StringValue);
                                // Each part is separated by a hyphen: eight digits for the serial,
                                // then calibration date, firmware and hardware, and a four-letter
                                // profile code. Spaces are removed first, and the match is not
                                // anchored. Example: "12345678-X-1.2-3-ABCD" gives serial
                                // 12345678, date X, firmware 1.2, hardware 3 and profile ABCD.
                                Regex instrumentIdRegex = new Regex(@"(?<serial>\d{8})-(?<calDate>\S*)-(?<fwVersion>\S*)-(?<hwVersion>\S*)-(?<profilCode>[a-zA-Z]{4})");

                                var match = instrumentIdRegex.Match(xGUID.Value.Replace(" ",""));
                                if (match.Success)
                                {
                                    var profile = InterLayer.InterLayer.IntLayer.InstrumentProfiles.GetByCode(
                                   match.Groups["profilCode"].Value);
                                    // A date that does not parse leaves DateTime.MinValue, which
                                    // is still written in round-trip "O" format.
                                    DateTime.TryParse(match.Groups["calDate"].Value, out var calibrationDate);
                                    IsInstrumentIdsBroken = (true, match.Groups["serial"].Value);
                                    xInstrument.SetElementValue(MStructure.InstrumentGuid.StringValue, xGUID.Value);
                                    xInstrument.SetElementValue(MStructure.InstrumentHW.StringValue, match.Groups["hwVersion"].Value);
                                    xInstrument.SetElementValue(MStructure.InstrumentName.StringValue, profile.Caption);
                                    // A profile code not found by InterLayer, or a profile name
                                    // shorter than eight characters, throws. The catch below logs
                                    // it, and that GUID is skipped.
                                    xInstrument.SetElementValue(MStructure.InstrumentMIName.StringValue, profile.Name.Substring(0, 8).Trim());
                                    xInstrument.SetElementValue(MStructure.InstrumentSW.StringValue, match.Groups["fwVersion"].Value);
                                    xInstrument.SetElementValue(MStructure.InstrumentsSerial.StringValue, match.Groups["serial"].Value);
                                    xInstrument.SetElementValue(MStructure.InstrumentsCalDate.StringValue, calibrationDate.ToString("O"));
                                    xInstrument.SetElementValue(MStructure.InstrumentProfilCode.StringValue, match.Groups["profilCode"].Value);
                                    var newInstrument = new Instrument(xInstrument);
                                    // The rebuilt instrument joins this list, so a later lookup of
                                    // the same GUID reuses it.
                                    Instruments.Add(newInstrument);
                                    results.Add(newInstrument);
                                }

                            }
                        }
                        catch
                        {
                            MLogger.WriteError("Instrument Ids are Broken !!! ", true);
                        }
                    }
                }

                return results;
            }

            return new Instruments() { Instrument.GetVirtualInstrumt() };
        }

        /// <summary>
        /// Fill the empty
        /// </summary>
        /// <param name="xElement"></param>
        public void IndexInstruments(XElement xElement)
        {
            // For each unknown GUID, the instrument is built from the whole element that was
            // passed in, not from the GUID element itself.
            var instruments = xElement.Descendants(MStructure.InstrumentGuid.StringValue).ToList();
            if (instruments.Any())
            {
                foreach (var instrumentId in instruments)
                {
                    if (this.Instruments.FirstOrDefault(x => x.GuId != null && x.GuId.Equals(instrumentId.Value)) == null)
                    {
                        this.Instruments.Add(new Instrument(xElement));
                    }
                }
            }
        }

        /// <summary>
        /// Compares the element's text with each user's GuId. Returns null when the element is null
        /// or no user matches.
        /// </summary>
        public UserData GetUserData(XElement xElement)
        {
            if (xElement != null)
            {
                return this.Users.FirstOrDefault(x => x.GuId != null && x.GuId.Equals(xElement.Value));
            }
            return null;
        }

        #endregion
        #region IDisposal
        /// <summary>
        /// Releases the zip, the archive info and the parsed XML, then disposes each node, which
        /// stays in the list. Afterwards FileArchiveInfo and XDataSource are null, so Save, ToXML
        /// or a second Dispose throw NullReferenceException.
        /// </summary>
        public void Dispose()
        {
            FileArchiveInfo.ZipArchive?.Dispose();
            FileArchiveInfo.Dispose();
            FileArchiveInfo = null;
            XDataSource.Dispose();
            XDataSource = null;
            this.Users = null;
            foreach (var item in this)
            {
                item.Dispose();
            }
        }
        #endregion

    }
}
