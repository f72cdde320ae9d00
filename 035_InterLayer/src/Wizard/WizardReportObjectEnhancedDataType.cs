/*
 * Loads the catalogue of report data types from the XML file named in the application
 * configuration. Each row is stored both in a dictionary keyed by id and in a list, and the
 * lookups search the list. GetByName matches case-insensitively with ordinal rules.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using static InterLayer.InterLayer;

namespace InterLayer.Wizard
{
    [Serializable]
    public class WizardReportObjectEnhancedDataType
    {
        #region getters only

        public Dictionary<int, WizardReportObjectDataType> WizardReportDataType => _values;

        #endregion

        #region private loader
        private Dictionary<int, WizardReportObjectDataType> _values = new Dictionary<int, WizardReportObjectDataType>();
        private List<WizardReportObjectDataType> _list = new List<WizardReportObjectDataType>();
        #endregion
        public WizardReportObjectEnhancedDataType()
        {

        }
        #region interface

        /// <summary>
        /// Returns null when nothing matches and throws when more than one entry matches, since
        /// SingleOrDefault requires at most one hit.
        /// </summary>
        public WizardReportObjectDataType GetByName(string name)
        {
            return _list.SingleOrDefault(x => String.Compare(x.Value, name, StringComparison.OrdinalIgnoreCase) == 0);
        }

        public WizardReportObjectDataType GetById(int id)
        {
            return _list.SingleOrDefault(x => x.Id == id);
        }

        #endregion

        #region xml IO Operations

        /// <summary>
        /// FileMode.Open throws if the configured file does not exist. Loading twice throws on the
        /// first repeated id, because entries are added to a dictionary that is never cleared.
        /// </summary>
        public void LoadList()
        {
            FileStream strm = new FileStream(AppConfigInstance.XmlAppConfig.BaseStructures.XMLWizardReportObjectEnhancedDataTypesFilePath, FileMode.Open);
            LoadFromStream(strm);
        }

        private void LoadFromStream(Stream strmIn)
        {
            var xDoc = XElement.Load(strmIn);
            if (xDoc != null)
            {
                LoadFromXML(xDoc);
            }

            strmIn.Close();
        }

        /// <summary>
        /// Each WizardReportObjectEnhancedDataType element supplies its Id attribute as the key and
        /// its text as the value. A duplicate id makes Dictionary.Add throw after the earlier rows
        /// have already been stored.
        /// </summary>
        private void LoadFromXML(XElement element)
        {
            foreach (XElement node in element.Elements("WizardReportObjectEnhancedDataType"))
            {
                var val = new WizardReportObjectDataType(System.Convert.ToInt32(node.Attribute("Id").Value), node.Value);
                _values.Add(val.Id, val);
                _list.Add(val);
            }
        }
        #endregion
    }
}
