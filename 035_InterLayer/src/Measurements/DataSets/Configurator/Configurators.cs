/*
 * Keeps the set of configurators, loads it from an XML node or from two SQLite tables, and saves
 * it as XML. XML loading rejects any Configurator whose Id is already present, and SaveList writes
 * the file only when IsSavable(true) reports no errors. Loading goes through Configurator.FromXml
 * or FromDataRow, so the global measurement parameter and measurement lists must already be
 * loaded.
 */
using InterLayer.BaseClasses;
using InterLayer.BaseClasses.Regions;
using InterLayer.Common;
using InterLayer.Common.Errors;
using InterLayer.Core;
using SqlLiteIxvoTro;
using System;
using System.Data;
using System.Linq;
using System.Xml.Linq;

namespace InterLayer.Measurements.DataSets.Configurator
{
    /// <summary>
    /// collection of configurator classes
    /// </summary>
    public class Configurators : CoreEntities<Configurator, Configurators>
    {
        private const string root = "Configurators";

        /// <summary>
        /// Load Configurator From Xml
        /// </summary>
        /// <param name="element">Configurator Node</param>
        public override void LoadFromXml(XElement element)
        {
            this.LoadHeaderAndGroupDataFromXml(element);
            // The collection is not cleared first, so an Id that was loaded earlier or is repeated
            // in the file throws; Id 7 gives the message "Configurator with Id:007 already
            // exists!".
            foreach (var conf in element.Element(root).Elements("Configurator"))
            {
                var newConfig = Configurator.FromXml(conf);

                if (this.Any(a => a.Id == newConfig.Id))
                {
                    throw new Exception(string.Format("Configurator with Id:{0:D3} already exists!", newConfig.Id));
                }

                this.Add(newConfig);
            }
        }

        public override XElement ToXml()
        {
            var retNode = CreateBaseXmlNode(this.ObjectHeaderDataValues, "ConfiguratorObjects");
            var confs = new XElement(root);
            // Configurators are written in ascending Id order, whatever order the collection holds
            // them in.
            foreach (var item in this.OrderBy(x => x.Id))
            {
                confs.Add(item.ToXml());
            }

            retNode.Add(confs);
            return retNode;
        }

        public override SavableErrors SaveList()
        {

            var saveResult = IsSavable(true);
            // The file at XMLConfiguratorsFilePath is written only when validation returned no
            // errors; the error list is returned either way.
            if (saveResult.Count == 0)
            {
                var xmlVersion = ToXml();
                xmlVersion.Save(AppConfigInstance.XmlAppConfig.Measurements.XMLConfiguratorsFilePath);
            }

            return saveResult;

        }

        public override void LoadFromSqLite(string path)
        {
            bool warnAboutDataStreamEndianness = AppConfigInstance.DataBaseAppConfig.PasswordManaging == AppConfiguration.DataBaseAppConfig.DataBaseSchemaPasswordManaging.Integrated;
            var nativeInterface = ToSqlInterface.ConnectToTheDataBase(path, false, warnAboutDataStreamEndianness, SqliteDataBaseType.GeneralDataBase);

            // Both tables are read whole, and each configurator row then picks its child rows from
            // the in-memory ConfiguratorValuesBaseTable.
            DataTable bigQuery = nativeInterface.GetDataTable("SELECT * FROM ConfiguratorBaseTable");
            DataTable childQuery = nativeInterface.GetDataTable("SELECT * FROM ConfiguratorValuesBaseTable");

            foreach (DataRow itemRow in bigQuery.Rows)
            {
                var id = Convert.ToInt32(itemRow["Id"].ToString());

                // Field<long> needs ConfiguratorId to hold 64-bit integers, or it throws
                // InvalidCastException; the int id widens to long for the comparison.
                var childRows = from selectedRow in childQuery.AsEnumerable()
                                where selectedRow.Field<long>("ConfiguratorId") == id
                                select selectedRow;
                var item = Configurator.FromDataRow(itemRow, childRows.ToList());
                this.Add(item);
            }

        }
    }
}
