/*
 * Wraps one generic-value XML entry as an Id string, a ParameterId number and a dictionary of
 * attribute texts keyed by integer Id. The XML constructor fills these from the element's Id
 * attribute and its child elements. ToXML builds a fresh GV element in the layout that constructor
 * reads back. GetPropertyValue looks up one attribute text by its Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Xml.Linq;
using InterLayer;
using InterLayer.DBParameters.DataSets.StructureParameters;
using InterLayer.Common.CommonSimpleNodes;
using static Manager.Util.MStructure;
using Manager.Util;
using Manager.Database.StructureDefinition.Parameters;
using System.Windows.Forms;




namespace Manager.Database.AffiliationFromFile
{
    /// <summary>
    /// AffiliationObject to work with object referencing a One file
    /// </summary>
    public class AffiliationObject
    {
        #region private parameters
        private XElement clientEntryXML;
        private string id;
        private int parameterId;
        Dictionary<int, string> attributes;
        #endregion

        #region public members
        /// <summary>
        /// The Empty constructor
        /// </summary>
        public AffiliationObject()
        {
            // Created before the XML constructor body runs, since that constructor chains here and
            // then adds parsed attributes to this dictionary.
            this.Attributes = new Dictionary<int, string>();
        }

        /// <summary>
        /// Overloaded constructor taking an XML element 
        /// </summary>
        /// <param name="clientEntry">XElement takes the Client Value as parameter</param>
        public AffiliationObject(XElement clientEntry) : this()
        {
            // A parse failure is logged with the entry text and is not rethrown; the object keeps
            // whatever was read before the failure.
            try
            {
                clientEntryXML = clientEntry;
                Id = (string)clientEntry.Attribute("Id");
                int attributeId;
                foreach (XElement element in clientEntry.Elements())
                {
                    // Every child other than ParameterId counts as an attribute. A child without
                    // an Id attribute throws and ends the loop through the catch, while a child
                    // with a non-integer Id is skipped.
                    if (element.Name.ToString().Equals("ParameterId"))
                        ParameterId = Int32.Parse(clientEntry.Element("ParameterId").Value);
                    else if (int.TryParse(element.Attribute("Id").Value, out attributeId))
                    {
                        // A repeated attribute Id makes Add throw, which also stops parsing
                        // through the catch.
                        attributes.Add(attributeId,element.Value); 
                    }
                }
            }
            catch
            {
                MLogger.WriteError(clientEntry.ToString() + " was removed", true);
            }
        }

        /// <summary>
        /// Unique identifier of the Client Value
        /// </summary>
        public string Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        public int ParameterId
        {
            get { return parameterId; }
            set { parameterId = value; }
        }

        public Dictionary<int,string> Attributes
        {
            get { return attributes; }
            set { attributes = value; }
        }

        #endregion

        #region internal Methods

        internal XElement ToXML()
        {
            // Replaces the stored element on each call. Example: Id "7", ParameterId 3 and {5:
            // "abc"} give <GV Id="7"><ParameterId>3</ParameterId><Attribute
            // Id="5">abc</Attribute></GV>.
            clientEntryXML = new XElement("GV", new XAttribute("Id", Id));
            clientEntryXML.Add(new XElement(
                      "ParameterId", ParameterId));
            foreach (var item in attributes)
            {
                clientEntryXML.Add(new XElement("Attribute" , item.Value, new XAttribute("Id", item.Key)));
            }
            return clientEntryXML;
        }


        public string GetPropertyValue(int? PropertyId)
        {
            try
            {
                // When no key matches, or PropertyId is null, FirstOrDefault yields the default
                // pair, so null is returned rather than an empty string; the catch covers
                // Attributes having been set to null.
                KeyValuePair<int, string> value = attributes.FirstOrDefault(p => p.Key == PropertyId);
                return value.Value;
            }
            catch
            {
                return string.Empty;
            }
        }
        #endregion
    }
}
