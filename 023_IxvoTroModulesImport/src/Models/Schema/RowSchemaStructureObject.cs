/*
 * Template for the objects made per row: their SoId, the GuId of their tree parent, and column
 * links read from JSON key ParameterLinks.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace IxvoTro.Modules.Import.Models.Schema
{
    public class RowSchemaStructureObject
    {
        public int SoId { get; set; }

        public string ParentGuId { get; set; }

        [JsonProperty("ParameterLinks")]
        public List<SchemaParameterLink> SchemaParameters { get; set; }
    }
}
