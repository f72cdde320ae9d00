/*
 * Defines parameter data types as plain core entities, plus a collection that saves and loads
 * their per-language captions and descriptions. Translations go to and come from an XML file in
 * BaseStructuresFolder\LanguageSupport\<LanguagePackFolder>, whose name is the language's file
 * code plus "_DataTypes". They can also be read from the TableReservedDataTypes table of a SQLite
 * translation database. The work for each item is done by the base class's TranslateElement,
 * LoadTranslatedElement and SetTranslated methods.
 */
using SqlLiteIxvoTro;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using InterLayer;
using InterLayer.AppConfiguration;
using InterLayer.BaseClasses.Regions;
using InterLayer.Common;
using InterLayer.Common.Errors;
using InterLayer.Core;
using SmartHelpers;

// ReSharper disable once CheckNamespace
namespace InterLayer.LanguageSupport
{
    public class LanguageReservedParameterDataType : CoreEntity<LanguageReservedParameterDataType>
    {
        public LanguageReservedParameterDataType(int id, string name) : base(id, name)
        {
        }

        public LanguageReservedParameterDataType(int id, string name, LanguageReservedParameterDataType parrent) : base(id, name, parrent)
        {
        }

        public LanguageReservedParameterDataType(XElement xElement) : base(xElement)
        {
        }

        public LanguageReservedParameterDataType(DataRow row) : base(row)
        {
        }
    }

    public class LanguageReservedParameterDataTypes : CoreEntities<LanguageReservedParameterDataType, LanguageReservedParameterDataTypes>
    {
        public const string c_root = "ReservedParameterDataTypes";
        public const string c_element = "ReservedParameterDataType";

        /// <summary>
        /// Creates the pack folder if it does not exist, so the save can go ahead on a fresh
        /// install.
        /// </summary>
        public override bool SaveTranslatedLanguage(Language language)
        {
            var dir = AppConfigInstance.XmlAppConfig.BaseStructuresFolder + "\\LanguageSupport\\" + language.LanguagePackFolder + "\\";
            var directory = new DirectoryInfo(dir);
            if (!directory.Exists)
                directory.Create();
            var baseElement = new XElement(LanguageReservedParameterDataTypes.c_root);
            // Header data is created when it is missing, so that the version element below can
            // always be written.
            if (ObjectHeaderDataValues == null)
                ObjectHeaderDataValues = new Common.HeaderData.ObjectHeaderData();
            baseElement.Add(new XElement("DataDisplayVersion", ObjectHeaderDataValues.InterLayerVersion));
            baseElement.Add(new XElement("TranslateVersion", "1"));
            var groups = TranslateGroups(language);
            // The groups element is added only when it has children.
            if (groups.Elements().Any())
                baseElement.Add(groups);
            var baseNode = new XElement("ReservedDataTypesTranslated");
            foreach (var rwrd in this)
            {
                var element = rwrd.TranslateElement(language, c_element);
                if (element != null)
                    baseNode.Add(element);
            }
            // When no entity produced an element, this returns true without writing, and any
            // existing file is left as it is.
            if (!baseNode.Elements().Any())
                return true;
            baseElement.Add(baseNode);
            try
            {
                // Example: with LanguageCodeForFiles "EN_BA", the file is named
                // EN_BA_DataTypes.xml. Any exception during the save is caught and reported as
                // false.
                var savePath = string.Format("{0}\\{1}.xml", dir, language.LanguageCodeForFiles + "_DataTypes");
                baseElement.Save(savePath);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns false when the folder or the file is missing, and true otherwise, even when some
        /// Ids in the file match no entity.
        /// </summary>
        public override bool LoadTranslatedLanguage(Language language)
        {
            var dir = string.Format("{0}\\LanguageSupport\\{1}\\", AppConfigInstance.XmlAppConfig.BaseStructuresFolder, language.LanguagePackFolder);
            var directory = new DirectoryInfo(dir);
            if (!directory.Exists)
                return false;
            var file = new FileInfo(string.Format("{0}\\{1}.xml", dir, language.LanguageCodeForFiles + "_DataTypes"));
            if (!file.Exists)
                return false;
            var baseElement = base.LoadGenericXml(file);
            if(!baseElement.Element("GenericGroups").IsObjNullOrEmpty())
                LoadTranlatedGroups(language, baseElement.Element("GenericGroups"));
            // Once the file exists, this element is expected to be there; if it is missing, the
            // loop below calls Elements on null and throws.
            var element = baseElement.Element("ReservedDataTypesTranslated");

            foreach (var xElement in element.Elements(c_element))
            {
                int id = Convert.ToInt32(xElement.Attribute("Id").Value);
                var rwrd = GetById(id);
                // Elements whose Id matches no entity in this collection are skipped.
                rwrd?.LoadTranslatedElement(language, xElement);
            }
            return true;
        }

        public override bool LoadTranslatedLanguageFromDataBase(Language language, string path)
        {
            // True only when the database password mode is Integrated, and it is passed on as the
            // connection's password flag.
            var password = AppConfigInstance.DataBaseAppConfig.PasswordManaging == DataBaseAppConfig.DataBaseSchemaPasswordManaging.Integrated;
            var llogic = (SqLiteLogic)ToSqlInterface.ConnectToTheDataBase(path, false, password, SqliteDataBaseType.LanguageTranslationDataBase);
            // The filter uses the integer language.Id, so the query returns only the rows for that
            // language.
            foreach (DataRow row in llogic.GetDataTable(string.Format("SELECT * FROM {0} WHERE LangId = {1}", "TableReservedDataTypes", language.Id)).Rows)
            {
                int id = Convert.ToInt32(row["Id"]);
                var dataType = GetById(id);
                // Rows whose Id matches no data type in this collection are ignored.
                if (dataType != null)
                {
                    dataType.SetTranslatedCaption(language, row["Caption"].ToString());
                    dataType.SetTranslatedDescription(language, row["Description"].ToString());


                }
            }
            return true;
        }
    }
}
