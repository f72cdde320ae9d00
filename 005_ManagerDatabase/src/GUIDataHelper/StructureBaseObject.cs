/*
 * Grid row object for one structure tree node: it wraps the node's ITreeViewData in a
 * TreeViewDataMask and exposes its name, comment and parameter values, while keeping its own
 * Status. Status is updated from two sources: the node's Status changes, and changes to
 * SingleTestCollection, whose list events fold every single test's status into one value. When the
 * node reports IsModified, the parameter collection is disposed and rebuilt from the stored
 * parameter ids. Dispose removes both event handlers and disposes the parameters; it must be
 * called to detach this object from the tree data.
 */
namespace Manager.Database.GUIDataHelper
{
    using System.ComponentModel;
    using System.Collections.Generic;

    using DevExpress.Utils.Extensions;

    using Common.Attributes;
    using InterLayer.Common.Statuses;
    using ResourceDealer.Properties;
    using Interfaces;
    using AppUtility;

    /// <summary>
    /// A strucure object used for the gui
    /// </summary>
    /// <seealso cref="IStructureBaseObject" />
    public class StructureBaseObject : IStructureBaseObject
    {
        private IBaseObjectBindingList _SingleTestCollection = new IBaseObjectBindingList();
        private PropertyParameterCollection properties = new PropertyParameterCollection();
        /// <summary>
        /// Starts as NotChecked until the test list changes or the node reports a status.
        /// </summary>
        private GeneralStatusWraper _Status = new GeneralStatusWraper(GeneralStatus.NotChecked);
        private string _TestStandard = string.Empty;
        private string _ObjectName = string.Empty;
        /// <summary>
        /// Kept so that Tvd_PropertyChanged can rebuild the parameter collection with the same ids.
        /// </summary>
        private int[] _ParameterIds;

        [System.ComponentModel.Browsable(false)]
        public bool IsLoading { get; set; }
        [System.ComponentModel.Browsable(false)]
        public bool IsNew { get; set; }

        [System.ComponentModel.Browsable(false)]
        public IBaseObjectBindingList SingleTestCollection
        {
            get { return _SingleTestCollection; }
            set { _SingleTestCollection = value; }
        }

        /// <summary>
        /// Gets or sets the data of the node in the treeview the object belongs to.
        /// </summary>
        /// <value>
        /// The tv d mask.
        /// </value>
        [System.ComponentModel.Browsable(false)]
        public TreeViewDataMask TvdMask { get; set; }

        /// <summary>
        /// Null when the mask or its tree data is missing; Comment below has no such guard.
        /// </summary>
        public string Name => this.TvdMask?.TvData?.Name;

        [System.ComponentModel.Browsable(false)]
        public PropertyParameterCollection Properties
        {
            get { return this.properties; }
            set
            {
                // Raising "Properties" lets bound views refresh. The in-place rebuild in
                // Tvd_PropertyChanged bypasses this setter, so that rebuild raises no "Properties"
                // notification.
                this.properties = value; this.OnPropertyChanged("Properties");
            }
        }

        /// <summary>
        /// Gets or sets the status of the structure.
        /// </summary>
        /// <value>
        /// The status.
        /// </value>
        [DisplayNameLocalized(nameof(Resources.Status), typeof(Resources))]
        public GeneralStatusWraper Status
        {
            get { return this._Status; }
            set
            {
                this._Status = value;
                this.OnPropertyChanged("Status");
            }
        }

        [DisplayNameLocalized(nameof(Resources.TestStandard), typeof(Resources))]
        public string TestStandard
        {
            get { return this._TestStandard; }
            set
            {
                this._TestStandard = value;
                this.OnPropertyChanged("TestStandard");
            }
        }

        public string Comment => this.TvdMask.TvData.Comment;

        [DisplayNameLocalized(nameof(Resources.StructurePath), typeof(Resources))]
        public string StructurePath { get; set; }

        [DisplayNameLocalized(nameof(Resources.ApplianceID), typeof(Resources))]
        public string ObjectName
        {
            get { return this._ObjectName; }
            set
            {
                this._ObjectName = value;
                this.OnPropertyChanged("ObjectName");
            }
        }

        /// <summary>
        /// Private, so every instance also goes through the public constructor and always has
        /// parameter ids.
        /// </summary>
        private StructureBaseObject(ITreeViewData tvd)
        {
            this.TvdMask = new TreeViewDataMask(tvd);
            this.TvdMask.TvData.PropertyChanged += this.Tvd_PropertyChanged;
            this.SingleTestCollection.ListChanged += this.SingleTestCollection_ListChanged;
        }

        public StructureBaseObject(ITreeViewData tvd, int[] parameterIds) : this(tvd)
        {
            _ParameterIds = parameterIds;
            this.Properties = this.TvdMask?.GetParameterCollection(parameterIds);
        }

        private void SingleTestCollection_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Starts from GoodData and combines each test's status into it, so an empty list
            // yields GoodData; assigning Status raises its change notification.
            GeneralStatusWraper status = new GeneralStatusWraper(GeneralStatus.GoodData);
            foreach (var singleTest in this.SingleTestCollection)
            {
                status = MStatus.CalculateStatus(singleTest.Status, status);
            }

            this.Status = status;
        }

        void Tvd_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "IsModified":
                    // Old parameters are disposed before they are removed, then replaced by a
                    // fresh collection built from the current tree data.
                    this.Properties.ForEach(x => x.Dispose());
                    this.Properties.Clear();
                    this.Properties.AddRange(this.TvdMask?.GetParameterCollection(_ParameterIds));
                    break;
                case "Status":
                    // Copies the node's status, which stands until the next change to the test
                    // list recomputes it.
                    this.Status = this.TvdMask.TvData.Status;
                    break;
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local so that an unsubscription between the check and the
            // call cannot leave a null delegate to invoke.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        public void Dispose()
        {
            // The handlers are removed before the list is cleared, so Clear does not trigger a
            // status recalculation on an object being torn down. The parameters are disposed but
            // stay in the collection.
            this.TvdMask.TvData.PropertyChanged -= Tvd_PropertyChanged;
            this.Properties.ForEach(x => x.Dispose());

            this.SingleTestCollection.ListChanged -= this.SingleTestCollection_ListChanged;
            this.SingleTestCollection.Clear();
        }
    }
}
