/*
 * Represents a tree node that points to an autotest by id inside an AutotestTemplate. A link is
 * either created new with a unique key or rebuilt from XML, and ToXML writes the same fields back
 * as a link node. Renaming a link also renames the autotest it targets, unless the link is
 * loading, has no template or is a shortcut. PropertyChanged is raised for ParentId and
 * AutotestID. Dispose disposes the whole referenced template.
 */
using Manager.Util;
using System;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;

namespace Manager.Database.Autotests
{
    /// <summary>
    /// Autotest pointer in list of autotests
    /// </summary>
    public class AutotestLink : IAutotestTreeListItem, INotifyPropertyChanged, IDisposable
    {
        public AutotestLink(AutotestTemplate template, string name, string parentId)
        {
            // Name is assigned before AutotestTemplate, so its setter sees a null template here
            // and renames no autotest.
            Name = name;
            Id = DatabaseUtils.GetUniqueKey();
            ParentId = parentId;
            AutotestTemplate = template;
        }

        public AutotestLink(AutotestTemplate template, XElement xLink)
        {
            Id = xLink.Attribute(MStructure.Id.StringValue).Value;
            Name = xLink.Element(MStructure.Name.StringValue).Value;
            ParentId = xLink.Element(MStructure.ParentID.StringValue).Value;
            // The shortcut flag is read as a number: "0" gives false and any other integer gives
            // true. If the element is absent, the flag stays false.
            if (xLink.Element(MStructure.AT_IsShortcut.StringValue) != null)
                IsShortcut = Convert.ToBoolean(short.Parse(xLink.Element(MStructure.AT_IsShortcut.StringValue).Value));
            AutotestTemplate = template;
        }

        public AutotestLink(AutotestTemplate template, string name, string parentId, string at) : this(template, name, parentId)
        {
            // The target id is set only after the chained constructor, so it is still null when
            // Name is assigned.
            AutotestID = at;
        }

        public string Id { get; set; }

        private string parentId;
        public string ParentId
        {
            get { return parentId; }
            set
            {
                parentId = value;
                OnPropertyChanged("ParentId");
            }

        }

        public AutotestTemplate AutotestTemplate { get; private set; }


        private string autotestid;
        public string AutotestID
        {
            get { return autotestid; }
            set
            {
                autotestid = value;
                OnPropertyChanged("AutotestID");
            }
        }

        private string name;
        public string Name
        {
            get { return name; }
            set
            {
                // The target is found by AutotestID in the template's autotest items. If nothing
                // matches, only the link's own name changes.
                if (!IsLoading && AutotestTemplate != null && !IsShortcut)
                {
                    var autotest = AutotestTemplate.AutotestItems.FirstOrDefault(x => x.Id == AutotestID);
                    if (autotest != null)
                        autotest.Name = value;
                }
                name = value;

            }
        }

        public bool IsShortcut { get; set; }

        public bool IsLoading { get; set; }

        /// <summary>
        /// The copy keeps the same Id unless createUniqueId is true, and it shares the same
        /// template reference.
        /// </summary>
        public IAutotestTreeListItem DeepCopy(bool createUniqueId = false)
        {
            var autotestLink = new AutotestLink(AutotestTemplate, Name, ParentId, AutotestID);
            autotestLink.IsShortcut = IsShortcut;
            autotestLink.Id = Id;
            if (createUniqueId)
            {
                autotestLink.Id = DatabaseUtils.GetUniqueKey();
            }
            return autotestLink;
        }

        public void Dispose()
        {
            if (AutotestTemplate != null)
                AutotestTemplate.Dispose();
        }

        public XElement ToXML()
        {
            var xElement = new XElement(MStructure.AT_Node.StringValue);
            xElement.SetAttributeValue(MStructure.Id.StringValue, Id);
            xElement.SetElementValue(MStructure.AT_Type.StringValue, LinkNodeType.Autotest);
            xElement.SetElementValue(MStructure.Name.StringValue, Name);
            xElement.SetElementValue(MStructure.AT_Link.StringValue, AutotestID);
            xElement.SetElementValue(MStructure.AT_ParentId.StringValue, ParentId);
            // The flag is stored as 0 or 1, which the XML constructor reads back with short.Parse.
            xElement.SetElementValue(MStructure.AT_IsShortcut.StringValue, Convert.ToByte(IsShortcut));

            return xElement;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The new template replaces the previous one without disposing it.
        /// </summary>
        public void SetAutotestTemplate(AutotestTemplate autotestTemplate)
        {
            AutotestTemplate = autotestTemplate;
        }
    }
}
