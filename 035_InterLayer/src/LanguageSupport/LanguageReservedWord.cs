/*
 * Defines reserved words, which inherit translation storage from LanguageReservedCore, and a
 * collection that loads them and moves their translations in and out of storage. Base words come
 * from the ReservedWords element of an XML document or from the ReservedWords table of a general
 * SQLite database. Translations are saved to an XML file named from the language's file code plus
 * "_ReservedWords" in the language pack folder. They are read back from that file or from the
 * ReservedWords table of a translation database, and each row or element goes through the word's
 * Add methods or LoadReservedWordsTranslatedElement.
 */
using InterLayer.Common.Errors;
using InterLayer.Core;
using System;
using System.Linq;
using System.Xml.Linq;
using System.Data;
using SqlLiteIxvoTro;
using InterLayer.AppConfiguration;
using System.IO;
using SmartHelpers;

namespace InterLayer.LanguageSupport
{
    public class LanguageReservedWord : LanguageReservedCore<LanguageReservedWord>
    {
        public LanguageReservedWord(int id, string name) : base(id, name)
        {
        }

        public LanguageReservedWord(int id, string name, LanguageReservedWord parrent) : base(id, name, parrent)
        {
        }

        public LanguageReservedWord(XElement xElement) : base(xElement)
        {
        }

        public LanguageReservedWord(DataRow row) : base(row)
        {
        }
    }

    public class LanguageReservedWords : CoreEntities<LanguageReservedWord, LanguageReservedWords>
    {
        public const string c_root = "ReservedWords";
        public const string c_element = "ReservedWord";

        /// <summary>
        /// Header and group data are loaded first. Then each ReservedWord child of the
        /// ReservedWords element is added; its Id and Name come from attributes, as the inherited
        /// FromXml reads them.
        /// </summary>
        public override void LoadFromXml(XElement element)
        {
            LoadHeaderAndGroupDataFromXml(element);
            foreach (var xBase in element.Element(c_root).Elements(c_element))
            {
                Add(LanguageReservedWord.FromXml(xBase));
            }
        }

        /// <summary>
        /// Uses the same folder layout as the data types, but with the root
        /// ReservedWordsTranslatedObjects, child elements ReservedWordTranslated and the file
        /// suffix "_ReservedWords".
        /// </summary>
        public override bool SaveTranslatedLanguage(Language language)
        {
            var dir = string.Format("{0}\\LanguageSupport\\{1}\\", AppConfigInstance.XmlAppConfig.BaseStructuresFolder, language.LanguagePackFolder);
            var directory = new DirectoryInfo(dir);
            if (!directory.Exists)
                directory.Create();
            var baseElement = new XElement("ReservedWordsTranslatedObjects");
            // Unlike the data types collection, this method does not create header data first, so
            // ObjectHeaderDataValues must already be set or this line throws.
            baseElement.Add(new XElement("DataDisplayVersion", ObjectHeaderDataValues.InterLayerVersion));
            baseElement.Add(new XElement("TranslateVersion", "1"));
            var groups = TranslateGroups(language);
            if (groups.Elements().Any())
                baseElement.Add(groups);
            var baseNode = new XElement("ReservedWordsTranslated");
            foreach (var rwrd in this)
            {
                var element = rwrd.TranslateReservedWordsElements(language, "ReservedWordTranslated");
                if (element != null)
                    baseNode.Add(element);
            }
            // When there are no words, this returns true without writing a file.
            if (!baseNode.Elements().Any())
                return true;
            baseElement.Add(baseNode);
            try
            {
                var savePath = string.Format("{0}\\{1}.xml", dir, language.LanguageCodeForFiles + "_ReservedWords");
                baseElement.Save(savePath);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reverses SaveTranslatedLanguage: it returns false when the folder or file is missing,
        /// otherwise it loads the groups and every ReservedWordTranslated element.
        /// </summary>
        public override bool LoadTranslatedLanguage(Language language)
        {
            var dir = string.Format("{0}\\LanguageSupport\\{1}\\", AppConfigInstance.XmlAppConfig.BaseStructuresFolder, language.LanguagePackFolder);
            var directory = new DirectoryInfo(dir);
            if (!directory.Exists)
                return false;
            var file=new FileInfo(string.Format("{0}\\{1}.xml", dir, language.LanguageCodeForFiles + "_ReservedWords"));
            if (!file.Exists)
                return false;
            var baseElement = base.LoadGenericXml(file);
            if(!baseElement.Element("GenericGroups").IsObjNullOrEmpty())
                LoadTranlatedGroups(language, baseElement.Element("GenericGroups"));
            var element = baseElement.Element("ReservedWordsTranslated");
            
            foreach (var xElement in element.Elements("ReservedWordTranslated"))
            {
                int id = Convert.ToInt32(xElement.Attribute("Id").Value);
                var rwrd = GetById(id);
                
                // Ids that match no word are skipped. For a matched word, the caption and
                // description are overwritten through the Add methods.
                rwrd?.LoadReservedWordsTranslatedElement(language, xElement);
            }
            return true;
        }

        /// <summary>
        /// Appends every row of the ReservedWords table; entries already in the collection are not
        /// removed first.
        /// </summary>
        public override void LoadFromSqLite(string path)
        {
           
            var password = AppConfigInstance.DataBaseAppConfig.PasswordManaging == DataBaseAppConfig.DataBaseSchemaPasswordManaging.Integrated;
            var llogic = (SqLiteLogic)ToSqlInterface.ConnectToTheDataBase(path, false, password, SqliteDataBaseType.GeneralDataBase);
            foreach (
                DataRow row in
                    llogic.GetDataTable("SELECT * FROM ReservedWords").Rows)
            {
                // The generic FromDataRow always builds a LanguageReservedWord through its DataRow
                // constructor.
                Add(LanguageReservedCore<LanguageReservedWord>.FromDataRow(row));
            }

        }

        public override bool LoadTranslatedLanguageFromDataBase(Language language, string path)
        {
            var password = AppConfigInstance.DataBaseAppConfig.PasswordManaging == DataBaseAppConfig.DataBaseSchemaPasswordManaging.Integrated;
            var llogic= (SqLiteLogic)ToSqlInterface.ConnectToTheDataBase(path,false, password, SqliteDataBaseType.LanguageTranslationDataBase);
            // In the translation database the table name is c_root, "ReservedWords", and rows are
            // filtered by the integer LangId.
            foreach (DataRow row in llogic.GetDataTable(string.Format("SELECT * FROM {0} WHERE LangId = {1}",c_root,language.Id)).Rows)
            {
               int id= Convert.ToInt32( row["Id"]);
               var reserved = GetById(id);
                if (reserved != null)
                {
                    // Add overwrites any translation already held for this language code, so the
                    // database value replaces one loaded earlier from XML.
                    reserved.AddCaptionTranslation(language,row["Caption"].ToString());
                    reserved.AddDescriptionTranslation(language, row["Description"].ToString());

                }
            }
            return true;
        }
    }
}
