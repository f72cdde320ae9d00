/*
 * Holds a configurator's links to measurement parameters and measurements, and moves them between
 * XML, SQLite rows and objects. Only the Ids of the linked items are stored. On load, each Id is
 * resolved with Single against the global IntLayer.MeasurementParameters and IntLayer.Measurements
 * lists. Those lists must therefore be filled before any configurator is read, and an Id with no
 * match or with several matches throws InvalidOperationException. ToXml writes the element shape
 * that FromXml reads back.
 */
using InterLayer.BaseClasses;
using InterLayer.Core;
using InterLayer.Measurements.DataSets.Measurement;
using InterLayer.Measurements.DataSets.Parameter;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;

namespace InterLayer.Measurements.DataSets.Configurator
{
    /// <summary>
    /// This is a class which represents a configurator
    /// </summary>
    public class Configurator : CoreEntity<Configurator>
    {
        
        public Configurator(int id, string name) : base(id, name)
        {
        }

        public Configurator(XElement xElement) : base(xElement)
        {
        }

        public Configurator(DataRow row, Dictionary<OnInitFinishedParameterEnum, IEnumerable<DataRow>> extraDataHolder = null) : base(row)
        {
        }

        /// <summary>
        /// Using measuerement parameters as Name of Configurator Parameter and values as Value of Conf Parameter
        /// </summary>
        public List<Measurement.Measurement> Measurements { get; set; } = new List<Measurement.Measurement>();
        /// <summary>
        /// Entries are the objects found in IntLayer.MeasurementParameters by Id, placed here by
        /// FromXml or FromDataRow.
        /// </summary>
        public List<MeasurementParameter> MeasParameters { get; set; } = new List<MeasurementParameter>();


        public XElement ToXml()
        {
            var xElement = this.ToXmlCommon("Configurator");

            // Each linked parameter is written as an empty MParam element carrying only its Id,
            // and FromXml looks the rest up again; measurements follow the same pattern below.
            var baseParameters = new XElement("MeasurementParameters");
            xElement.Add(baseParameters);
            foreach (var measParam in MeasParameters)
            {
                var param = new XElement("MParam");
                param.Add(new XAttribute("Id", measParam.Id));

                baseParameters.Add(param);

            }
            var measurements = new XElement("Measurements");
            xElement.Add(measurements);
            foreach (var meas in this.Measurements)
            {
                var measurement = new XElement("Measurement");
                measurement.Add(new XAttribute("Id", meas.Id));

                measurements.Add(measurement);

            }
            return xElement;
        }

        public static Configurator FromXml(XElement element)
        {
            var retObj = new Configurator(element);
            // Both the MeasurementParameters and the Measurements child elements must exist,
            // because Element returns null for a missing one and the Elements call then throws.
            // Repeated Ids are skipped: MParam Ids 4, 4, 9 yield two parameters, 4 and 9.
            foreach (var paramForEval in element.Element("MeasurementParameters").Elements("MParam"))
            {
                var paramId = Convert.ToInt32(paramForEval.Attribute("Id").Value);
                var isPresent = retObj.MeasParameters.Any(a => a.Id == paramId);
                if (!isPresent)
                {
                    retObj.MeasParameters.Add(IntLayer.MeasurementParameters.Single(a => a.Id == paramId));
                }
            }

            foreach (var paramForEval in element.Element("Measurements").Elements("Measurement"))
            {
                var measId = Convert.ToInt32(paramForEval.Attribute("Id").Value);
                var isPresent = retObj.Measurements.Any(a => a.Id == measId);
                if (!isPresent)
                {
                    retObj.Measurements.Add(IntLayer.Measurements.Single(a => a.Id == measId));
                }
            }

            return retObj;
        }

        /// <summary>
        /// Rows whose EntityTypeId is neither ConfiguratorParameters nor ConfiguratorMeasurements
        /// are ignored. Unlike FromXml, rows are not compared by Id, so two rows with the same
        /// EntityId and type add the same object twice.
        /// </summary>
        public static Configurator FromDataRow(DataRow sqlDataRow, List<DataRow> sqlDataRows)
        {
            var retObj = new Configurator(sqlDataRow);
            foreach (var paramForEval in sqlDataRows)
            {
                // EntityId holds the Id of the linked item and EntityTypeId tells which list it
                // belongs to; both go through ToString and Convert.ToInt32.
                var assocTable = Convert.ToInt32(paramForEval["EntityId"].ToString());
                var entType = (EntityType)Convert.ToInt32(paramForEval["EntityTypeId"].ToString());
                if (entType == EntityType.ConfiguratorParameters)
                {
                    retObj.MeasParameters.Add(IntLayer.MeasurementParameters.Single(a => a.Id == assocTable));
                }
                else if (entType == EntityType.ConfiguratorMeasurements)
                {
                    retObj.Measurements.Add(IntLayer.Measurements.Single(a => a.Id == assocTable));
                }
            }
            return retObj;
        }
    }
}
