/*
 * Links one structure parameter to one measurement parameter under a name and caption, and holds
 * the attribute name pairs that map between them.
 */
using InterLayer.DBParameters.DataSets.StructureParameters;
using InterLayer.Measurements.DataSets.Parameter;
using System.Collections.Generic;
using InterLayer.Core;

namespace InterLayer.ParameterMappings
{
    [System.Serializable]
    public class ParameterMapping : CoreEntity<ParameterMapping>
    {
        public StructureParameter StructureParameter { get; set; }

        public MeasurementParameter MeasurementParameter { get; set; }

        /// <summary>
        /// Initialised empty so loaders can add pairs straight after construction; the
        /// four-argument constructor leaves it as is.
        /// </summary>
        public List<AttributeMap> AttributeMaps { get; set; } = new List<AttributeMap>();

        public ParameterMapping()
        {

        }

        public ParameterMapping(string name, string caption, StructureParameter structureParameter, MeasurementParameter measurementParameter) 
        {
            Name = name;
            Caption = caption;
            StructureParameter = structureParameter;
            MeasurementParameter = measurementParameter;
        }
    }
}
