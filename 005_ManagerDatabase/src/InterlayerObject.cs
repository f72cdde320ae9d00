using InterLayer.Common.Statuses;
using InterLayer.Core;
using Manager.Database.DataSets;
using Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;
using System;
using System.ComponentModel;
using System.Xml.Linq;

namespace Manager.Database
{
    /// <summary>
    /// Base of the views of one catalogue object of a project node (a measurement, an
    /// inspection): the catalogue definition, the tree node it was read from, its rows, value and
    /// status.
    /// </summary>
    public abstract class InterlayerObject<T> : IBaseObject where T : BaseCoreEntity
    {
        private GeneralStatusWraper status;
        private bool isNew = true;
        private bool isLoading;
        private object value;
        private string comment;

        protected InterlayerObject()
        {
            Values = new BindingList<IRowObject>();
        }

        protected InterlayerObject(T baseInterlayerObjectDefinition) : this()
        {
            BaseInterlayerObjectDefinition = baseInterlayerObjectDefinition;
        }

        public T BaseInterlayerObjectDefinition { get; set; }

        public string UniqueId { get; set; }
        public string FunctionPath { get; set; }

        public GeneralStatusWraper Status { get => status; set { status = value; OnPropertyChanged(nameof(Status)); } }

        public ITreeViewData TreeVieeDataInfo { get; set; }
        public ListTableRowData RowDataSets { get; set; }
        public BindingList<IBaseObject> BaseObjectList { get; set; }
        public BindingList<IRowObject> Values { get; set; }

        [Browsable(false)]
        public bool IsLoading { get => isLoading; set => isLoading = value; }
        [Browsable(false)]
        public bool IsNew { get => isNew; set => isNew = value; }
        [Browsable(false)]
        public object Value { get => value; set { this.value = value; OnPropertyChanged(nameof(Value)); } }

        public string Comment { get => comment; set { comment = value; OnPropertyChanged(nameof(Comment)); } }

        /// <summary>
        /// The caption of the catalogue definition.
        /// </summary>
        public string Name { get => BaseInterlayerObjectDefinition?.Caption; }

        /// <summary>
        /// The element of the tree node as it stands in the project.
        /// </summary>
        public virtual XElement ToXML()
        {
            return TreeVieeDataInfo?.Element;
        }

        public virtual void CalculateFormulas()
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public virtual void Dispose()
        {
        }
    }
}
