/*
 * Holds one custom inspection: a name, a scope and a list of item definitions, all mirrored in an
 * XElement that is the form written to file. A new instance builds its element with a fresh id, a
 * timestamp and one default item. An instance read from XML takes its id, name and scope from the
 * given element. Items are read from the element's IT_BaseTests children on the first access to
 * InspectionItems; after that the list and the element are separate, so changes must be made to
 * both, as DeepCopy does. The Name and InspectionScope setters raise PropertyChanged but do not
 * write to the element.
 */
using ResourceDealer.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Linq;
using Manager.Util;
using Manager.Database.InterlayerTools;
using Manager.Database.GUIDataHelper;
using Manager.AppUtility;


namespace Manager.Database.DataSets
{
    public class CustomInspectionDefinition : INotifyPropertyChanged
    {
        #region Variables

        private BindingList<CustomInspectionItemDefinition> _inspectionItems;

        private string _Name;
        private InspectionScpoe _InspectionScope;

        private XElement _xElement;

        private int _focusedItemHandler = -1;

        #endregion Variables

        #region Construstors

        public CustomInspectionDefinition()
        {
            // The properties are set first so that the element built below carries the same name,
            // scope and id.
            Name = Resources.CustomInspection;
            InspectionScope = InspectionScpoe.SelecedRaster;
            Id = DatabaseUtils.GetUniqueKey();

            XElement = new XElement(MStructure.CustomInspectionTest.StringValue
            , new XAttribute(MStructure.Id.StringValue, Id));
            XElement.SetElementValue(MStructure.Name.StringValue, Name);
            XElement.SetElementValue(MStructure.InspectionScope.StringValue, (int)InspectionScope);
            XElement.SetElementValue(MStructure.IT_DateTime.StringValue, MDateTime.GetSolrerelFormat(DateTime.Now));
            // The IT_BaseTests container must exist before the default item is added. That item
            // lives only in the element until InspectionItems is first read.
            XElement.Add(new XElement(MStructure.IT_BaseTests.StringValue));
            XElement.Element(MStructure.IT_BaseTests.StringValue)?.Add(new CustomInspectionItemDefinition().XElement);
        }

        public CustomInspectionDefinition(XElement xml)
        {
            // Only id, name and scope are parsed here; the items wait for the first read of
            // InspectionItems.
            XElement = xml;
            parseXML(XElement);
        }
        #endregion Construstors

        #region Properties


        public string Id { get; set; }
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
        public InspectionScpoe InspectionScope
        {
            get
            {
                return _InspectionScope;
            }
            set
            {
                _InspectionScope = value;
                OnPropertyChanged("InspectionScope");
            }
        }

        public XElement XElement
        {
            get
            {
                return _xElement;
            }
            private set
            {
                _xElement = value;
            }
        }

        #endregion Properties
        #region Methods

        private void parseXML(XElement xElement)
        {
            // A missing Id attribute, Name element or InspectionScope element throws
            // NullReferenceException to the caller.
            Id = XElement.Attribute(MStructure.Id.StringValue).Value;
            Name = XElement.Element(MStructure.Name.StringValue).Value;
            // Enum.Parse accepts the numeric text that the constructor writes as well as a member
            // name; for example, text "1" gives the member whose value is 1.
            InspectionScope = (InspectionScpoe)Enum.Parse(typeof(InspectionScpoe), XElement.Element(MStructure.InspectionScope.StringValue).Value);
        }

        private BindingList<CustomInspectionItemDefinition> GetInspectionItems()
        {
            // The collection sets each item's LevelIndent from a parent that is already in the
            // list, so an item is indented only if it comes after its parent in the XML; for
            // example, parent 0, child 1, grandchild 2.
            CustomInspectionDefinitionCollection list = new CustomInspectionDefinitionCollection();
            foreach (var item in XElement.Element(MStructure.IT_BaseTests.StringValue).Elements())
            {
                list.AddnewCutomsInspection(new CustomInspectionItemDefinition(item));
            }


            return list;
        }

        public CustomInspectionDefinition DeepCopy()
        {
            var tmp = new CustomInspectionDefinition();
            // Reading InspectionItems loads the default item of the new element; Clear drops it
            // from the list and RemoveNodes from the element before the copies are added.
            tmp.InspectionItems.Clear();
            tmp.XElement.Element(MStructure.IT_BaseTests.StringValue).RemoveNodes();
            tmp.Name = this.Name;
            tmp.InspectionScope = this.InspectionScope;
            tmp.XElement.SetElementValue(MStructure.Name.StringValue, tmp.Name);
            tmp.XElement.SetElementValue(MStructure.InspectionScope.StringValue, (int)tmp.InspectionScope);
            tmp.XElement.SetElementValue(MStructure.IT_DateTime.StringValue, MDateTime.GetSolrerelFormat(DateTime.Now));


            // Maps each original item id to its copy's id so that children can point at their
            // copied parent. Example: A (parent -1) becomes A2 and ids[A] = A2; B with parent A
            // then gets ParentId A2. A parent not yet seen, because it comes later in the list or
            // does not exist, gives -1.
            Dictionary<string, string> ids = new Dictionary<string, string>();
            foreach (var def in InspectionItems)
            {
                var newItem = def.DeepCopy();
                ids[def.Id] = newItem.Id;
                if (ids.ContainsKey(def.ParentId))
                    newItem.ParentId = ids[def.ParentId];
                else
                    newItem.ParentId = "-1";

                // Setting the ParentId property does not update the XML, so the element is written
                // here as well.
                newItem.XElement.SetElementValue(MStructure.ParentID.StringValue, newItem.ParentId);
                // The copy goes into both the list and the element, since after loading they are
                // not linked.
                tmp.InspectionItems.Add(newItem);
                tmp.XElement.Element(MStructure.IT_BaseTests.StringValue).Add(newItem.XElement);
            }

            return tmp;

        }
              
        public XElement GetXmlWithEmptyValues()
        {
            
            // Works on a copy made by the XElement copy constructor, so this object's element is
            // left unchanged.
            var elemetn = new XElement(XElement);
            foreach (var item in elemetn.Element(MStructure.IT_BaseTests.StringValue).Elements())
            {
                // Each item's Value child is set to 7, and it is created if absent.
                item.SetElementValue(MStructure.Value.StringValue, 7);
            }


            return elemetn;
        }

        public BindingList<CustomInspectionItemDefinition> InspectionItems
        {
            get
            {
                // The list is loaded once. Setting the property to null makes the next read
                // rebuild it from the element.
                if (_inspectionItems == null)
                {
                    _inspectionItems = GetInspectionItems();
                }
                return _inspectionItems;
            }
            set
            {
                _inspectionItems = value;
            }
        }
        #endregion Methods

        public int FocusedItemHandler { get => _focusedItemHandler; set => _focusedItemHandler = value; }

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
