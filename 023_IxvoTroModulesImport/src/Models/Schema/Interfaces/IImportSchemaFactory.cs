/*
 * Contract for turning a schema JSON file into a SchemaEntity result.
 */
using System.IO;
using Ion.Tools.Results;

namespace IxvoTro.Modules.Import.Models.Schema.Interfaces
{
    public interface IImportSchemaFactory
    {
        Result<SchemaEntity> CreateSchemaFromJson(FileInfo jsonFileIn);
    }
}
