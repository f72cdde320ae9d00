/*
 * Contract for importing an Excel file, guided by a schema file, into an IciProject result.
 */
using System.IO;
using Ion.Sdk.Ici.Data.Projects;
using Ion.Tools.Results;

namespace IxvoTro.Modules.Import.Models.Schema.Interfaces
{
    interface ISchemaImporter
    {
        Result<IciProject> ImportTheFile(FileInfo excelFileIn, FileInfo schemaFile);
    }
}
