/*
 * Holds picture file references. Each one has a display name, usually derived from its path, and
 * may have a source XML element. The collection builds references from elements and removes them
 * from both the list and the XML.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Collections;

namespace Manager.Database.PictureRefsClasses
{
    public class FileRef
    {
        #region variables
        string filePath, name;
        XElement xelement;
        #endregion
        #region properties
        public string FilePath
        {
            get { return filePath; }
            set { filePath = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public XElement Xelement
        {
            get { return xelement; }
            set { xelement = value; }
        }

        #endregion
        /// <summary>
        /// Reads the Name attribute first, then the element text as the path. ReadString advances
        /// the reader.
        /// </summary>
        public FileRef(XmlReader xmlReader)
        {
            name = xmlReader["Name"];
            filePath=xmlReader.ReadString();
        }

        public FileRef(string _name, string _filePath)
        {
            name = _name;
            filePath = _filePath;
        }

        /// <summary>
        /// Only the last '/' segment is kept, and then text up to the first '_' is dropped.
        /// "pics/12_photo.jpg" becomes "photo.jpg". With neither character present, the whole
        /// string is used.
        /// </summary>
        public FileRef(string filePath)
        {
            var tempName = filePath.Substring(filePath.LastIndexOf("/")+1);
            Name = tempName.Substring(tempName.IndexOf("_") + 1);
            this.filePath = filePath;
        }

        /// <summary>
        /// The element's text is the path. The element is kept so RemoveItem can detach it.
        /// </summary>
        public FileRef(XElement el):this(el.Value)
        {
            xelement = el;
        }
    }

    public class FileRefCollection : List<FileRef>
    {
        public FileRefCollection(IEnumerable<XElement> elements)
        {
            FileRef tempRef=null;
            foreach (var element in elements)
            {
                tempRef = new FileRef(element);
                this.Add(tempRef);
            }
        }
        public FileRefCollection()
        {
        }
        /// <summary>
        /// The item needs an Xelement with a parent, so items built from strings or a reader fail
        /// here. The XML is removed first, so if that step throws, the list is unchanged.
        /// </summary>
        public void RemoveItem(FileRef item)
        {
            item.Xelement.Remove();
            Remove(item);
        }
    }
}
