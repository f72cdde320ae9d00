/*
 * Turns legacy instrument files (EuL, PatLink Pro database, aPat) into .solrerel projects. Each
 * method resolves a format-specific parser and translator from the composition root, then uploads
 * the translated project through a Solrerel channel to the target or a fixed temp file. The parse
 * methods report their state through ActionStateEvent and forward the translators' progress
 * callbacks to ProgressUpdateEvent. The EuL entry points share one private pipeline, which also
 * fills blank structure object names and can hand back the first translated instrument. Exceptions
 * inside the parse steps are logged and returned as failed Results tagged with the operation name.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Ion.Sdk.Ici;
using Ion.Sdk.Ici.Communication.Standard;
using Ion.Sdk.Ici.Data.StructureObjects;
using Ion.Tools.IonLogger;
using Ion.Tools.Results;
using IxvoTro.Legacy.Models;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties;
using IxvoTro.Legacy.Models.Interfaces;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.RawData;
using IxvoTro.BaseStructures;
using IxvoTro.StructureTranslator.Models;
using IxvoTro.StructureTranslator.Models.Connection;
using IxvoTro.StructureTranslator.Models.Enums;
using IxvoTro.StructureTranslator.SdkAggregator.AsyncHelpers;
using IxvoTro.StructureTranslator.SdkAggregator.Factory;
using IxvoTro.StructureTranslator.SdkAggregator.Interfaces;
using IxvoTro.StructureTranslator.SdkAggregator.PhyCommunications.Base;

namespace IxvoTro.StructureTranslator.SdkAggregator;

public class SdkLegacyAggregatorFactory : BaseNoChannelAggregator, ISdkLegacyAggregatorFactory
{
    public event ActionStateHandler ActionStateEvent;
    public event ProgressChangedHandler ProgressUpdateEvent;

    public SdkLegacyAggregatorFactory() : base(true)
    {
    }

    /// <summary>
    /// Reads only the instrument overview from a file through the EuL parser, without translating
    /// or writing a project. A null parser result becomes a ParsingError caused by
    /// FileNotCompatible.
    /// </summary>
    public Result<StructureInstrument> GetInstrumentsFromFile(FileInfo fileIn)
    {
        try
        {
            ActionStateEvent?.Invoke(FactoryEnumActions.GetLegacyInstrumentOverviewFromFile, ActionStateEnum.Running);

            var instruments = CompositionRoot.Resolve<ILegacySoftwareParserEul>()!.GetStructureInstrumentsFromFile(fileIn);

            ActionStateEvent?.Invoke(FactoryEnumActions.GetLegacyInstrumentOverviewFromFile, ActionStateEnum.Succeded);

            if (instruments == null)
                return Result.Fail(new Error.ParsingError().WithMetadata("operation", nameof(GetInstrumentsFromFile))
                    .CausedBy(new Error.FileNotCompatible()));

            return Result.Ok(instruments);
        }
        catch (Exception e)
        {
            CompositionRoot.Resolve<IIonLogger>()!.Error(e, $"Exception on:: {nameof(ParseFullEulFile)}");
            ActionStateEvent?.Invoke(FactoryEnumActions.GetLegacyInstrumentOverviewFromFile, ActionStateEnum.Failed);
            return Result.Fail(new Error.ParsingError().WithMetadata("operation", nameof(GetInstrumentsFromFile))
                .CausedBy(e));
        }
        

    }
    public Result<FileInfo> ParseFullEulFile(FileInfo fileIn, string profileCode, FileInfo targetFile = null)
    {

        // A profile code must be exactly four characters and not blank. For example, "AB12" goes
        // on to the full parse, while "AB1" fails with the message "Profile Code: AB1". Four
        // spaces fail the whitespace check.
        if (string.IsNullOrEmpty(profileCode) || string.IsNullOrWhiteSpace(profileCode) || profileCode.Length != 4)
            return Result.Fail(new Error.ValueMismatch().WithMetadata("operation", nameof(ParseFullEulFile))
                .WithMessage("Profile Code: " + profileCode));

        // The instrument out value is discarded; only the written file is returned.
        return ParseEulFile(fileIn, out var _, profileCode, targetFile);
    }
    /// <summary>
    /// The profile code is optional here and, unlike in ParseFullEulFile, a given code is not
    /// length-checked. When it is null or empty, the translator is told no profile code is in use.
    /// </summary>
    public Result<FileInfo> ParseStructureOnlyEulFile(FileInfo fileIn, string profileCode = null, FileInfo targetFile = null)
    {
        return ParseEulFile(fileIn, out var _, profileCode, targetFile);
    }
    [Obsolete("Will be deprecated soon! Please use ParseStructureOnlyEulFile(FileInfo fileIn, string profileCode = null, FileInfo targetFile = null) instead!")]
    public Result<FileInfo> ParseStructureOnlyEulFile(FileInfo fileIn, out StructureInstrument structureInstrument,
        FileInfo targetFile = null)
    {
        // Always passes a null profile code, so it follows the structure-only path and also
        // returns the first translated instrument, or null.
        return ParseEulFile(fileIn, out structureInstrument, null, targetFile);
    }

    public Result<FileInfo> ParsePatLinkProFile(FileInfo fileIn, FileInfo targetFile = null)
    {
        try
        {
            ActionStateEvent?.Invoke(FactoryEnumActions.LoadPatLink, ActionStateEnum.Running);
            //Parses data from the DB3 to OOP & denaturize this INT datatypes, which is needed for the Project translation
            PatLinkData patLink =
                CompositionRoot.Resolve<ILegacySoftwareParsePatLinkPro>()!.ParseLegacyRawData(fileIn);
            // A download error reported by the raw parser ends the call with a ParsingError whose
            // message names that error value.
            if (patLink.DownloadError != GeneralDownloadUploadErrors.NoError)
            {
                return Result.Fail(new Error.ParsingError().WithMetadata("operation", nameof(ParsePatLinkProFile))
                    .WithMessage($"Failed with error:{patLink.DownloadError}"));
            }

            // The translator's progress callback is relayed unchanged to ProgressUpdateEvent, so
            // listeners see the translator's own value and final value pairs.
            var x = CompositionRoot.Resolve<IObsoletePatLinkProProjectParser>()!.TranslateInstrumentStructure(patLink, (value, finalValue) =>
            {
                ProgressUpdateEvent?.Invoke(value, finalValue);
            }
            );

            // A failed translation keeps its reasons but is rewrapped as a Result<FileInfo> so the
            // return type matches.
            if (x.IsFailed) return new Result<FileInfo>().WithReasons(x.Reasons);


            // With no target, this reuses the fixed name PatLinkProImport.solrerel in the temp
            // folder, so later imports overwrite earlier ones.
            var savingFile = "";
            if (targetFile != null)
            {
                savingFile = targetFile.FullName;
            }
            else
            {
                savingFile = Path.GetTempPath();
                savingFile += "\\PatLinkProImport.solrerel";
            }


            // The channel's upload is asynchronous, but this method waits on it before deciding
            // success, so the method itself stays synchronous.
            if (!InstrumentCommunicator.CreateSolrerelCommunicationChannel(savingFile).UploadProject(x.Value).ExecuteAsync().WaitAndUnwrapException())
            {
                ActionStateEvent?.Invoke(FactoryEnumActions.LoadPatLink, ActionStateEnum.Failed);
                return Result.Fail(new Error.FileSaveLocalFailed().WithMetadata("operation",
                    nameof(ParsePatLinkProFile)));
            }

            ActionStateEvent?.Invoke(FactoryEnumActions.LoadPatLink, ActionStateEnum.Succeded);


            // Reasons collected during translation are attached to the successful result so
            // callers still see them.
            return Result.Ok(new FileInfo(savingFile)).WithReasons(x.Reasons);
        }
        catch (Exception e)
        {
            CompositionRoot.Resolve<IIonLogger>()!.Error(e, $"Exception on:: {nameof(ParsePatLinkProFile)}");
            ActionStateEvent?.Invoke(FactoryEnumActions.LoadPatLink, ActionStateEnum.Failed);
            return Result.Fail(new Error.ParsingError().WithMetadata("operation", nameof(ParsePatLinkProFile))
                .CausedBy(e));
        }
    }
    /// <summary>
    /// Follows the same steps as the PatLink import, but the translator reads the aPat file
    /// directly. The upload is awaited rather than waited on, making this the only asynchronous
    /// entry point.
    /// </summary>
    public async Task<Result<FileInfo>> ParseAPatFromFile(FileInfo fileIn, FileInfo targetFile = null)
    {
        try
        {
            ActionStateEvent?.Invoke(FactoryEnumActions.LoadAPAT, ActionStateEnum.Running);
            var x = CompositionRoot.Resolve<IObsoleteAPatProjectParser>()!.TranslateAPatFile(fileIn, (value, finalValue) =>
            {
                ProgressUpdateEvent?.Invoke(value, finalValue);
            }
            );

            if (x.IsFailed) return new Result<FileInfo>().WithReasons(x.Reasons);

            var savingFile = "";
            if (targetFile != null)
            {
                savingFile = targetFile.FullName;
            }
            else
            {
                savingFile = Path.GetTempPath();
                // Without a target, each aPat import writes the same temp file, replacing the
                // previous one.
                savingFile += "\\aPatImport.solrerel";
            }

            if (!await InstrumentCommunicator.CreateSolrerelCommunicationChannel(savingFile).UploadProject(x.Value)
                .ExecuteAsync())
            {
                ActionStateEvent?.Invoke(FactoryEnumActions.LoadAPAT, ActionStateEnum.Failed);
                return Result.Fail(new Error.FileSaveLocalFailed().WithMetadata("operation",
                    nameof(ParseAPatFromFile)));
            }

            ActionStateEvent?.Invoke(FactoryEnumActions.LoadAPAT, ActionStateEnum.Succeded);

            return Result.Ok(new FileInfo(savingFile)).WithReasons(x.Reasons);
        }
        catch (Exception e)
        {
            CompositionRoot.Resolve<IIonLogger>()!.Error(e, $"Exception on:: {nameof(ParseAPatFromFile)}");
            ActionStateEvent?.Invoke(FactoryEnumActions.LoadAPAT, ActionStateEnum.Failed);
            return Result.Fail(new Error.ParsingError().WithMetadata("operation", nameof(ParseAPatFromFile))
                .CausedBy(e));
        }
    }

    #region Proxy Parser PSData EulFile

    private Result<FileInfo> ParseEulFile(FileInfo fileIn, out StructureInstrument stInstrument,
        string profileCode = null, FileInfo targetFile = null)
    {
        // The out parameter is set to null first because it must be assigned on every exit,
        // including the early failure returns and the catch block.
        stInstrument = null;
        try
        {
            ActionStateEvent?.Invoke(FactoryEnumActions.LoadEuro, ActionStateEnum.Running);
            //Parses data from the EuL to OOP & denaturize this INT datatypes, which is needed for the Project translation
            EuroLinkRawData euroLink =
                CompositionRoot.Resolve<ILegacySoftwareParserEul>()!.ParseLegacyRawData(fileIn, profileCode);
            if (euroLink.DownloadError != GeneralDownloadUploadErrors.NoError)
            {
                return Result.Fail(new Error.ParsingError().WithMetadata("operation", nameof(ParseEulFile))
                    .WithMessage($"Failed with error:{euroLink.DownloadError}"));
            }

            // The second argument is true only when a profile code was given, so structure-only
            // calls translate without one.
            var x = CompositionRoot.Resolve<IObsoleteEulProjectParser>()!
                .TranslateInstrumentStructure(euroLink, !string.IsNullOrEmpty(profileCode));
            // Update structure objects
            void FixNames(IciStructureObject so)
            {
                // FixNames looks up each object by id in the InterLayer store and copies the
                // stored caption only when the object's name is empty. It then recurses into
                // Children, so nested objects at any depth get the same treatment.
                var soDb = InterLayer.InterLayer.IntLayer.StructureObjects.GetById(so.StructureObjectId);
                if (string.IsNullOrEmpty(so.Name))
                    so.Name = soDb.Caption;

                foreach (var child in so.Children)
                    FixNames(child);
            }
            // The failure check sits after the local function's declaration but before it runs, so
            // names are filled only on a successful translation.
            if (x.IsFailed) return new Result<FileInfo>().WithReasons(x.Reasons);

            foreach (var so in x.Value.StructureObjects)
            {
                FixNames(so);
            }

            // Only the first instrument is converted; with none, the out value stays null.
            var instrument = x.Value.Instruments.FirstOrDefault();
            if (instrument != null)
                stInstrument = instrument.ToStructureInstrument(false);

            // With no target, the project goes to EulImport.solrerel in the temp folder, overwriting
            // any earlier import.
            if (targetFile == null) targetFile = new FileInfo(Path.GetTempPath() + "\\EulImport.solrerel");

            if (!InstrumentCommunicator.CreateSolrerelCommunicationChannel(targetFile.FullName)
                    .UploadProject(x.Value).ExecuteAsync().WaitAndUnwrapException())
            {
                ActionStateEvent?.Invoke(FactoryEnumActions.LoadEuro, ActionStateEnum.Failed);
                return Result.Fail(new Error.FileSaveLocalFailed().WithMetadata("operation", nameof(ParseEulFile)));
            }

            ActionStateEvent?.Invoke(FactoryEnumActions.LoadEuro, ActionStateEnum.Succeded);


            return Result.Ok(new FileInfo(targetFile.FullName)).WithReasons(x.Reasons);
        }
        catch (Exception e)
        {
            CompositionRoot.Resolve<IIonLogger>()!.Error(e, $"Exception on:: {nameof(ParseEulFile)}");
            ActionStateEvent?.Invoke(FactoryEnumActions.LoadEuro, ActionStateEnum.Failed);
            return Result.Fail(new Error.ParsingError().WithMetadata("operation", nameof(ParseEulFile)).CausedBy(e));
        }
    }

    #endregion
}
