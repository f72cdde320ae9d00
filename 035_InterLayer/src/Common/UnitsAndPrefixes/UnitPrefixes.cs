/*
 * Holds the unit prefixes, each with an id, names, a caption and a numeric factor, and fills the
 * list from an XML stream or from the UnitPrefixes table of a SQLite database. The loaders only
 * append, and the lookups use SingleOrDefault, which throws when an id or coded value occurs more
 * than once. A coded-value lookup with no match falls back to the entry with id -1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using SmartHelpers;
using InterLayer.Core;
using InterLayer.AppConfiguration;
using System.Windows.Forms;
using System.IO;
using System.Data;
using SqlLiteIxvoTro;

namespace InterLayer.Common.UnitsAndPrefixes
{
    /// <summary>
    /// contains prefixes
    /// </summary>
    [Serializable]
    public class UnitPrefix
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string CodedValue { get; set; }
        public string Caption { get; set; }
        public double Factor { get; set; }

        public override string ToString()
        {
            return Caption;
        }

        /// <summary>
        /// Id comes from an attribute and the caption from the DisplayValue child. Any missing
        /// child throws when .Value is read.
        /// </summary>
        public static UnitPrefix CreatePrefix(XElement xElement)
        {
            return new UnitPrefix()
            {
                Id = Convert.ToInt32(xElement.Attribute("Id").Value),
                Name = xElement.Element("Name").Value,
                CodedValue = xElement.Element("CodedValue").Value,
                Caption = xElement.Element("DisplayValue").Value,
                Factor = SmartConverter.ToDouble(xElement.Element("Factor").Value)
            };
        }

        /// <summary>
        /// The row needs Id, Name, CodedValue, DisplayValue and Factor columns; the caption comes
        /// from DisplayValue.
        /// </summary>
        public static UnitPrefix CreatePrefix(DataRow row)
        {
            return new UnitPrefix()
            {
                Id = Convert.ToInt32(row["Id"].ToString()),
                Name = row["Name"].ToString(),
                CodedValue = row["CodedValue"].ToString(),
                Caption = row["DisplayValue"].ToString(),
                Factor = SmartConverter.ToDouble(row["Factor"].ToString())
            };
        }
    }

    [Serializable]    
    public class UnitPrefixes : List<UnitPrefix>, ILoadFromTheList
    {
        private const string root = "Prefixes";
        private const string baseElement = "Prefix";

        #region <load from Xml stream>
        public void LoadFromStream(Stream strmIn)
        {
			var xElement = XElement.Load(strmIn);
            if (xElement != null)
            {
                LoadFromXml(xElement);
            }
			// Closes the stream the caller passed in, so the caller cannot reuse it afterward.
			strmIn.Close();
        }

        public void LoadFromXml(XElement element)
        {
            // Prefix elements are expected under a Prefixes child of the given element, not
            // directly under it.
            foreach (XElement element1 in element.Element(root).Elements(baseElement))
            {
                Add(UnitPrefix.CreatePrefix(element1));
            }
        }
        #endregion

        #region <load from database>
        public void LoadDataBase(string filePath)
        {
            LoadFromElsalixSchemaDb(filePath);
        }

        private void LoadFromElsalixSchemaDb(string filePath)
        {
            LoadFromSqLite(filePath);
        }
        #endregion

        public UnitPrefix GetById(int id)
        {
            return (from x in this where x.Id == id select x).SingleOrDefault();
        }

        /// <summary>
        /// The match is exact and case-sensitive, so "M" does not find an entry coded "m". No match
        /// returns the id -1 prefix, or null when the list has none.
        /// </summary>
        public UnitPrefix GetByCodedValue(string codedValue)
        {
            var x1 = (from x in this where string.Compare(x.CodedValue, codedValue, StringComparison.InvariantCulture) == 0 select x).SingleOrDefault();
            if(x1 == null)
            {
                x1 = GetById(-1);
            }
            return x1;
        }

        /// <summary>
        /// loads file wit valid list-file
        /// </summary>
        /// <param name="filePath"></param>
        public void LoadList(string filePath)
        {
            // Opens the XML app rules file named in the configuration and reads its Prefixes
            // section.
            FileStream _stream = new FileStream(AppConfigInstance.XmlAppConfig.AppRules.XMLAppRulesPath, FileMode.Open);
            LoadFromStream(_stream);            
        }

        public void LoadFromSqLite(string path)
        {
            // The database is opened as password protected only when the configured schema
            // password handling is Integrated.
            var passwordProtected = AppConfigInstance.DataBaseAppConfig.PasswordManaging == DataBaseAppConfig.DataBaseSchemaPasswordManaging.Integrated;

            var sqlite = (SqLiteLogic)ToSqlInterface.ConnectToTheDataBase(path, false, passwordProtected, SqliteDataBaseType.GeneralDataBase);
            // Every row is appended in the order the table returns it.
            var rows = sqlite.GetDataTable("SELECT * FROM UnitPrefixes").Rows;
            foreach (DataRow r in rows)
            {
                Add(UnitPrefix.CreatePrefix(r));
            }
        }
    }
}
