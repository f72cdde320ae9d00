/*
 * Reads and writes the header block kept with saved objects: save time, library version, a local
 * revision number, and, for ObjectHeaderData, the last created parameter id. FromXml builds an
 * ObjectHeaderData from whichever child elements exist and leaves the others at their defaults.
 * FromSqLite reads only the save time. ToXml writes the current time and the running library's
 * version and revision, not the stored properties, and the subclass appends its id.
 * IsComptabileVersion compares the stored version with the InterLayer.dll found on the execution
 * path.
 */
using SmartHelpers;
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace InterLayer.Common.HeaderData
{
    /// <summary>
    /// HeaderData object for objects
    /// </summary>
    [Serializable]
    public class ObjectBaseHeaderData
    {
        public DateTime LastSavedDateTime { get; private set; }

        public string InterLayerVersion { get; private set; }

        public long LocalSvnVersion { get; private set; }

        public const string XmlMasterNodeName = "HeaderData";

        #region <constructor>
        /// <summary>
        /// New header data carries the running library's version; the save time and revision stay
        /// at their defaults until read from storage.
        /// </summary>
        public ObjectBaseHeaderData()
        {
            InterLayerVersion = IntLayer.AssemblyVersionString;
        }

        public ObjectBaseHeaderData(ObjectBaseHeaderData headerData)
        {
            LastSavedDateTime = headerData.LastSavedDateTime;
            InterLayerVersion = headerData.InterLayerVersion;
            LocalSvnVersion = headerData.LocalSvnVersion;
        }
  
        #endregion

        #region <from/to xml>
        /// <summary>
        /// Returns the derived ObjectHeaderData so the subclass's FromXml can reuse it and add its
        /// own field. For example, XML without LocalSvnRevision leaves LocalSvnVersion at 0, and
        /// LastCreatedParameterId keeps -1 from the constructor.
        /// </summary>
        public static ObjectHeaderData FromXml(XElement xElement)
        {
            // Dates are parsed with the sl-SI culture, not the current thread culture.
            CultureInfo Culture = new CultureInfo("sl-SI");

            var ohd = new ObjectHeaderData();

            // commit data?
            if (xElement.Element("LastSavedDateTime") != null)
            {                
                ohd.LastSavedDateTime = DateTime.Parse(xElement.Element("LastSavedDateTime").Value, Culture);
            }
            
            // core version
            if (xElement.Element("InterLayerVersion")!=null)
            {
                ohd.InterLayerVersion = xElement.Element("InterLayerVersion").Value;
            }

            // local svn version
            if (xElement.Element("LocalSvnRevision") != null)
            {
                // The XML element is named LocalSvnRevision while the property is LocalSvnVersion;
                // non-numeric text makes Convert.ToInt64 throw.
                ohd.LocalSvnVersion = Convert.ToInt64(xElement.Element("LocalSvnRevision").Value);
            }


            return ohd;
        }

        public static ObjectHeaderData FromSqLite(DataRow dataRow)
        {
            var ohd = new ObjectHeaderData();

            if (dataRow.Table.Columns.Contains("LastSavedDateTime"))
            {
                // Only the save time is taken from a row, and it is converted with the current
                // culture; both version fields keep their constructor defaults.
                ohd.LastSavedDateTime = Convert.ToDateTime(dataRow["LastSavedDateTime"].ToString());
            }

            return ohd;
        }

        /// <summary>
        /// Writes DateTime.Now in round-trip "o" format and the running assembly's version and
        /// revision, so the output records when and with which version the save happened.
        /// </summary>
        public XElement ToXml()
        {
            XElement xElement = new XElement(XmlMasterNodeName);
            
            // LastSavedDateTime
            xElement.Add(new XElement("LastSavedDateTime", string.Format("{0:o}", DateTime.Now)));

            xElement.Add(new XElement("InterLayerVersion", IntLayer.AssemblyVersionString));

            xElement.Add(new XElement("LocalSvnRevision", IntLayer.LocalSvnRevision));

            return xElement;
        }
        #endregion

        #region <is compatible version>

        public bool IsComptabileVersion()
        {
            if (string.IsNullOrEmpty(InterLayerVersion)) return true;
            var deserializedVersion = new Version(InterLayerVersion);
            Assembly a = Assembly.LoadFrom(System.IO.Path.Combine(ExecAssembllyPaths.AssembllyExecPath, "InterLayer.dll"));

            if (a.GetName().Version.CompareTo(deserializedVersion) >= 0) return true;

            return false;
        }

        #endregion
    }

    [Serializable]
    public class ObjectHeaderData : ObjectBaseHeaderData
    {
        public int LastCreatedParameterId { get; internal set; }

        #region <constructor>
        public ObjectHeaderData()
        {
            // -1 means no parameter id has been recorded yet.
            LastCreatedParameterId = -1;
        }

        public ObjectHeaderData(ObjectBaseHeaderData headData, int lastSavingId) :
            base(headData)
        {
            LastCreatedParameterId = lastSavingId;
            
        }

        #endregion

        #region <from/to xml>
        /// <summary>
        /// Hides the base method with new, so a call through an ObjectBaseHeaderData reference runs
        /// the base FromXml and skips LastCreatedParameterId.
        /// </summary>
        public static new ObjectHeaderData FromXml(XElement xElement)
        {
            var ohd = ObjectBaseHeaderData.FromXml(xElement);

            // called Id : because of compatibility
            if (xElement.Element("LastCreatedParameterId") != null)
            {
                ohd.LastCreatedParameterId = Convert.ToInt32(xElement.Element("LastCreatedParameterId").Value);
            }

            return ohd;
        }

 
        /// <summary>
        /// Also hides rather than overrides: through a base reference the written XML lacks
        /// LastCreatedParameterId.
        /// </summary>
        public new XElement ToXml()
        {
            XElement xElement = base.ToXml();

            xElement.Add(new XElement("LastCreatedParameterId", LastCreatedParameterId.ToString()));

            return xElement;
        }
        #endregion
    }
}
