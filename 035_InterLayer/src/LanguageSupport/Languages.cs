/*
 * A collection of languages that always begins with a built-in base entry with Id -100. Entries
 * with negative Ids are treated as internal and are left out of both the saved XML and the tree
 * view. Loading from XML or SQLite adds to that seeded collection. SaveList writes the XML only
 * when IsSavable(true) returns no errors.
 */
using InterLayer.BaseClasses.Regions;
using InterLayer.Common.Errors;
using InterLayer.Core;
using System.Data;
using System.Drawing;
using System.Xml.Linq;
using SqlLiteIxvoTro;
using InterLayer.AppConfiguration;
using SmartHelpers;

namespace InterLayer.LanguageSupport
{
    public class Languages : CoreEntities<Language,Languages>
    {
        public const string c_root = "Languages";
        /// <summary>
        /// The element name is spelled "Languange" as it stands. ToXml and LoadFromXml both use
        /// this constant, so existing files depend on that spelling.
        /// </summary>
        public const string c_element = "Languange";

        public Languages() 
        {
            // The base entry is flagged as base and not translatable. Its negative Id keeps it out
            // of saved files, and the constructor adds it back each time.
            var baseLanguage = new Language(-100, "BASE", true,false)
            {
                Caption = "English(BASE)",
                Description = "Base database language",
                LanguageCode = "EN-BA",
                ZanataCode = "en-BA",
                Parrent = null
            };
            Add(baseLanguage);
        }

        public override void LoadFromXml(XElement element)
        {
            LoadHeaderAndGroupDataFromXml(element);
            // Entries read from the file are added after the base entry that the constructor
            // seeded.
            foreach (var xBase in element.Element(c_root).Elements(c_element))
            {
                this.Add(Language.FromXml(xBase));
            }
        }

        public override XElement ToXml()
        {
            var toRet = CreateBaseXmlNode(ObjectHeaderDataValues, "LanguageSupportObjects");
            var act = new XElement(c_root);
            foreach (var rwrd in this)
            {
                // Skipping negative Ids means the base language is never written to the file.
                if(rwrd.Id>=0)
                    act.Add(rwrd.ToXml(c_element));
            }
            toRet.Add(act);
            return toRet;
        }

        public override CTreeNode ToTreeViewStructure(SimpleRegions regions = null, Font baseFont = null)
        {
            // This placeholder with Id -1 only serves as the root node's tag.
            var loc = new Language( -1, c_root);
            var locTree = new CTreeNode(loc.Name) {Tag = loc};

            foreach (var entity in this)
            {
                if (entity.Id >= 0)
                {
                    // Example: Name "German", code "de-DE" and Id 4 give "German [de-DE]", with
                    // the children "German [Id = 4, langCode = de-DE]" and "File: [de_DE]".
                    var gNode = new CTreeNode(string.Format("{0} [{1}]", entity.Name, entity.LanguageCode));
                    gNode.Name = entity.TreeViewName;
                    // ReSharper disable once UseStringInterpolation
                    var gName = new CTreeNode(string.Format("{1} [Id = {0}, langCode = {2}]",  entity.Id, entity.Name,entity.LanguageCode));
                    gName.Name = string.Format("LanguageTag.{0}", entity.Id.ToString());
                    gName.Tag = null;
                    gNode.Nodes.Add(gName);
                    var gFileName = new CTreeNode(string.Format("File: [{0}]", entity.LanguageCodeForFiles));
                    gFileName.Name = string.Format("LanguageTag.FileName.{0}", entity.Id);
                    gFileName.Tag = null;
                    gNode.Nodes.Add(gFileName);
                    gNode.Tag = entity;
                    locTree.Nodes.Add(gNode);
                }
            }


            return locTree;
        }

        public override SavableErrors SaveList()
        {
            // The file is written only when no errors are found, and the errors are returned
            // either way.
            var err = IsSavable(true);
            if (err.Count == 0)
            {
                ToXml().Save(AppConfigInstance.XmlAppConfig.LanguageSupport.XMLLanguageSupportFile);
            }
            return err;
        }

        /// <summary>
        /// Writes the root element with an empty Languages child.
        /// </summary>
        public static void GenerateEmptyLanguageFile(string fileName)
        {
            var xDoc=new XElement("LanguageSupportObjects");
            xDoc.Add(new XElement(c_root));
            xDoc.Save(fileName);
        }

        public override void LoadFromSqLite(string path)
        {
            var password = AppConfigInstance.DataBaseAppConfig.PasswordManaging== DataBaseAppConfig.DataBaseSchemaPasswordManaging.Integrated;
            var llogic = (SqLiteLogic)ToSqlInterface.ConnectToTheDataBase(path, false, password, SqliteDataBaseType.GeneralDataBase);
            // Each row is added through Language.FromDataRow, after the base entry and any entries
            // already loaded.
            foreach (DataRow row in llogic.GetDataTable("SELECT * FROM Languages").Rows)
            {
                Add(Language.FromDataRow(row));
            }
        }
    }
}
