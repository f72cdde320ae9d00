/*
 * Models the nodes of a tree of structure objects and measurements: each node keeps identity
 * fields, an owner link and an XElement, and mirrors changes to selected properties into that
 * XElement. TreeViewData holds the shared state and raises PropertyChanged. The two concrete node
 * types override OnPropertyChanged so that, after the event is raised, the changed value is also
 * written into Element. The IsLoading flag silences both the events and the XML mirroring, so bulk
 * copies (Update, copy constructors, Dispose) set it to true first and back to false at the end.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Manager.AppUtility;
using Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;
using Manager.Util;
using InterLayer.Common.Statuses;
using ResourceDealer.Properties;
using static InterLayer.InterLayer;
using InterLayer.DBParameters.DataSets.StructureObjects;
using InterLayer.Core;
using System.Collections.Concurrent;

namespace Manager.Database
{
    /// <summary>
    /// Base for every tree node; subclasses supply the XML layout, the hover text and the
    /// instrument and user lookups.
    /// </summary>
    public abstract class TreeViewData : ITreeViewData
    {
        /// <summary>
        /// Starts as a wrapper around the enum's default value, so Status is not null even before
        /// one is assigned.
        /// </summary>
        private GeneralStatusWraper status = new GeneralStatusWraper(default(GeneralStatus));
        public abstract string ObjectPresenter { get; }

        public SelectedObject ParameterCollection
        {
            get; set;
        }

        private XElement element;
        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                OnPropertyChanged("Name");
            }
        }

        private int sortIndex;
        private string name;
        private string id;
        private string originalId;
        private string baseId;
        private string parentID;
        private int objectID;
        private ITreeViewData dataOwner;
        private ITreeViewData objectOwner;

        /// <summary>
        /// While true, OnPropertyChanged raises nothing and the subclasses skip their XML
        /// mirroring.
        /// </summary>
        private bool isLoading = false;
        public string Id
        {
            get { return this.id; }
            set
            {
                id = value;
                OnPropertyChanged("Id");
            }
        }

        public string OriginalId
        {
            get { return this.originalId; }
            set
            {
                originalId = value;
            }
        }

        public string BaseId
        {
            get { return this.baseId; }
            set
            {
                baseId = value;
                OnPropertyChanged("BaseId");
            }
        }



        public string ParentID
        {
            get { return this.parentID; }
            set
            {
                parentID = value;
                OnPropertyChanged("ParentID");
            }
        }
        public int ObjectID
        {
            get { return objectID; }
            set
            {
                objectID = value;
                OnPropertyChanged("ObjectID");
            }
        }

        public XElement Element
        {
            get { return element; }
            set
            {
                element = value;
                OnPropertyChanged("Element");
            }
        }

        public GeneralStatusWraper Status
        {
            get { return status; }
            set
            {
                status = value;
                OnPropertyChanged("Status");
            }
        }

        private string comment = "";
        public string Comment
        {
            get
            {
                return comment;
            }
            set
            {
                comment = value;
                OnPropertyChanged("Comment");
            }
        }

        public int SortIndex
        {
            get { return sortIndex; }
            set { sortIndex = value; }
        }

        public ITreeViewData DataOwner
        {
            get { return dataOwner; }
            set
            {
                dataOwner = value;
                // ParentID is set before the DataOwner notification, so a subclass that mirrors
                // ParentID into XML has done so before it reacts to DataOwner; a null owner clears
                // ParentID.
                ParentID = dataOwner != null ? dataOwner.Id : null;
                OnPropertyChanged("DataOwner");
            }
        }

        public ITreeViewData ObjectOwner
        {
            get { return objectOwner; }
            set
            {
                objectOwner = value;
            }
        }

        public List<ITreeViewData> Children { get; set; }

        public bool IsLoading
        {
            get
            {
                return isLoading;
            }
            set
            {
                isLoading = value;
            }
        }

        private bool isModified = false;

        public bool IsModified
        {
            get
            {
                return isModified;
            }
            set
            {
                isModified = value;
                OnPropertyChanged(nameof(IsModified));
            }
        }

        private BindingList<string> attachments = new BindingList<string>();
        public BindingList<string> Attachments
        {
            get { return attachments; }
            set { attachments = value; }
        }

        private BindingList<string> reports = new BindingList<string>();
        public BindingList<string> Reports
        {
            get { return reports; }
            set { reports = value; }
        }

        private bool hasAttachment = false;
        public bool HasAttachments
        {
            get { return hasAttachment; }
            set
            {
                hasAttachment = value;
                OnPropertyChanged(nameof(HasAttachments));
            }
        }

        public byte AttachmentImageIndex
        {
            get; set;
        }

        private bool hasReports = false;
        public bool HasReports
        {
            get { return hasReports; }
            set
            {
                hasReports = value;
                OnPropertyChanged(nameof(HasReports));
            }
        }

        /// <summary>
        /// Leaves isLoading false, so property sets on a node built this way raise events and
        /// update its XML at once.
        /// </summary>
        public TreeViewData(string id, string parentId)
        {
            this.id = id;
            this.parentID = parentId;
        }
        /// <summary>
        /// Leaves isLoading true, so a node built this way raises no events and mirrors nothing
        /// into XML until something sets IsLoading to false.
        /// </summary>
        public TreeViewData()
        {
            this.isLoading = true;
        }

        #region Methods
        public virtual bool CheckIsVirtualInstument()
        {
            return false;
        }

        /// <summary>
        /// Copies another node's state with notifications muted; the XElement constructor makes a
        /// deep copy, so later edits to either tree do not reach the other.
        /// </summary>
        public virtual void Update(ITreeViewData data)
        {
            IsLoading = true;
            Element = new XElement(data.Element);
            Name = data.Name;
            Id = data.Id;
            OriginalId = data.OriginalId;
            ObjectID = data.ObjectID;
            ParentID = data.ParentID;
            Comment = data.Comment;
            Status = data.Status;
            IsLoading = false;
        }

        public abstract void CreateXMLElement();
        public abstract void CreateEmptyXMLElement();
        public virtual XElement ToXML()
        {
            return this.element;
        }
        #endregion
        #region events
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises nothing while loading; subclasses call this first and then add their own XML
        /// mirroring under the same loading check.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (!isLoading)
            {
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        /// <summary>
        /// Loading is switched on so that nulling the owner and element raises no events and does
        /// no XML work, then switched off at the end.
        /// </summary>
        public virtual void Dispose()
        {
            IsLoading = true;
            Element = null;
            DataOwner = null;
            ObjectOwner = null;

            Children = null;
            Attachments = null;
            IsLoading = false;
        }

        public abstract string GetDetailsForHoveredNode();
        public abstract Instruments GetInstrumentInfo();
        public abstract UserData GetUserData();
        /// <summary>
        /// Used to order nodes by type: 0 here, 1 for structure objects, 2 for measurements.
        /// </summary>
        public virtual int ObjectOrder => 0;

        public bool IsEmpty
        {
            // A node counts as empty when its status is GeneralStatus.NoExists.
            get { return Status == GeneralStatus.NoExists; }
        }
        public virtual bool HavingInstrumentData => false;
        public virtual bool IsMeasurementType => false;
    }

    /// <summary>
    /// Measurement node whose Status, Comment, Id and owner changes are written into its XElement,
    /// and which reports instruments and a user.
    /// </summary>
    public class TVDMeasurement : TVDMeasurementWithUserData
    {
        private DateTime? retestDate;

        public string RetestDateParameterId { get; set; }
        
        public DateTime? RetestDate
        {
            get { return retestDate; }
            set
            {
                retestDate = value;
                OnPropertyChanged("RetestDate");
            }
        }

        public override int ObjectOrder => 2;
        public override bool HavingInstrumentData => true;
        public override bool IsMeasurementType => true;

        public override string ObjectPresenter
        {
            // Prefix M plus the object id, so an ObjectID of 17 gives "M17".
            get { return ("M" + ObjectID.ToString()); }
        }
        public TVDMeasurement(string id, string parentId) : base(id, parentId)
        {
        }

        public TVDMeasurement()
        {
        }

        /// <summary>
        /// Copies field by field with loading switched on, so none of the copied values is written
        /// back into the deep-copied element.
        /// </summary>
        public TVDMeasurement(TVDMeasurement data)
        {
            IsLoading = true;
            Element = new XElement(data.Element);
            Name = data.Name;
            Id = data.Id;
            OriginalId = data.OriginalId;
            BaseId = data.BaseId;
            ObjectID = data.ObjectID;
            ParentID = data.ParentID;
            Comment = data.Comment;
            Status = data.Status;
            IsLoading = false;
        }


        /// <summary>
        /// The base event is raised first, then the XML is brought in step. Status goes in as its
        /// integer value, Comment as a child element and Id as an attribute.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName)
        {
            if (!IsLoading)
            {
                base.OnPropertyChanged(propertyName);
                if (propertyName == nameof(Status))
                {
                    if (this.Element != null)
                    {
                        try
                        {                            
                            this.Element.SetElementValue(MStructure.Status.StringValue, (int)Status.Value);
                        }
                        catch (Exception exp)
                        {
                            // A failed status write is logged with its stack trace and the
                            // property change still stands.
                            MLogger.WriteError(exp.StackTrace, true);
                        }
                    }
                }
                else if (propertyName == nameof(Comment))
                {
                    if (this.Element != null) this.Element.SetElementValue(MStructure.Comment.StringValue, this.Comment);
                }
                else if (propertyName == nameof(Id))
                {
                    if (this.Element != null) this.Element.SetAttributeValue(MStructure.Id.StringValue, this.Id);
                }
                else if (propertyName == nameof(DataOwner))
                {
                    // Moving to a new owner detaches this element from its current XML parent and
                    // appends it under the owner's Measurements child, creating that child if it
                    // is missing. Any exception on the way, such as one from a null owner, is
                    // logged, which can leave the element detached.
                    if (this.Element != null)
                    {
                        if (this.Element.Parent != null) this.Element.Remove();
                        try
                        {
                            if (DataOwner.Element.Element(MStructure.Measurements.StringValue) == null)
                                DataOwner.Element.SetElementValue(MStructure.Measurements.StringValue, "");
                            DataOwner.Element.Element(MStructure.Measurements.StringValue).Add(this.Element);
                        }
                        catch (Exception exp)
                        {
                            MLogger.WriteError("UpdateFunction: ", exp, true);
                        }
                    }
                }
            }
        }

        public override void CreateEmptyXMLElement()
        {
            // A bare Measurement element with an empty Parameters child; since Element is not
            // among the mirrored properties, nothing else is written here.
            Element = new XElement(MStructure.Measurement.StringValue);
            Element.SetElementValue(MStructure.Parameters.StringValue, "");
        }

        public override void CreateXMLElement()
        {
            Element = TreeViewDataMask.CreateXMLMeasurement(this);
        }

        /// <summary>
        /// Создает XML дочерний элемент для элемента, передаваемого в объект
        /// </summary>
        /// <param name="parentXML">элемент, созданный ранее</param>
        public void CreateXMLElement(XElement parentXML)
        {
            // Makes sure the parent has a Measurements container, then appends freshly built XML
            // for this node; this node's own Element is left unchanged.
            if (parentXML.Element(MStructure.Measurements.StringValue) == null) parentXML.Add(new XElement(MStructure.Measurements.StringValue));
            parentXML.Element(MStructure.Measurements.StringValue).Add(TreeViewDataMask.CreateXMLMeasurement(this));
        }

        List<Graphs.Graph> graphs;
        public List<Graphs.Graph> Graphs
        {
            get { return graphs; }
            set { graphs = value; }
        }

        /// <summary>
        /// Builds one block per instrument (name line, serial line, blank line) and adds a user
        /// line after them when a user is set. A null instrument list gives an empty string even if
        /// a user is set, and any exception is logged and also gives an empty string.
        /// </summary>
        public override string GetDetailsForHoveredNode()
        {
            try
            {
                if (Instruments != null)
                {
                    var sb = new StringBuilder();
                    foreach (Instrument instrument in this.Instruments)
                    {
                        sb.AppendLine(Resources.InstrumentInfo + ": " + instrument.MIName);
                        sb.AppendLine(Resources.Serial + ": " + instrument.Serial);
                        sb.AppendLine();
                    }
                    if (User != null) sb.AppendLine(Resources.User + ": " + User.Name);
                    return sb.ToString();
                }
                else
                    return "";
            }
            catch (Exception exp)
            {
                MLogger.WriteError("error on writeing hovered node info", exp, true);
            }
            return "";
        }

        public override Instruments GetInstrumentInfo()
        {
            // Never returns null; a missing list is replaced by a new empty Instruments.
            if (Instruments != null) return this.Instruments;
            else return new Instruments();
        }

        public override UserData GetUserData()
        {
            if (User != null) return User;
            else return new UserData();
        }

        /// <summary>
        /// Counts as virtual when there are no instruments or when the first one is virtual;
        /// entries after the first are not checked.
        /// </summary>
        public override bool CheckIsVirtualInstument()
        {
            return Instruments == null || Instruments.Count <= 0 || Instruments[0].IsVirtual;
        }

        /// <summary>
        /// Accepts only another measurement and throws ArgumentException for any other node type.
        /// Beyond the base fields it copies BaseId and the source's instrument list, all with
        /// loading switched on so nothing is mirrored into the new element.
        /// </summary>
        public override void Update(ITreeViewData data)
        {
            if (!(data is TVDMeasurement))
                throw new ArgumentException("Not supported datatype");

            this.IsLoading = true;
            Element = new XElement(data.Element);
            Name = data.Name;
            Id = data.Id;
            OriginalId = data.OriginalId;
            ObjectID = data.ObjectID;
            ParentID = data.ParentID;
            BaseId = (data as TVDMeasurement).BaseId;
            Comment = data.Comment;
            Status = data.Status;
            Instruments = data.GetInstrumentInfo();
            IsLoading = false;
        }

        public override XElement ToXML()
        {
            return Element;
        }

        /// <summary>
        /// Own fields are cleared while loading is on, before base.Dispose, which itself switches
        /// loading off at its end.
        /// </summary>
        public override void Dispose()
        {
            IsLoading = true;
            Instruments = null;
            User = null;
            Graphs = null;
            base.Dispose();
            IsLoading = false;
        }
    }

    /// <summary>
    /// Adds a test date, an instrument list and a user to the tree node; Instruments starts as an
    /// empty list and User as null.
    /// </summary>
    public abstract class TVDMeasurementWithUserData : TreeViewData
    {
        private DateTime? testDate;

        private UserData user = null;
        private Instruments instruments = new Instruments();

        public TVDMeasurementWithUserData(string id, string parentId) : base(id, parentId)
        {
        }
        public TVDMeasurementWithUserData()
        {
        }


        public DateTime? TestDate
        {
            get { return this.testDate; }
            set
            {
                testDate = value;
                OnPropertyChanged("TestDate");
            }
        }

        public Instruments Instruments
        {
            get { return this.instruments; }
            set
            {
                this.instruments = value;
                OnPropertyChanged("Instruments");
            }
        }

        public UserData User
        {
            get { return this.user; }
            set
            {
                user = value;
                OnPropertyChanged("User");
            }
        }
    }

    /// <summary>
    /// Structure object node; it owns itself through ObjectOwner and mirrors Status, Comment,
    /// ParentID, Id and Name into its XElement.
    /// </summary>
    public class TVDStructureObject : TreeViewData
    {
        /// <summary> Gets or sets the parameter identifier for retest date parameter. </summary>
        public string RetestDateParameterId { get; set; }

        private DateTime? retestDate;

        public DateTime? RetestDate
        {
            get { return retestDate; }
            set
            {
                retestDate = value;
                OnPropertyChanged("RetestDate");
            }
        }
        /// <summary>
        /// Caption cache shared by all instances and keyed by structure object id; concurrent
        /// access is allowed.
        /// </summary>
        private static readonly ConcurrentDictionary<int, string> captions = new ConcurrentDictionary<int, string>();
        public override int ObjectOrder => 1;

        public override string ObjectPresenter
        {
            // Prefix S plus the object id, so an ObjectID of 17 gives "S17".
            get { return "S" + ObjectID.ToString(); }
        }

        /// <summary>
        /// Raises the base event first, then writes the changed value into Element. Each branch
        /// does nothing when there is no element yet.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName)
        {
            if (!IsLoading)
            {
                base.OnPropertyChanged(propertyName);

                if (propertyName == nameof(Status))
                {
                    if (Element != null)
                    {
                        try
                        {
                            Element.SetElementValue(MStructure.Status.StringValue, (Int32)Status.Value);
                        }
                        catch (Exception exp)
                        {
                            MLogger.WriteError(exp.StackTrace, true);
                        }
                    }
                }
                else if (propertyName == nameof(Comment))
                {                    
                    if (Element != null) Element.SetElementValue(MStructure.Comment.StringValue, Comment);
                }
                else if (propertyName == nameof(ParentID))
                {
                    // Unlike a measurement, a structure object records its parent id as a child
                    // element.
                    if (this.Element != null) this.Element.SetElementValue(MStructure.ParentID.StringValue, this.ParentID);
                }
                else if (propertyName == nameof(Id))
                {
                    if (this.Element != null) this.Element.SetAttributeValue(MStructure.Id.StringValue, this.Id);
                }
                else if (propertyName == nameof(Name))
                {
                    if (this.Element != null)
                    {
                        this.Element.SetElementValue(MStructure.Name.StringValue, this.Name);

                        // When the structure type has a naming parameter, its Parameter element
                        // and the matching entry in ParameterCollection receive the new name, so
                        // the three stay in step (the entry alone is written only where the
                        // element was there before).
                        if (ParameterCollection != null)
                        {
                            // The naming parameter is taken from the structure object definition
                            // whose id equals this node's ObjectID.
                            StructureObject so = IntLayer.StructureObjects.GetById(this.ObjectID);

                            if (so.ObjectNamingParameter != null)
                            {
                                TreeViewDataHelper.SetNamingParameterValue(this, so.ObjectNamingParameter.Id);
                                PropertyParameter param = ParameterCollection.PropertyParameterCollection.FirstOrDefault(x => x.ParameterDefinition?.Id == so.ObjectNamingParameter.Id);
                                if (param != null) param.Value = Name;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the retest period in months into the object's retest interval parameter (the one
        /// keyed Constants.PARAMETER_KEY_RETEST_INTERVAL); an object without one is left as it is.
        /// </summary>
        public static void SetRetestPeriod(TVDStructureObject structureObject, int months)
        {
            var parameter = structureObject.ParameterCollection?.PropertyParameterCollection?.FirstOrDefault(p => p.Key == Constants.PARAMETER_KEY_RETEST_INTERVAL);
            if (parameter?.ParameterDefinition == null)
            {
                return;
            }
            // The XML is written before the in-memory parameter, so with months = 6 the element's
            // Value and parameter.Value both end up holding 6.
            structureObject.UpdateXElementValue(parameter.ParameterDefinition.Id.ToString(), months);
            parameter.Value = months;
        }

        /// <summary>
        /// Does nothing when the element has no Parameters container. Otherwise it sets the Value
        /// child of the Parameter whose id attribute equals parameterId, or appends a new Parameter
        /// with that id and Value when none matches.
        /// </summary>
        public void UpdateXElementValue(string parameterId, object value)
        {
            XElement parameter = null;

            if (Element.Element(MStructure.Parameters.StringValue) != null)
            {
                parameter = Element.Element(MStructure.Parameters.ToString()).Elements(MStructure.Parameter.ToString()).FirstOrDefault(el => ((String)el.Attribute(MStructure.Id.ToString())).Equals(parameterId));

                if (parameter != null)
                {
                    parameter.SetElementValue(MStructure.Value.StringValue, value);
                }
                else
                {
                    parameter = new XElement(MStructure.Parameter.ToString());
                    parameter.SetAttributeValue(MStructure.Id.ToString(), parameterId);
                    parameter.SetElementValue(MStructure.Value.StringValue, value);
                    Element.Element(MStructure.Parameters.ToString()).Add(parameter);
                }
            }
        }

        /// <summary>
        /// Returns the text of the matching Parameter element. Both a missing Parameters container
        /// and a missing parameter give string.Empty, which a caller cannot tell apart from a
        /// stored empty value.
        /// </summary>
        public string GetXElementValue(string parameterId)
        {
            XElement parameter = null;

            if (Element.Element(MStructure.Parameters.StringValue) != null)
            {
                parameter = Element.Element(MStructure.Parameters.ToString()).Elements(MStructure.Parameter.ToString()).FirstOrDefault(el => ((String)el.Attribute(MStructure.Id.ToString())).Equals(parameterId));

                if (parameter != null)
                {
                    return parameter.Value;
                }
                else
                {
                    return string.Empty;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// A structure object is its own object owner.
        /// </summary>
        public TVDStructureObject(string id, string parentId) : base(id, parentId)
        {
            ObjectOwner = this;
        }
        /// <summary>
        /// Chains to the two-argument constructor, so ObjectOwner is set before ObjectID.
        /// </summary>
        public TVDStructureObject(Int32 objectId, string id, string parentId) : this(id, parentId)
        {
            ObjectID = objectId;
        }
        /// <summary>
        /// The base parameterless constructor leaves loading on, so this node stays silent until
        /// IsLoading is set to false.
        /// </summary>
        public TVDStructureObject()
        {
            ObjectOwner = this;
        }

        public TVDStructureObject(TVDStructureObject data)
        {
            this.IsLoading = true;
            Element = new XElement(data.Element);
            Name = data.Name;
            Id = data.Id;
            OriginalId = data.OriginalId;
            ObjectID = data.ObjectID;
            ParentID = data.ParentID;
            Comment = data.Comment;
            Status = data.Status;

            // An empty copied name is replaced with the cached default caption of the object type.
            // Because loading is still on, that name is not written into the copied element.
            if (string.IsNullOrEmpty(Name))
                Name = GetDefaultCaption(ObjectID);

            IsLoading = false;
        }

        public override void CreateEmptyXMLElement()
        {
            Element = new XElement(MStructure.StructureObject.StringValue);
            Element.SetElementValue(MStructure.Parameters.StringValue, "");
        }

        public override void CreateXMLElement()
        {
            Element = TreeViewDataMask.CreateXMLStructureObject(this);
        }

        public void CreateXMLElement(XElement parentXML)
        {
        }

        public override string GetDetailsForHoveredNode()
        {
            try
            {
                // Three lines: the structure type caption, the node name and the comment. If no
                // structure object matches ObjectID, the resulting exception is logged and an
                // empty string is returned.
                return IntLayer.StructureObjects.FirstOrDefault(o => o.Id == ObjectID).Caption + Environment.NewLine + Name + Environment.NewLine + Comment;
            }
            catch(Exception exp)
            {
                MLogger.WriteError("error on writeing hovered node info", exp, true);
            }
            return "";
        }

        /// <summary>
        /// Merges rather than replaces attachments: with A and B here and B and C in data, the new
        /// element holds B and C copied from data plus A carried over.
        /// </summary>
        public override void Update(ITreeViewData data)
        {
            IsLoading = true;
            
            // Collected before Element is replaced, because afterwards the old attachments can no
            // longer be reached.
            var filter = (from els in this.Element.Descendants(MStructure.Attachment.StringValue)
                          where data.Element.Descendants(MStructure.Attachment.StringValue).All(x2 => x2.Value != els.Value)
                          select els).ToList();

            Element = new XElement(data.Element);
            
            foreach (var el in filter)
            {
                if (Element.Element(MStructure.Attachments.StringValue) == null) Element.SetElementValue(MStructure.Attachments.StringValue, "");
                // The old nodes still have their old parent, and XContainer.Add copies such a
                // node, so the discarded tree is not changed.
                Element.Element(MStructure.Attachments.StringValue)?.Add(el);
            }
            
            Name = data.Name;
            Id = data.Id;
            OriginalId = data.OriginalId;
            ObjectID = data.ObjectID;
            ParentID = data.ParentID;
            Comment = data.Comment;
            Status = data.Status;
            // Adds only data's attachment names that are not already listed, then derives
            // HasAttachments from the merged count; no event is raised because loading is on.
            data.Attachments.Where(x => Attachments.All(x2 => x2 != x)).ToList().ForEach(Attachments.Add);
            HasAttachments = Attachments.Count > 0;

            IsLoading = false;
        }

        /// <summary>
        /// Structure objects carry no user and no instruments, so both lookups return null, unlike
        /// the empty objects a measurement returns.
        /// </summary>
        public override UserData GetUserData()
        {
            return null;
        }

        public override Instruments GetInstrumentInfo()
        {
            return null;
        }

        /// <summary>
        /// Looks up and caches the caption once per id, in Constants.CurrentLanguage at the time of
        /// the first call, and returns the cached value on later calls. An id with no matching
        /// structure object is cached as an empty string.
        /// </summary>
        public static string GetDefaultCaption(int structureObjectId)
        {
            if (!captions.TryGetValue(structureObjectId, out string res))
            {
                res = captions[structureObjectId] = IntLayer.StructureObjects.FirstOrDefault(item => item.Id == structureObjectId)?.GetCaption(Constants.CurrentLanguage, false) ?? "";
            }
            return res;
        }
    }
}
