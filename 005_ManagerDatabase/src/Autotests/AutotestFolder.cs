/*
 * Represents a folder node in the autotest tree. A folder is created either with a freshly
 * generated key or from a stored node element, and is written back as a node element typed as a
 * folder. It links to its parent only through a string id, and it holds a reference to an autotest
 * template that it disposes together with itself.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using Manager.Util;

namespace Manager.Database.Autotests
{
    public class AutotestFolder : IAutotestTreeListItem, INotifyPropertyChanged, IDisposable
    {
        // ---------------------------------------------------------------
        #region Constructor
        // contructor for creating new nodes.
        // ---------------------------------------------------------------
        public AutotestFolder(AutotestTemplate template, string name, string parentId)
        {
            Name = name;
            // New folders get a fresh unique key, while the XML constructor keeps the stored id.
            Id = DatabaseUtils.GetUniqueKey();
            ParentId = parentId;

            AutotestTemplate = template;
        }

        // contructor for creating a node from store params.
        public AutotestFolder(AutotestTemplate template, XElement folder)
        {
            // The id comes from an attribute, but the name and parent id come from child elements;
            // if any of them is absent, Value is read on null and a NullReferenceException is
            // thrown.
            Id = folder.Attribute(MStructure.Id.StringValue).Value;
            Name = folder.Element(MStructure.Name.StringValue).Value;
            ParentId = folder.Element(MStructure.ParentID.StringValue).Value;

            AutotestTemplate = template;
        }
        #endregion Constructor

        #region implement IAutotestTreeListItem

        /// <inheritdoc />
        public string Id { get; set; }

        /// <inheritdoc />
        public string ParentId { get; set; }

        /// <inheritdoc />
        public string Name { get; set; }

        /// <inheritdoc />
        public AutotestTemplate AutotestTemplate { get; private set; }

        /// <inheritdoc />
        public bool IsShortcut { get; set; }

        public bool IsLoading { get; set; }

        /// <inheritdoc />
        public IAutotestTreeListItem DeepCopy(bool createUniqueId = false)
        {
            // MemberwiseClone copies every field shallowly, so the copy shares the same
            // AutotestTemplate instance and PropertyChanged subscribers, and IsShortcut and
            // IsLoading carry over.
            var tmp = (AutotestFolder) this.MemberwiseClone();
            // Without createUniqueId, the copy keeps the source's Id, so both items carry the same
            // key.
            if (createUniqueId)
            {
                tmp.Id = DatabaseUtils.GetUniqueKey();
            }
            tmp.Name = Name;
            return tmp;
        }
        #endregion implement IAutotestTreeListItem

        public void Dispose()
        {
            // Disposes the referenced template even when a copy made by DeepCopy still points to
            // the same instance.
            if (AutotestTemplate != null)
            {
                AutotestTemplate.Dispose();
            }
        }

        /// <inheritdoc />
        public XElement ToXML()
        {
            var itemXEl = new XElement(MStructure.AT_Node.StringValue);
            itemXEl.SetAttributeValue(MStructure.Id.StringValue, Id);

            // The type element marks this node as a folder, which sets it apart from other kinds
            // of items written as the same node element.
            itemXEl.SetElementValue(MStructure.AT_Type.StringValue, LinkNodeType.Folder);
            itemXEl.SetElementValue(MStructure.Name.StringValue, Name);
            itemXEl.SetElementValue(MStructure.AT_ParentId.StringValue, ParentId);

            return itemXEl;
        }

        #region INotifyPropertyChanged

        /// <summary>
        /// Indicates whether a property belonging to this <see cref="AutotestFolder"/> has been changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="propertyName">name of the PropertyChanged property</param>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion INotifyPropertyChanged

        /// <inheritdoc />
        public void SetAutotestTemplate(AutotestTemplate autotestTemplate)
        {
            // Replaces the reference without disposing the template it held before.
            AutotestTemplate = autotestTemplate;
        }
    }
}
