/*
 * Exports the first project in a project file as text. The file is opened as a communication
 * channel, the project list is read, and the first project is downloaded. The registered
 * IDebugTxtExporter then renders the project's structure objects into a StringBuilder, which is
 * written to the destination file. Started and Ended action events, together with progress at 0
 * and 100, bracket the work.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Ion.Sdk.Ici;
using Ion.Tools.Results;
using IxvoTro.StructureTranslator.DebugTxtExporter;
using IxvoTro.StructureTranslator.Models.Connection;
using IxvoTro.StructureTranslator.Models.Enums;
using IxvoTro.StructureTranslator.SdkAggregator.AsyncHelpers;
using IxvoTro.StructureTranslator.SdkAggregator.Factory;
using IxvoTro.StructureTranslator.SdkAggregator.Helpers;
using IxvoTro.StructureTranslator.SdkAggregator.PhyCommunications.Base;

namespace IxvoTro.StructureTranslator.SdkAggregator
{
    internal class SdkExportFactory : BaseNoChannelAggregator, IActionStateAndProgressEvent
    {
        #region Events & Event handlers

        public event ActionStateHandler? ActionStateEvent;
        public event ProgressChangedHandler? ProgressUpdateEvent;

        #endregion

        public SdkExportFactory() : base(true)
        {
        }

        public async Task<Result<FileInfo>> ExportToTxtAsync(FileInfo projectFile, FileInfo destinationFileInfo = null, bool exportWithStructureObjectGuId = true)
        {
            // A missing project file is reported as a failed Result before any event fires.
            if (!projectFile.Exists)
                return Result.Fail(
                    new Error.FileNotFound()
                        .WithMetadata("operation", "ExportToTxtAsync").WithMetadata("file", projectFile.FullName));

            try
            {
                ActionStateEvent?.Invoke(FactoryEnumActions.Other, ActionStateEnum.Started);
                ProgressUpdateEvent?.Invoke(0, 100);

                //open the file
                var channel = InstrumentCommunicator.CreateSolrerelCommunicationChannel(projectFile.FullName);

                var projects = await channel.GetProjectList().ExecuteAsync(); // get project list
                // First throws if the project list is empty, and that exception reaches the catch
                // below, where it is rethrown.
                var project = await channel.DownloadProject(projects.First()).ExecuteAsync();  // download first project

                // Without a destination, every call writes to the same fixed file name under the
                // temp directory.
                if (destinationFileInfo == null)// temporary file
                {
                    string pth = System.IO.Path.GetTempPath();
                    pth = pth + "\\SdkTxtProjectExport.txt";
                    destinationFileInfo = new FileInfo(pth);
                }

                var txtExporter = CompositionRoot.Resolve<IDebugTxtExporter>();

                StringBuilder strBuilder = new StringBuilder();  // temp instance
                await txtExporter.ExportToTxtAsync(project.StructureObjects,strBuilder, exportWithStructureObjectGuId);

                FileManipulator.WriteCSharpFile(destinationFileInfo, strBuilder);

                ActionStateEvent?.Invoke(FactoryEnumActions.Other, ActionStateEnum.Ended);
                ProgressUpdateEvent?.Invoke(100, 100);

                return Result.Ok(destinationFileInfo);
            }
            catch (Exception ex)
            {
                // Errors after the existence check are printed and rethrown, so callers see an
                // exception rather than a failed Result, and the Ended event is not raised.
                Console.WriteLine(ex);
                throw;
            }
        }
    }
}
