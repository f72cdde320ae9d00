/*
 * Builds the collection of parameter mappings from either an XML element or an SQLite table. Both
 * loaders resolve stored parameter Ids against the structure and measurement parameter lists
 * already loaded in IntLayer, so those lists must be filled before either loader runs. Unresolved
 * Ids are reported to the startup error list, logged as warnings and skipped rather than thrown.
 * The XML path checks every attribute name against the parameters' values, while the SQLite path
 * builds one mapping per parameter pair by merging rows.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using InterLayer.AppConfiguration;
using InterLayer.BaseClasses.Regions;
using InterLayer.Common.Errors;
using InterLayer.Core;
using InterLayer.DBParameters.DataSets.StructureParameters;
using InterLayer.Measurements.DataSets.Parameter;
using SmartHelpers;
using SqlLiteIxvoTro;

namespace InterLayer.ParameterMappings
{
    public class ParameterMappings : CoreEntities<ParameterMapping, ParameterMappings>
    {
        /// <summary>
        /// Element name of each mapping entry inside the ParameterMappings container.
        /// </summary>
        public const string BaseTag = "ParameterMap";

        #region Methods

        public override void LoadFromXml(XElement element)
        {
            LoadHeaderAndGroupDataFromXml(element);

            // The ParameterMappings child element is required; Element returns null when it is
            // absent.
            foreach (XElement parameterMapNode in element.Element("ParameterMappings").Elements(BaseTag))
            {
                string name = parameterMapNode.Element("Name").Value;
                string caption = parameterMapNode.Element("Caption").Value;
                // Convert.ToInt32 throws on non-numeric Id text, which ends the whole load instead
                // of skipping one entry.
                int structureParameterId = Convert.ToInt32(parameterMapNode.Element("StructureParameterId").Value);
                int measurementParameterId = Convert.ToInt32(parameterMapNode.Element("MeasurementParameterId").Value);
                StructureParameter structureParamObj = IntLayer.StructureParameters.GetById(structureParameterId);
                MeasurementParameter measurementParamObj;

                // A missing structure parameter drops the whole mapping; the measurement parameter
                // is only looked up once this check passes.
                if (structureParamObj == null)
                {
                    string error = string.Format("Structure Parameter ID::{0} not found in {1} => {2}", structureParameterId, nameof(ParameterMappings), nameof(LoadFromXml));
                    IntLayer.AddToStartUpErrorList(error);
                    ExceptionHandler.Logger.IonLogger.Warning(error);
                    continue;
                }

                measurementParamObj = IntLayer.MeasurementParameters.GetById(measurementParameterId);
                if (measurementParamObj == null)
                {
                    string error = string.Format("Measurement Parameter ID::{0} not found in {1} => {2}", measurementParameterId, nameof(ParameterMappings), nameof(LoadFromXml));
                    IntLayer.AddToStartUpErrorList(error);
                    ExceptionHandler.Logger.IonLogger.Warning(error);
                    continue;
                }
                
                ParameterMapping parameterMapping = new ParameterMapping(name, caption, structureParamObj, measurementParamObj);

                // Each AttributeMap node names one structure attribute (SPrAttName) and one
                // measurement attribute (MPrAttName); an unknown name drops only that pair, and
                // the mapping is still added.
                foreach (XElement attributeMapNode in parameterMapNode.Element("AttributeMaps").Elements("AttributeMap"))
                {
                    var spAttName = attributeMapNode.Attribute("SPrAttName").Value;

                    // SingleOrDefault throws if two values share the same KeyStringName, so key
                    // names must be unique within a parameter.
                    if (structureParamObj.Values.SingleOrDefault(a => a.KeyStringName == spAttName) == null)
                    {
                        string error = string.Format("Structure Parameter ID::{0} => Attribute:: {1} not found in {2} => {3}", structureParamObj.Id, spAttName, nameof(ParameterMappings), nameof(LoadFromXml));
                        IntLayer.AddToStartUpErrorList(error);
                        ExceptionHandler.Logger.IonLogger.Warning(error);
                        continue;
                    }

                    var mpAttName = attributeMapNode.Attribute("MPrAttName").Value;

                    if (measurementParamObj.Values.SingleOrDefault(a => a.KeyStringName == mpAttName) == null)
                    {
                        string error = string.Format("Measurement Parameter ID::{0} => Attribute:: {1} not found in {2} => {3}", measurementParamObj.Id, mpAttName, nameof(ParameterMappings), nameof(LoadFromXml));
                        IntLayer.AddToStartUpErrorList(error);
                        ExceptionHandler.Logger.IonLogger.Warning(error);
                        continue;
                    }

                    AttributeMap attributeMap = new AttributeMap(spAttName, mpAttName);
                    parameterMapping.AttributeMaps.Add(attributeMap);
                }

                // Added even when every attribute pair was rejected, so a mapping can hold no
                // attribute maps.
                Add(parameterMapping);
            }
        }

        public override void LoadFromSqLite(string path)
        {
            // True only when the database password managing mode is Integrated; the flag is passed
            // through to the connection call.
            var promptToMapFromConfig = (AppConfigInstance.DataBaseAppConfig.PasswordManaging == DataBaseAppConfig.DataBaseSchemaPasswordManaging.Integrated);
            var conn = (SqLiteLogic)ToSqlInterface.ConnectToTheDataBase(path, false, promptToMapFromConfig, SqliteDataBaseType.GeneralDataBase);
            // Each row holds one attribute pair plus the Ids, name and caption of its mapping, so
            // one mapping can span several rows.
            var data = conn.GetDataTable("SELECT * FROM ParametersMappings");
            foreach (System.Data.DataRow row in data.Rows)
            {
                
                int soObj = Convert.ToInt32(row["SoParamId"]);
                int mObj = Convert.ToInt32(row["MsParamId"]);
                string name = row["Name"].ToString();
                string caption = row["Caption"].ToString();

                // Finds a mapping already built for the same structure and measurement Ids,
                // including one built from earlier rows. Example: rows with SoParamId 3 and
                // MsParamId 8 carrying attribute pairs A/X and B/Y give one mapping holding both
                // pairs, named from the first row.
                ParameterMapping cMapping = this.SingleOrDefault(a => a.StructureParameter.Id == soObj && a.MeasurementParameter.Id == mObj);
                if (cMapping is null)
                {
                    // As in the XML path, a row whose parameter id does not resolve is skipped and
                    // reported.
                    StructureParameter structureParamObj = IntLayer.StructureParameters.GetById(soObj);
                    MeasurementParameter measurementParamObj = IntLayer.MeasurementParameters.GetById(mObj);
                    if (structureParamObj == null || measurementParamObj == null)
                    {
                        string error = string.Format("Structure Parameter ID::{0} or Measurement Parameter ID::{1} not found in {2} => {3}", soObj, mObj, nameof(ParameterMappings), nameof(LoadFromSqLite));
                        IntLayer.AddToStartUpErrorList(error);
                        ExceptionHandler.Logger.IonLogger.Warning(error);
                        continue;
                    }
                    cMapping = new ParameterMapping(name, caption, structureParamObj, measurementParamObj);
                    Add(cMapping);
                }

                // Attribute names are added as read, without the value lookup that the XML path
                // performs.
                string soParamAtt = row["SoParamAtt"].ToString();
                string msParamAtt = row["MsParamAtt"].ToString();
                cMapping.AttributeMaps.Add(new AttributeMap(soParamAtt, msParamAtt));
            }
        }

        #endregion Methods
    }
}
