/*
 * Holds the measurement units, fills the list from XML or from the Units table of a SQLite
 * database, and answers lookups by id, coded value or caption. Unit objects are built only through
 * the internal CreateUnit, which both loaders call. Loading appends without clearing, and each
 * lookup expects at most one match, because SingleOrDefault throws on duplicates.
 */
using SmartHelpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using SqlLiteIxvoTro;
using InterLayer.Core;
using InterLayer.AppConfiguration;

namespace InterLayer.Common.UnitsAndPrefixes
{
    /// <summary>
    /// contains units
    /// </summary>
    [Serializable]
    public class Units : List<Unit>, ILoadFromTheList
    {
        private const string root = "Units";
        private const string baseElement = "Unit";

         #region <load from Xml stream>
        public void LoadFromStream(Stream strmIn)
        {          
			var xElement = XElement.Load(strmIn);
            if (xElement != null)
            {
                LoadFromXML(xElement);
            }
			strmIn.Close();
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

        /// <summary>
        /// Stare
        /// </summary>
        /// <param name="element"></param>
        public void LoadFromXML(XElement element)
        {
            // Units sit under a Units child of the given element. Id is an attribute, and the
            // Name, DisplayValue, CodedValue and Caption children must all exist or .Value throws.
            foreach (XElement element1 in element.Element(root).Elements(baseElement))
            {
                var id = Convert.ToInt32(element1.Attribute("Id").Value);
                var name = element1.Element("Name").Value;
                var displayVal = element1.Element("DisplayValue").Value;
                var codedValue = element1.Element("CodedValue").Value;
                var caption = element1.Element("Caption").Value;
                
                // HasPrefix stays true when its element is missing or IsObjNullOrEmpty reports it
                // empty.
                var hasPrefix = true;
                if (!element1.Element("HasPrefix").IsObjNullOrEmpty())
                {
                    hasPrefix = Convert.ToBoolean(element1.Element("HasPrefix").Value);
                }

                Add(Unit.CreateUnit(id, name, codedValue, caption, displayVal, hasPrefix));
            }
        }
        #endregion

        public Unit GetById(int Id)
        {
            return (from x in this where x.Id == Id select x).SingleOrDefault();
        }

        /// <summary>
        /// Compares against CodedValue despite the parameter name; the match is case-sensitive. No
        /// match returns null, unlike prefixes, which fall back to id -1.
        /// </summary>
        public Unit GetByCodedValue(string Name)
        {
            return (from x in this where string.Compare(x.CodedValue, Name, StringComparison.InvariantCulture) == 0 select x).SingleOrDefault();
        }

        /// <summary>
        /// Compares against Caption, not DisplayValue.
        /// </summary>
        public Unit GetByDisplay(string Display)
        {
            return (from x in this where string.Compare(x.Caption, Display, StringComparison.InvariantCulture) == 0 select x).SingleOrDefault();
        }

        /// <summary>
        /// loads file wit valid list-file
        /// </summary>
        /// <param name="filePath"></param>
        public void LoadList(string filePath)
        {            
            // Opens the XML app rules file named in the configuration and reads its Units section.
            FileStream _stream = new FileStream(AppConfigInstance.XmlAppConfig.AppRules.XMLAppRulesPath, FileMode.Open);
            LoadFromStream(_stream);            
        }

        public void LoadFromSqLite(string path)
        {
            var passwordProtected = AppConfigInstance.DataBaseAppConfig.PasswordManaging == DataBaseAppConfig.DataBaseSchemaPasswordManaging.Integrated;

            var sqlite = (SqLiteLogic)ToSqlInterface.ConnectToTheDataBase(path, false, passwordProtected, SqliteDataBaseType.GeneralDataBase);
            var rows = sqlite.GetDataTable("SELECT * FROM Units").Rows;
            foreach (DataRow r in rows)
            {
                var id = Convert.ToInt32(r["Id"].ToString());
                var name = r["Name"].ToString();
                var disp = r["Display"].ToString();
                // CodedValue is filled from the Name column, so units loaded from the database
                // have equal Name and CodedValue.
                var cod = r["Name"].ToString();
                var capt = r["Caption"].ToString();
                // The text must parse as a boolean, such as "True" or "false"; any other text
                // makes Convert.ToBoolean throw.
                var hasPrefix = Convert.ToBoolean(r["HasPrefix"].ToString());

                Add(Unit.CreateUnit(id, name, cod, capt, disp, hasPrefix));
            }
        }
    }

    [Serializable]
    public class Unit
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string CodedValue { get; set; }
        public string DisplayValue { get; set; }
        public string Caption { get; set; }
        /// <summary>
        /// Instances made through the parameterless constructor keep true.
        /// </summary>
        public bool HasPrefix { get; private set; } = true;

        private Unit() { }
        private Unit(string name, string codedValue, string capt, int id, string displayValue, bool hasPrefix)
        {
            Id = id;
            Name = name;
            CodedValue = codedValue;
            Caption = capt;
            DisplayValue = displayValue;
            HasPrefix = hasPrefix;
        }

        #region <to string>
        public override string ToString()
        {
            return Caption;
        }
        #endregion

        #region <factory>
        /// <summary>
        /// The arguments are reordered for the private constructor, which takes name first and id
        /// fourth.
        /// </summary>
        internal static Unit CreateUnit(int Id, string name, string codedValue, string caption, string displayValue, bool hasPrefix)
        {
            return new Unit(name, codedValue, caption, Id, displayValue, hasPrefix);
        }
        #endregion
    }
}
