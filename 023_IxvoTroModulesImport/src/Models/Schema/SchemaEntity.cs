/*
 * Root of the schema JSON: general settings, tree nodes read from StructureObjects, and the row
 * template read from RowStructureObject.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace IxvoTro.Modules.Import.Models.Schema
{
    public class SchemaEntity
    {
        [JsonProperty("GeneralSettings")]
        public SchemaGeneralSettings GeneralSettings { get; set; }

        [JsonProperty("StructureObjects")]
        public List<TreeSchemaObject> TreeSchemaObjects { get; set; }

        [JsonProperty("RowStructureObject")]
        public RowSchemaStructureObject RowObject { get; set; }
    }
}
