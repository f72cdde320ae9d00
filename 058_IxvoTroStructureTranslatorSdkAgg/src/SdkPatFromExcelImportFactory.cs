/*
 * Imports an Excel file into a project according to a schema file and writes that project to a
 * .solrerel file. The importer comes from CompositionRoot. The save goes through a file
 * communication channel that the caller waits on synchronously. ActionStateEvent reports Running,
 * then Succeeded or Failed, and ProgressUpdateEvent reports only 0 and 100 out of 100.
 */
#region

using Ion.Sdk.Ddr;
using Ion.Sdk.Ici.Data.Projects;
using Ion.Tools.IonLogger;
using Ion.Tools.Results;
using IxvoTro.Modules.Import;
using IxvoTro.Modules.Import.Models.Schema.Interfaces;
using IxvoTro.StructureTranslator.Models.Connection;
using IxvoTro.StructureTranslator.Models.Enums;
using IxvoTro.StructureTranslator.SdkAggregator.Factory;
using IxvoTro.StructureTranslator.SdkAggregator.PhyCommunications.Base;
using System.IO;
using Ion.Sdk.Ici;
using Ion.Sdk.Idi;
using IxvoTro.StructureTranslator.SdkAggregator.AsyncHelpers;

#endregion

namespace IxvoTro.StructureTranslator.SdkAggregator
{
    public class SdkPatFromExcelImportFactory : BaseNoChannelAggregator, IActionStateAndProgressEvent
    {

        public event ActionStateHandler? ActionStateEvent;
        public event ProgressChangedHandler? ProgressUpdateEvent;

        public SdkPatFromExcelImportFactory() : base(true)
        {
        }

        public Result<FileInfo> ImportFromExcel(FileInfo excelFile, FileInfo schemaFile, FileInfo? destinationFileInfo = null)
        {
            var logger = CompositionRoot.Resolve<IIonLogger>();
            var importWrapper = CompositionRoot.Resolve<ISchemaImporter>();
            ActionStateEvent?.Invoke(FactoryEnumActions.ImportFromExcelAsIciProject, ActionStateEnum.Running);
            ProgressUpdateEvent?.Invoke(0, 100);

            var importedProjectResult = importWrapper.ImportTheFile(excelFile, schemaFile);

            // An import failure returns the importer's reasons unchanged, and nothing is written.
            if (importedProjectResult.IsFailed) return new Result<FileInfo>().WithReasons(importedProjectResult.Reasons);

            // Without a destination, the project goes to a fixed file name under the temp path, so
            // each call overwrites the previous import.
            if (destinationFileInfo == null) destinationFileInfo = new FileInfo(Path.GetTempPath() + "\\Pat-ExcelImport.solrerel");

            // The channel is bound to the destination path, and UploadProject writes the imported
            // project into it; false means the save did not succeed.
            var savingFile = InstrumentCommunicator.CreateSolrerelCommunicationChannel(destinationFileInfo.FullName)
                .UploadProject(importedProjectResult.Value).ExecuteAsync().WaitAndUnwrapException();

            if (savingFile == false)
            {
                ActionStateEvent?.Invoke(FactoryEnumActions.ImportFromExcelAsIciProject, ActionStateEnum.Failed);

                // The error message carries only the method name, not the path.
                return Result.Fail(new Ion.Tools.Results.Error.FileSaveLocalFailed()
                    .WithMessage($"{nameof(ImportFromExcel)}"));
            }

            ActionStateEvent?.Invoke(FactoryEnumActions.ImportFromExcelAsIciProject, ActionStateEnum.Succeeded);
            ProgressUpdateEvent?.Invoke(100, 100);

            // A new FileInfo is built from the path so the caller sees the file's current state
            // after the write.
            return Result.Ok(new FileInfo(destinationFileInfo.FullName));
        }
    }
}
