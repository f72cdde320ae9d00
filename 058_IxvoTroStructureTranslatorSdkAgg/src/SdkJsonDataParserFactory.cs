/*
 * Converts instrument and measurement string lists into a legacy project and writes it as a
 * .solrerel file through a Solrerel communication channel. A resolver chosen from the instrument
 * data builds the project. The project is then uploaded to the target path or a fixed temp file,
 * with listeners told of the run's state and progress along the way. Failures, including
 * exceptions, come back as a failed Result rather than being thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ion.Legacy;
using Ion.Sdk.Ici;
using Ion.Sdk.Ici.Communication.Standard;
using Ion.Tools.Results;
using IxvoTro.Legacy.Models.Interfaces;
using IxvoTro.StructureTranslator.Models.Connection;
using IxvoTro.StructureTranslator.Models.Enums;
using IxvoTro.StructureTranslator.SdkAggregator.AsyncHelpers;
using IxvoTro.StructureTranslator.SdkAggregator.Factory;
using IxvoTro.StructureTranslator.SdkAggregator.Interfaces;
using IxvoTro.StructureTranslator.SdkAggregator.PhyCommunications.Base;

namespace IxvoTro.StructureTranslator.SdkAggregator;

public class SdkJsonDataParserFactory : BaseNoChannelAggregator, IActionStateAndProgressEvent
{
    public event ActionStateHandler ActionStateEvent;
    public event ProgressChangedHandler ProgressUpdateEvent;

    public SdkJsonDataParserFactory() : base(true)
    {
    }

    //v2 - gets two disconnected strings in the instrument data param, evaluates them, converts to .solrerel and returns
    public Result<FileInfo> ParseJsonData(List<string> instrumentData, List<string> measurementData,
        FileInfo targetFile = null)
    {
        try
        {
            ActionStateEvent?.Invoke(FactoryEnumActions.LoadJsonData, ActionStateEnum.Running);
            // Progress jumps from 0 straight to 100 on success; no intermediate steps are
            // reported.
            ProgressUpdateEvent?.Invoke(0, 100);

            // The resolver is picked from the instrument strings alone, but it then receives both
            // lists to build the project.
            var resolver = Resolver.Resolve(instrumentData);
            var p = resolver.LoadLegacyInstruments(instrumentData, measurementData);

            // Without a target, every call writes the same temp file, so a later call overwrites
            // an earlier result.
            if (targetFile == null)
                targetFile = new FileInfo(Path.GetTempPath() + "\\ParsedJsonProject.solrerel");

            if (!InstrumentCommunicator.CreateSolrerelCommunicationChannel(targetFile.FullName).UploadProject(p)
                    .ExecuteAsync().WaitAndUnwrapException())
            {
                ActionStateEvent?.Invoke(FactoryEnumActions.LoadJsonData, ActionStateEnum.Failed);
                return Result.Fail(new Error.FileSaveLocalFailed().WithMetadata("operation", nameof(ParseJsonData)));
            }

            ActionStateEvent?.Invoke(FactoryEnumActions.LoadJsonData, ActionStateEnum.Succeded);
            ProgressUpdateEvent?.Invoke(100, 100);

            // A new FileInfo for the same path is returned, so its file state is read after the
            // write rather than taken from the caller's object.
            return Result.Ok(new FileInfo(targetFile.FullName));
        }
        catch (Exception e)
        {
            CompositionRoot.Resolve<Ion.Tools.IonLogger.IIonLogger>()!.Error(e, $"Exception on:: {nameof(ParseJsonData)}");
            ActionStateEvent?.Invoke(FactoryEnumActions.LoadJsonData, ActionStateEnum.Failed);
            return Result.Fail(new Error.ParsingError().WithMetadata("operation", nameof(ParseJsonData)).CausedBy(e));
        }
    }
}
