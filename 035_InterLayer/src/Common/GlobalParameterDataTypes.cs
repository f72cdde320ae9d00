/*
 * Holds the list of parameter data types plus a shared pool of predefined values, loaded either
 * from an XML file or from a SQLite database. Both loaders fill PredefinedValues first and then
 * build each data type, attaching predefined values by Id from that pool, so every type references
 * the same instances. The XML path also checks that each GeneralStatus enum member has a matching
 * status entry before any type is added. Lookups by name or Id assume unique entries.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using InterLayer.Common.Statuses;
using InterLayer.Core;
using SmartHelpers;
using SqlLiteIxvoTro;


namespace InterLayer.Common
{
    [Serializable]
    public class GlobalParameterDataTypes : List<GlobalParameterDataType>, ILoadFromTheList
    {
        private readonly List<GlobalParameterDataTypePredefinedValue> _predefinedValues = new List<GlobalParameterDataTypePredefinedValue>();
        public List<GlobalParameterDataTypePredefinedValue> PredefinedValues => _predefinedValues;

        public GlobalParameterDataType GetByName(string name)
        {
            // Name matching uses ordinal rules and ignores case, so two types whose names differ
            // only in case make SingleOrDefault throw.
            return this.SingleOrDefault(x => string.Compare(x.Name, name, StringComparison.OrdinalIgnoreCase) == 0);
        }

        public GlobalParameterDataType GetById(int id)
        {
            return this.SingleOrDefault(x => x.Id == id);
        }
        //Interface

        public void LoadList(string filePath)
        {
            // Opens the XML file path configured in AppConfigInstance, and LoadFromStream parses
            // it and then closes the stream.
            var stream = new System.IO.FileStream(AppConfigInstance.XmlAppConfig.BaseStructures.XMLParameterRawDataTypesFilePath, System.IO.FileMode.Open);
            LoadFromStream(stream);
        }

        public void LoadFromSqLite(string path)
        {
            // The database is opened encrypted only when password managing is set to Integrated.
            var encript = AppConfigInstance.DataBaseAppConfig.PasswordManaging == AppConfiguration.DataBaseAppConfig.DataBaseSchemaPasswordManaging.Integrated;
            var db = ToSqlInterface.ConnectToTheDataBase(path, false, encript, SqliteDataBaseType.GeneralDataBase);

            var table = db.GetDataTable("SELECT * FROM RawDataType");
            var tablePreDefVal = db.GetDataTable("SELECT * FROM RawDataTypePredefinedValues");
            var tableDefVal = db.GetDataTable("SELECT * FROM RawDataTypeDefaultValues");
            var tablePreDefConn = db.GetDataTable("SELECT * FROM RawDataTypePredefinedConnections");

            // Predefined values load before the data types because each connection row below looks
            // up its value in this pool.
            foreach (var row in tablePreDefVal.Rows.Cast<DataRow>())
            {
                PredefinedValues.Add(new GlobalParameterDataTypePredefinedValue(row["Name"].ToString(), Convert.ToInt32(row["Id"].ToString()), Convert.ToInt32(row["EnumValue"].ToString())));
            }

            foreach (var row in table.Rows.Cast<DataRow>())
            {
                var currDataType = GlobalParameterDataType.FromDataRow(row);

                // Field<Int64> needs DataTypeId stored as a 64-bit integer, and the int Id is
                // widened for the comparison.
                var preDefValues =
                    tablePreDefConn.AsEnumerable()
                        .Where(selectedRow => selectedRow.Field<Int64>("DataTypeId") == currDataType.Id);

                foreach (var preDefConnRow in preDefValues)
                {

                    // Single throws when a connection row names a PredefinedValueId that has no
                    // entry in the pool, or that has two.
                    currDataType.PredefinedValues.Add(PredefinedValues.Single(x =>
                        x.Id == Convert.ToInt32(preDefConnRow["PredefinedValueId"])));

                }



                var defValues =
                    tableDefVal.AsEnumerable()
                        .Where(selectedRow => selectedRow.Field<Int64>("DataTypeId") == currDataType.Id);


                foreach (var defValRow in defValues)
                {
                    // Default values are kept as text, in row order.
                    currDataType.DefaultValMembers.Add(defValRow["Value"].ToString());
                }

                Add(currDataType);
            }
        }

        private void LoadFromStream(Stream strmIn)
        {
            var element = System.Xml.Linq.XElement.Load(strmIn);
            if (element != null)
            {
                LoadFromXml(element);
            }

            strmIn.Close();
        }
        private void LoadFromXml(System.Xml.Linq.XElement element)
        {
            // Only the first PredefinedParameterValues element is read, and each value needs Name,
            // Id and EnumeratedValue attributes.
            if (!element.Elements("PredefinedParameterValues").IsObjNullOrEmpty())
            {
                foreach (var predefParamVal in element.Element("PredefinedParameterValues").Elements("PredefinedValue"))
                {
                    PredefinedValues.Add(new GlobalParameterDataTypePredefinedValue(predefParamVal.Attribute("Name").Value,
                    Convert.ToInt32(predefParamVal.Attribute("Id").Value),
                    Convert.ToInt32(predefParamVal.Attribute("EnumeratedValue").Value)));

                }
            }

            List<GlobalParameterDataTypePredefinedValue> genStatusTypes = new List<GlobalParameterDataTypePredefinedValue>();

            //GeneralStatusEnumValues
            if (!element.Elements("GeneralStatusEnumValues").IsObjNullOrEmpty())
            {
                foreach (var predefParamVal in element.Element("GeneralStatusEnumValues").Elements("StatusEnumValue"))
                {
                    genStatusTypes.Add(new GlobalParameterDataTypePredefinedValue(predefParamVal.Attribute("Name").Value,
                             Convert.ToInt32(predefParamVal.Attribute("Id").Value),
                             Convert.ToInt32(predefParamVal.Attribute("EnumeratedValue").Value)));

                }
            }

            // Example: if GeneralStatus has a member with value 3 and no StatusEnumValue has Id 3,
            // loading stops with an exception; the status list serves only this check.
            foreach (GeneralStatus genStatus in Enum.GetValues(typeof(GeneralStatus)))
            {
                if (genStatusTypes.All(a => a.Id != (int)genStatus))
                {
                    throw new Exception("GlobalParameterDataType - GenStatus Exception!");
                }
            }



            // Each ParameterRawDataType resolves its predefined values against the pool filled
            // above, so this loop must run after it.
            foreach (var genType in element.Elements("ParameterRawDataType"))
            {
                var type = GlobalParameterDataType.LoadFromXml(genType, PredefinedValues);
                this.Add(type);
            }
        }
    }
}
