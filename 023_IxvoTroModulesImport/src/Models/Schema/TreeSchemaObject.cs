/*
 * One schema tree node; an empty ParentGuId places it under the master object.
 */
namespace IxvoTro.Modules.Import.Models.Schema
{
    public class TreeSchemaObject
    {
        public int SoId { get; set; }

        public string GuId { get; set; }

        public string ParentGuId { get; set; }
    }
}
