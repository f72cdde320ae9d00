/*
 * Defines one item of a custom inspection: its name, value type and parent id, plus an XElement
 * holding the same data. Every constructor first builds a default item with a key from
 * DatabaseUtils.GetUniqueKey(4), parent -1 and the data type with Id 39. The XML constructor then
 * replaces the element and reads its values from it. ValueType and SetParentId keep the element in
 * step, but Name and the ParentId property do not, so callers write those to the element
 * themselves, as DeepCopy does.
 */
using ResourceDealer.Properties;
using System.ComponentModel;
using System.Xml.Linq;
using System.Linq;
using Manager.Util;
using Manager.Database.InterlayerTools;
using Manager.Database.Interfaces;
using static InterLayer.InterLayer;
using InterLayer.Common;
using System;

namespace Manager.Database.DataSets
{
    public class CustomInspectionItemDefinition : INotifyPropertyChanged, IInspectionValue
    {

        #region Variables

        private string _Name;
        private GlobalParameterDataType _ValueType;
        private XElement _xElement;

        private int levelIndent = 0;

        #endregion Variables

        #region Constructors


        /// <summary>
        /// Always use this constructor only when adding a new inspection item
        /// </summary>
        public CustomInspectionItemDefinition()
        {
            Name = Resources.CustomInspection;

            // XElement is still null at this point, so the ValueType setter skips its XML write;
            // the data type is written to the element further below instead.
            ValueType = IntLayer.ParameterDataTypes.First(x => x.Id == 39);             
            // -1 marks an item with no parent; CustomInspectionDefinition.DeepCopy also uses it
            // for items whose parent was not copied.
            ParentId = "-1";

            Id = DatabaseUtils.GetUniqueKey(4);
            XElement = new XElement(MStructure.IT_BaseTest.StringValue
                , new XAttribute(MStructure.Id.StringValue, Id));


            XElement.SetElementValue(MStructure.ParentID.StringValue, ParentId);
            XElement.SetElementValue(MStructure.Name.StringValue, Name);
            XElement.SetElementValue(MStructure.IT_DataType.StringValue, ValueType.Id);
        }

        /// <summary>
        /// Only for specific types of inspection item
        /// </summary>
        public CustomInspectionItemDefinition(string parentId)
            : this()
        {
            SetParentId(parentId);
        }

        public CustomInspectionItemDefinition(XElement xml)
            : this()
        {

            // Replaces the element built by this(). Its fresh Id and default values are then
            // overwritten by parseXML.
            XElement = xml;
            parseXML();
        }
        #endregion Constructors

        #region Methods

        private void parseXML()
        {
            Name = XElement.Element(MStructure.Name.StringValue).Value;
            ParentId = XElement.Element(MStructure.ParentID.StringValue).Value;
            // IT_DataType must hold integer text, or int.Parse throws FormatException. The
            // ValueType setter writes the same id back into the element.
            ValueType = IntLayer.ParameterDataTypes.GetById(int.Parse(XElement.Element(MStructure.IT_DataType.StringValue).Value));
            Id = XElement.Attribute(MStructure.Id.StringValue).Value;
        }


        public void SetParentId(string _parentId)
        {
            ParentId = _parentId;
            XElement.SetElementValue(MStructure.ParentID.StringValue, _parentId);
        }

        public CustomInspectionItemDefinition DeepCopy()
        {
            // The copy gets a new Id but keeps the original ParentId; a caller copying a whole
            // tree remaps ParentId afterwards.
            var tmp = new CustomInspectionItemDefinition(ParentId);//Copy by Parent id in addd child
            tmp.Name = Name;
            tmp.ValueType = ValueType;
            // The ValueType setter already writes the type. The name must be written here because
            // its setter does not touch the element.
            tmp.XElement.SetElementValue(MStructure.IT_DataType.StringValue, tmp.ValueType.Id);
            tmp.XElement.SetElementValue(MStructure.Name.StringValue, tmp.Name);

            return tmp;

        }

        #endregion Public methods

        #region Properties

        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
                OnPropertyChanged("Name");
            }
        }
        public GlobalParameterDataType ValueType
        {
            get
            {
                return _ValueType;
            }
            set
            {
                _ValueType = value;
                XElement?.SetElementValue(MStructure.IT_DataType.StringValue, ValueType.Id);
                OnPropertyChanged("ValueType");
            }
        }
        public string Id { get; set; }

        /// <summary>
        /// This value is not part of the element and is not copied by DeepCopy.
        /// </summary>
        public MPredefinedValue Value { get; set; }

        public string ParentId { get; set; }

        public XElement XElement
        {
            get
            {
                return _xElement;
            }
            private set
            {
                _xElement = value;
                OnPropertyChanged("XElement");
            }
        }

        /// <summary>
        /// Set by CustomInspectionDefinitionCollection when the item is added; it is not stored in
        /// the XML.
        /// </summary>
        public int LevelIndent { get => levelIndent; set => levelIndent = value; }

        #endregion Properties

        #region Interface INotifyPropertyChanged Implementation 
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

        }
        #endregion

    }
}
