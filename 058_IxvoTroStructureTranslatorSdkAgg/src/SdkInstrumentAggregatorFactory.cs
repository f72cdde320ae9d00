/*
 * Wraps one serial or Ethernet connection in a channel aggregator and exposes instrument
 * operations as calls that return Results: online and firmware checks, storage listings,
 * calibration and licence commands, deletes, and transfers of projects, auto-sequence groups, PV
 * modules, custom lists, files and logs. Text commands go through the ExecuteQueryCommand chain,
 * which works only with the IPP protocol and turns instrument error numbers and exceptions into
 * failed Results. Other operations take a task object from the active channel, forward its
 * progress to ProgressUpdateEvent and block until it finishes. Downloads are written to local
 * files through file-backed channels, and uploads read the first item from such a file. The single
 * channel is the only state, and every call shares it until Dispose closes and disposes it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Ion.PvDb.Core.Models;
using Ion.Sdk.Ddr;
using Ion.Sdk.Ici;
using Ion.Sdk.Ici.Communication;
using Ion.Sdk.Ici.Communication.Ipp;
using Ion.Sdk.Ici.Communication.Standard;
using Ion.Sdk.Ici.Data.AutoSequences;
using Ion.Sdk.Ici.Data.Projects;
using Elsalix.SDK.Ipp;
using Ion.Tools.IonLogger;
using Ion.Tools.Results;
using IxvoTro.Legacy.Models.Interfaces;
using IxvoTro.BaseStructures;
using IxvoTro.StructureTranslator.Models;
using IxvoTro.StructureTranslator.Models.Connection;
using IxvoTro.StructureTranslator.Models.Connection.Ethernet;
using IxvoTro.StructureTranslator.Models.Connection.Serial;
using IxvoTro.StructureTranslator.Models.Enums;
using IxvoTro.StructureTranslator.Models.IdValues;
using IxvoTro.StructureTranslator.Models.Interfaces;
using IxvoTro.StructureTranslator.Models.StorageBlocks;
using IxvoTro.StructureTranslator.SdkAggregator.AsyncHelpers;
using IxvoTro.StructureTranslator.SdkAggregator.Factory;
using IxvoTro.StructureTranslator.SdkAggregator.Helpers;
using IxvoTro.StructureTranslator.SdkAggregator.InternalModels;
using IxvoTro.StructureTranslator.SdkAggregator.Interfaces;
using IxvoTro.StructureTranslator.SdkAggregator.PhyCommunications;
using CustomList = Ion.Sdk.Idi.CustomList;
using IdiRegion = Ion.Sdk.Idi.Region;
using IdiCustomList = Ion.Sdk.Idi.CustomList;
using IciProject = Ion.Sdk.Ici.Data.Projects.IciProject;
using InstrumentInfo = Ion.Sdk.Ici.InstrumentInfo;

namespace IxvoTro.StructureTranslator.SdkAggregator;

public class SdkInstrumentAggregatorFactory : ISdkInstrumentAggregatorFactory, IDisposable
{
    /// <summary>
    /// Set once in the constructor and never replaced. Each call asks it again for the protocol and
    /// the active channel, so every protocol check below follows what it reports at that moment.
    /// </summary>
    private IAggregatorChannel _channel;
    /// <summary>
    /// Guards Dispose(bool) so the channel is closed and disposed at most once.
    /// </summary>
    private bool disposedValue;

    /// <summary>
    /// Raised with an action kind and Started, Finished or Failed. Which states fire depends on the
    /// path taken in each method, so a listener should not expect every Started to be followed by
    /// Finished or Failed.
    /// </summary>
    public event ActionStateHandler ActionStateEvent;
    /// <summary>
    /// Receives each task's progress percentage together with a fixed total of 100.
    /// </summary>
    public event ProgressChangedHandler ProgressUpdateEvent;

    /// <summary>
    /// Chooses the aggregator by the runtime type of the connection, serial first and then
    /// Ethernet. Any other type throws, so a constructed instance always holds a channel. Both
    /// aggregators start with the standard connection properties, which
    /// IsInstrumentOnLineAndCompatible replaces only for the length of its check. loadInterLayer is
    /// passed through unchanged.
    /// </summary>
    public SdkInstrumentAggregatorFactory(IPhyConnection phyConnection, bool loadInterLayer = true)
    {
        if (phyConnection is SerialPhyConnection serialPhyConnection)
        {
            _channel = new SerialChannelAggregator(serialPhyConnection, ConnectionProperties.GetStandardProperties(),
                loadInterLayer);

            return;
        }

        if (phyConnection is EthernetPhyConnection ethernetPhyConnection)
        {
            _channel = new EthernetChannelAggregator(ethernetPhyConnection,
                ConnectionProperties.GetStandardProperties(), loadInterLayer);

            return;
        }

        throw new Exception($"{nameof(IPhyConnection)} is type of {typeof(IPhyConnection)} - Not allowed!");
    }

    /// <summary>
    /// Pass-through to the aggregator. Nothing in this class tracks whether the channel is open.
    /// </summary>
    public void OpenConnection()
    {
        _channel.OpenChannel();
    }

    public void CloseConnection()
    {
        _channel.CloseChannel();
    }

    /// <summary>
    /// First of three chained overloads. It wraps the raw command text in an IppCommand with the
    /// chosen result and error types, passes null as the second constructor argument, and hands the
    /// command to the overload that finds the connection.
    /// </summary>
    private Result<List<Ion.Sdk.Ici.Communication.TaggedValue>> ExecuteQueryCommand(
        string commandIn,
        Action<int> progress = null,
        IppCommandResultType resultType = IppCommandResultType.NoValue,
        IppCommandErrorType errorType = IppCommandErrorType.ReturnErrorNumber)
    {
        var com = new IppCommand(commandIn, null, resultType, errorType);

        return ExecuteQueryCommand(com, progress);
    }

    /// <summary>
    /// Refuses any protocol other than IPP with a failed Result instead of an exception. It then
    /// casts the active channel to IppInstrumentChannel to reach its connection, so the cast
    /// depends on the protocol check coming first. This overload has no catch, so an exception from
    /// the cast or from reading the channel reaches the caller's own catch.
    /// </summary>
    private Result<List<Ion.Sdk.Ici.Communication.TaggedValue>> ExecuteQueryCommand(IppCommand ippCommand,
        Action<int> progress = null)
    {
        if (_channel.GetCommunicationProtocol() != ProtocolType.Ipp)
            return Result.Fail(new Error("Not Ipp protocol!", -1)
                .WithMetadata("operation", "ExecuteQueryCommand"));

        var c = (IppInstrumentChannel)_channel.GetActiveChannel();
        return ExecuteQueryCommand(ippCommand, c.GetIppConnection(), progress);
    }

    private Result<List<Ion.Sdk.Ici.Communication.TaggedValue>> ExecuteQueryCommand(IppCommand ippCommand,
        IppConnection ippConnection, Action<int> progress = null)
    {
        // Only commands whose serialized text starts with DIR_DELETE_ALL get an explicit timeout
        // of 60000. Every other command passes null and keeps the send call's default.
        int? actionTimeoutTime = null;

        if (ippCommand.Serialize().StartsWith("DIR_DELETE_ALL"))
            actionTimeoutTime = 60000;

        try
        {
            // Sends the command synchronously and wraps the reply. An ErrorNumber above zero
            // becomes a failed Result with that number in the message, so 7 gives "ErrorNumber:7".
            // Zero or a negative number counts as success, and the tagged values are copied into a
            // new list.
            var sdkTaggedValueModel =
                new SdkTaggedValueModel(IppTools.SendCommand(ippConnection, ippCommand, progressChanged: progress,
                    actionTimeoutTime: actionTimeoutTime));

            if (sdkTaggedValueModel.ErrorNumber > 0)
                return Result.Fail(new Error($"ErrorNumber:{sdkTaggedValueModel.ErrorNumber}", -1)
                    .WithMetadata("operation", "ExecuteQueryCommand"));

            return Result.Ok(new List<Ion.Sdk.Ici.Communication.TaggedValue>(sdkTaggedValueModel.Value));
        }
        catch (Exception e)
        {
            return Result.Fail(new Error(e, -1).WithMetadata("operation", "ExecuteQueryCommand"));
        }
    }

    /// <summary>
    /// For commands that expect no value: the returned tagged values are dropped, and only success
    /// or failure is kept.
    /// </summary>
    private Result ExecuteSimpleCommand(string textCommand, Action<int> progress = null,
        IppCommandErrorType errorType = IppCommandErrorType.ReturnErrorNumber)
    {
        return ExecuteQueryCommand(textCommand, progress, IppCommandResultType.NoValue, errorType);
    }

    /// <summary>
    /// Overload without a progress callback. A call that passes only an error type, such as the one
    /// in DeleteProjectOrFile, resolves to this overload.
    /// </summary>
    private Result ExecuteSimpleCommand(string textCommand,
        IppCommandErrorType errorType = IppCommandErrorType.ReturnErrorNumber)
    {
        return ExecuteSimpleCommand(textCommand, null, errorType);
    }

    /// <summary>
    /// Runs the whole check with the discovery connection properties. The finally block restores
    /// the standard properties on every exit, including the early returns and a caught exception.
    /// The checks go in order: online, then a non-empty property list, then firmware. The firmware
    /// value is returned only in the OnLineAndCompatible case.
    /// </summary>
    public Result<InstStatusWithPrCode> IsInstrumentOnLineAndCompatible()
    {
        try
        {
            _channel.SetConnectionProperties(ConnectionProperties.GetInstrumentDiscoveryProperties());

            var onOffLine = IsInstrumentOnLine();
            if (!onOffLine.Item1)
                return Result.Ok(new InstStatusWithPrCode(InstrumentState.NotOnLine));

            // An online instrument that reports no properties is treated as not online, because
            // the firmware test would have nothing to read.
            if (onOffLine.Item2 == null || !onOffLine.Item2.Any())
                return Result.Ok(new InstStatusWithPrCode(InstrumentState.NotOnLine));

            var compatible = IsFirmwareCompatible(onOffLine.Item2);
            if (!compatible.Item1)
                return Result.Ok(new InstStatusWithPrCode(InstrumentState.NotCompatible));


            return Result.Ok(new InstStatusWithPrCode(InstrumentState.OnLineAndCompatible, compatible.Item2));
        }
        catch (Exception e)
        {
            CompositionRoot.Resolve<IIonLogger>()
                .Error(e, "Exception on:: IsInstrumentOnLineAndCompatible");

            return Result.Fail(new Error(e, -1)
                .WithMetadata("operation", "IsInstrumentOnLineAndCompatible"));
        }
        finally
        {
            _channel.SetConnectionProperties(ConnectionProperties.GetStandardProperties());
        }
    }

    /// <summary>
    /// Returns false with a null list when there is no active channel or it reports offline.
    /// Otherwise every raw property is copied into an IntIdValue keyed by its integer Id. Both
    /// channel calls block on their async tasks.
    /// </summary>
    private (bool, List<IntIdValue>) IsInstrumentOnLine()
    {
        if (_channel.GetActiveChannel() == null)
            return (false, null);

        var onLine = _channel.GetActiveChannel().IsOnline()
            .ExecuteAsync()
            .WaitAndUnwrapException();

        if (!onLine)
            return (false, null);


        var instInfo = _channel.GetActiveChannel().GetInstrumentInfo()
            .ExecuteAsync()
            .WaitAndUnwrapException();

        var idValues = new List<IntIdValue>();

        foreach (var property in instInfo.GetAllRawProperties())
            idValues.Add(new IntIdValue(property.Key, property.Value));


        return (true, idValues);
    }

    /// <summary>
    /// Looks only at the property with Id 14. A missing value, an empty value or "0000" means not
    /// compatible. Any other value counts as compatible and is returned unchanged. SingleOrDefault
    /// throws if Id 14 appears twice, and the caller's catch turns that into a failed Result.
    /// </summary>
    private (bool, string) IsFirmwareCompatible(List<IntIdValue> values)
    {
        var fwInfo = values.SingleOrDefault(p => p.Id == 14);
        if (fwInfo == null)
            return (false, null);

        if (string.IsNullOrEmpty(fwInfo.Value))
            return (false, null);

        if (fwInfo.Value == "0000")
            return (false, null);

        return (true, fwInfo.Value);
    }

    /// <summary>
    /// IPP instruments return the full parsed listing. Any other protocol gives a single entry: the
    /// first project the channel lists, marked as opened. An empty project list makes First throw,
    /// and the catch turns that into a failed Result.
    /// </summary>
    public Result<List<GeneralStorageBlock>> GetProjectsAndBackupFilesFromInstrument()
    {
        try
        {
            if (_channel.GetCommunicationProtocol() == ProtocolType.Ipp)
                return GetIppInstrumentsProjectsAndBackupFiles();


            var allProjects = _channel.GetActiveChannel().GetProjectList()
                .ExecuteAsync().WaitAndUnwrapException();

            return Result.Ok(new List<GeneralStorageBlock>
            {
                new ProjectStorageBlock(allProjects.First().Name) { IsOpened = true }
            });
        }
        catch (Exception e)
        {
            CompositionRoot.Resolve<IIonLogger>()
                .Error(e, "Exception on:: GetProjectsAndBackupFilesFromInstrument");

            return Result.Fail(new Error(e, -1)
                .WithMetadata("operation", "GetProjectsAndBackupFilesFromInstrument"));
        }
    }

    /// <summary>
    /// Lists one instrument folder without recursion, IPP only. The result holds every file of
    /// startDir first and then every subdirectory, each as a block carrying its full name.
    /// </summary>
    public Result<List<GeneralStorageBlock>> GetFilesAndFoldersFromInstruments(string startDir)
    {
        try
        {
            // GetFileAndFolderList fills this object in place. The lists read below come from this
            // object, not from the returned Result.
            var finalResult = new DirectoryWithFiles(startDir);

            if (_channel.GetCommunicationProtocol() != ProtocolType.Ipp)
                return Result.Fail(new Error("Not Ipp protocol!", -1)
                    .WithMetadata("operation", "GetFilesAndFoldersFromInstruments"));

            var c = (IppInstrumentChannel)_channel.GetActiveChannel();

            var result = GetFileAndFolderList(c.GetIppConnection(), finalResult, startDir, false);
            if (result.IsFailed)
                return result;

            var tempResult = new List<GeneralStorageBlock>();

            foreach (var fileWithContent in finalResult.GetFiles())
                tempResult.Add(new GeneralStorageBlock(fileWithContent.FullName,
                    InstrumentStorageBlockType.File));

            foreach (var subDir in finalResult.GetSubDirs())
                tempResult.Add(new GeneralStorageBlock(subDir.FullName, InstrumentStorageBlockType.Directory));

            return Result.Ok(tempResult);
        }
        catch (Exception e)
        {
            CompositionRoot.Resolve<IIonLogger>()
                .Error(e, "Exception on:: GetFilesAndFoldersFromInstruments");

            return Result.Fail(new Error(e, -1)
                .WithMetadata("operation", "GetFilesAndFoldersFromInstruments"));
        }
    }

    /// <summary>
    /// Flattens the raw instrument properties into "key.value" strings for the parser. Key 17 may
    /// occur more than once, so each occurrence gets a running number: properties 3="A", 17="X" and
    /// 17="Y" give "3.A", "17.1:X" and "17.2:Y". Only after parsing succeeds can an IPP instrument
    /// be switched into its download/upload menu.
    /// </summary>
    public Result<StructureInstrument> GetConnectedInstrument()
    {
        try
        {
            var instrumentParser = CompositionRoot.Resolve<IInstrumentParser>();

            var instrumentInfo = _channel.GetActiveChannel().GetInstrumentInfo()
                .ExecuteAsync().WaitAndUnwrapException();

            var array = new List<string>();
            int partition = 0;

            foreach (KeyValuePair<int, string> property in instrumentInfo.GetAllRawProperties().ToList())
            {
                if (property.Key == 17)
                {
                    partition++;
                    array.Add($"{property.Key}.{partition}:{property.Value}");
                }
                else
                {
                    array.Add($"{property.Key}.{property.Value}");
                }
            }

            var structInstrument = instrumentParser.ParseStructureInstrumentFromStringArray(array.ToArray());

            // Reuses the info fetched above, so no second query is sent. For non-IPP protocols the
            // call returns at once.
            EnterCommunicationModeIfPossible(instrumentInfo);

            return Result.Ok(structInstrument);
        }
        catch (Exception e)
        {
            CompositionRoot.Resolve<IIonLogger>()
                .Error(e, "Exception on:: GetConnectedInstrument");

            return Result.Fail(new Error(e, -1)
                .WithMetadata("operation", "GetConnectedInstrument"));
        }
    }

    /// <summary>
    /// This setter and the ones after it each build one IPP command and send it through
    /// ExecuteQueryCommand. They fail with a Result on non-IPP protocols or on a positive
    /// instrument error number, and they discard any reply values. Their own catch covers only
    /// exceptions raised outside the inner send, such as while building the command or reaching the
    /// connection.
    /// </summary>
    public Result SetDateTimeToTheInstrument(DateTime dtm)
    {
        try
        {
            return ExecuteQueryCommand(IppUtility.Commands.CreateSetDateTimeOnTheInstrumentCommand(dtm));
        }
        catch (Exception e)
        {
            CompositionRoot.Resolve<IIonLogger>()
                .Error(e, "Exception on:: SetDateTimeToTheInstrument");

            return Result.Fail(new Error(e, -1)
                .WithMetadata("operation", "SetDateTimeToTheInstrument"));
        }
    }

    /// <summary>
    /// Takes no argument; the command builder alone decides what the command carries.
    /// </summary>
    public Result SetCalibrationDateTimeToTheInstrument()
    {
        try
        {
            return ExecuteQueryCommand(IppUtility.Commands.CreateSetCalibrationDateTimeOnTheInstrumentCommand());
        }
        catch (Exception e)
        {
            CompositionRoot.Resolve<IIonLogger>()
                .Error(e, "Exception on:: SetCalibrationDateTimeToTheInstrument");

            return Result.Fail(new Error(e, -1)
                .WithMetadata("operation", "SetCalibrationDateTimeToTheInstrument"));
        }
    }

    /// <summary>
    /// months goes to the command builder unchanged; no range check is made here, so any limit
    /// comes back from the instrument as an error number.
    /// </summary>
    public Result SetCalibrationPeriod(int months)
    {
        try
        {
            return ExecuteQueryCommand(IppUtility.Commands.CreateSetCalibrationPeriodCommand(months));
        }
        catch (Exception e)
        {
            CompositionRoot.Resolve<IIonLogger>()
                .Error(e, "Exception on:: SetCalibrationPeriod");

            return Result.Fail(new Error(e, -1)
                .WithMetadata("operation", "SetCalibrationPeriod"));
        }
    }

    /// <summary>
    /// The text is passed to the command builder unchanged.
    /// </summary>
    public Result SetCalibrationReminderText(string text)
    {
        try
        {
            return ExecuteQueryCommand(IppUtility.Commands.CreateSetCalibrationReminderTextCommand(text));
        }
        catch (Exception e)
        {
            CompositionRoot.Resolve<IIonLogger>()
                .Error(e, "Exception on:: SetCalibrationReminderText");

            return Result.Fail(new Error(e, -1)
                .WithMetadata("operation", "SetCalibrationReminderText"));
        }
    }

    /// <summary>
    /// The flag goes into the command as given, turning the reminder on or off.
    /// </summary>
    public Result SetCalibrationReminder(bool enable)
    {
        try
        {
            return ExecuteQueryCommand(IppUtility.Commands.CreateSetCalibrationReminderCommand(enable));
        }
        catch (Exception e)
        {
            CompositionRoot.Resolve<IIonLogger>()
                .Error(e, "Exception on:: SetCalibrationReminder");

            return Result.Fail(new Error(e, -1)
                .WithMetadata("operation", "SetCalibrationReminder"));
        }
    }

    /// <summary>
    /// Parses the reply as tag/value pairs whose tags compare without regard to case. STATUS counts
    /// as enabled only when it is exactly "1". PERIOD is parsed as an invariant-culture integer:
    /// "12" sets PeriodMonths to 12, while "abc" leaves the default. TEXT is hex, decoded to bytes
    /// and read as UTF-8. A missing or unparsable tag leaves its field untouched and does not fail
    /// the call.
    /// </summary>
    public Result<CalibrationReminderStatus> GetCalibrationReminderStatus()
    {
        try
        {
            var result = ExecuteQueryCommand(IppUtility.Commands.CreateGetCalibrationReminderStatusCommand());
            // Keeps only the first error's message and wraps it again, so the metadata and any
            // further errors of the failed query are dropped.
            if (result.IsFailed)
                return Result.Fail(new Error(result.Errors.First().Message, -1)
                    .WithMetadata("operation", "GetCalibrationReminderStatus"));

            var map = ToTagDictionary(result.Value);
            var parsed = new CalibrationReminderStatus();

            parsed.IsEnabled = map.TryGetValue("STATUS", out var statusValue) && statusValue == "1";

            if (map.TryGetValue("PERIOD", out var periodValue) &&
                int.TryParse(periodValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out var months))
                parsed.PeriodMonths = months;

            if (map.TryGetValue("TEXT", out var textHex) &&
                HexEncodingHelper.TryHexToBytes(textHex, out var textBytes) &&
                textBytes != null)
                parsed.Text = System.Text.Encoding.UTF8.GetString(textBytes);

            return Result.Ok(parsed);
        }
        catch (Exception e)
        {
            CompositionRoot.Resolve<IIonLogger>()
                .Error(e, "Exception on:: GetCalibrationReminderStatus");

            return Result.Fail(new Error(e, -1)
                .WithMetadata("operation", "GetCalibrationReminderStatus"));
        }
    }

    /// <summary>
    /// Sends the test command; nothing is read back except success or failure.
    /// </summary>
    public Result SetCalibrationReminderTest()
    {
        try
        {
            return ExecuteQueryCommand(IppUtility.Commands.CreateSetCalibrationReminderTestCommand());
        }
        catch (Exception e)
        {
            CompositionRoot.Resolve<IIonLogger>()
                .Error(e, "Exception on:: SetCalibrationReminderTest");

            return Result.Fail(new Error(e, -1)
                .WithMetadata("operation", "SetCalibrationReminderTest"));
        }
    }

    /// <summary>
    /// licenceIn goes straight into the upload command builder.
    /// </summary>
    public Result InstallLicense(string licenceIn)
    {
        try
        {
            return ExecuteQueryCommand(IppUtility.Commands.CreateUploadLicenseCommand(licenceIn));
        }
        catch (Exception e)
        {
            CompositionRoot.Resolve<IIonLogger>()
                .Error(e, "Exception on:: InstallLicense");

            return Result.Fail(new Error(e, -1)
                .WithMetadata("operation", "InstallLicense"));
        }
    }

    /// <summary>
    /// The index is passed unchanged. Whether the position is valid is left to the instrument,
    /// whose error number comes back as a failed Result.
    /// </summary>
    public Result RemoveLicense(int licencePositionIndex)
    {
        try
        {
            return ExecuteQueryCommand(IppUtility.Commands.CreateRemoveLicenseCommand(licencePositionIndex));
        }
        catch (Exception e)
        {
            CompositionRoot.Resolve<IIonLogger>()
                .Error(e, "Exception on:: RemoveLicense");

            return Result.Fail(new Error(e, -1)
                .WithMetadata("operation", "RemoveLicense"));
        }
    }

    /// <summary>
    /// Builds the command text by hand, so "proj1" becomes "FILE_DELETE;F=proj1". It asks for
    /// ThrowIppException error handling, but anything the send throws is still caught in
    /// ExecuteQueryCommand and returned as a failed Result.
    /// </summary>
    public Result DeleteProjectOrFile(string fileName)
    {
        try
        {
            var com = "FILE_DELETE;F=" + fileName;

            return ExecuteSimpleCommand(com, IppCommandErrorType.ThrowIppException);
        }
        catch (Exception e)
        {
            CompositionRoot.Resolve<IIonLogger>()
                .Error(e, "Exception on:: DeleteProjectOrFile");

            return Result.Fail(new Error(e, -1)
                .WithMetadata("operation", "DeleteProjectOrFile"));
        }
    }

    /// <summary>
    /// Goes through the IPP-only chain. If the serialized command starts with DIR_DELETE_ALL,
    /// ExecuteQueryCommand gives it the longer timeout.
    /// </summary>
    public Result DeleteDirectoryAndContent(string directoryName)
    {
        try
        {
            return ExecuteQueryCommand(IppUtility.Commands.CreateDeleteDirectoryAllCommand(directoryName));
        }
        catch (Exception e)
        {
            CompositionRoot.Resolve<IIonLogger>()
                .Error(e, "Exception on:: DeleteDirectoryAndContent");

            return Result.Fail(new Error(e, -1)
                .WithMetadata("operation", "DeleteDirectoryAndContent"));
        }
    }

    /// <summary>
    /// The position index is handed to the command builder unchanged, as in RemoveLicense.
    /// </summary>
    public Result SetActiveLicence(int licencePositionIndex)
    {
        try
        {
            return ExecuteQueryCommand(IppUtility.Commands.CreateSetActiveLicenceCommand(licencePositionIndex));
        }
        catch (Exception e)
        {
            CompositionRoot.Resolve<IIonLogger>()
                .Error(e, "Exception on:: SetActiveLicence");

            return Result.Fail(new Error(e, -1)
                .WithMetadata("operation", "SetActiveLicence"));
        }
    }

    /// <summary>
    /// For callers that already hold an IppConnection. It skips the protocol check and has no catch
    /// of its own, but the send itself is still guarded inside ExecuteQueryCommand.
    /// </summary>
    private Result DeleteDirectoryAndContent(string directoryName, IppConnection ippConnection)
    {
        return ExecuteQueryCommand(IppUtility.Commands.CreateDeleteDirectoryAllCommand(directoryName), ippConnection);
    }

    /// <summary>
    /// Sorts the IPP project-list reply by tag. PROJECT, XMLFILE and AUTOTEST become project, file
    /// and auto-sequence blocks, OPENED names are collected, and any other tag is ignored. Opened
    /// flags are applied only after every entry has been read, so an OPENED tag may come before or
    /// after its PROJECT.
    /// </summary>
    private Result<List<GeneralStorageBlock>> GetIppInstrumentsProjectsAndBackupFiles()
    {
        var openedProjects = new List<string>();
        var result = ExecuteQueryCommand(IppUtility.Commands.CreateGetListOfProjectsCommand());

        if (result.IsFailed)
            return new Result().WithReasons(result.Reasons);

        var tempResult = new List<GeneralStorageBlock>();

        foreach (var taggedValue in result.Value)
            switch (taggedValue.Tag)
            {
                case "PROJECT":
                    tempResult.Add(new ProjectStorageBlock(taggedValue.Value));

                    break;
                case "XMLFILE":
                    tempResult.Add(new GeneralStorageBlock(taggedValue.Value, InstrumentStorageBlockType.File));

                    break;
                case "AUTOTEST":
                    tempResult.Add(new AutoSequenceStorageBlock(taggedValue.Value));

                    break;
                case "OPENED":
                    openedProjects.Add(taggedValue.Value);

                    break;
            }

        foreach (var openedProject in openedProjects)
        {
            // Matching is exact and case-sensitive. An OPENED name that matches nothing, or
            // matches only a non-project block, changes nothing. Two blocks with the same name
            // make SingleOrDefault throw into the caller's catch.
            var project = tempResult.SingleOrDefault(x => string.CompareOrdinal(x.FullName, openedProject) == 0);

            if (project != null)
                if (project is ProjectStorageBlock)
                    ((ProjectStorageBlock)project).IsOpened = true;
        }


        return Result.Ok(tempResult);
    }

    /// <summary>
    /// Does nothing unless the protocol is IPP. It uses the info passed in, or fetches it when none
    /// is given. Both IppTools calls receive the same callback, which always returns false.
    /// </summary>
    private void EnterCommunicationModeIfPossible(IInstrumentInfo instrument = null)
    {
        if (_channel.GetCommunicationProtocol() != ProtocolType.Ipp)
            return;

        var activeChannel = _channel.GetActiveChannel();
        var channel = (IppInstrumentChannel)activeChannel;
        var ippConnection = channel.GetIppConnection();

        var inst = instrument ??
                   IppTools.GetInstrumentInfo(ippConnection, () => false, _ => { }).Value;

        var protocolVersion = GetProtocolVersion(inst);

        // A protocol version of at least 1.4 puts the instrument into its download/upload menu.
        // For example, "1.3" skips it and "1.4" or "2.0" enters it. If the version is null, the
        // comparison is false and nothing is sent.
        if (protocolVersion?.CompareTo(VersionInfo.Parse("1.4")) >= 0)
            IppTools.EnterDownloadUploadMenu(ippConnection, () => false);
    }

    /// <summary>
    /// Reads the first property whose name matches the IPP protocol version id. When no such
    /// property exists, the string "0.0.0" is parsed instead.
    /// </summary>
    private static VersionInfo GetProtocolVersion(IInstrumentInfo instrumentInfo)
    {
        return VersionInfo.Parse(instrumentInfo.GetAllProperties()
                                     .Where(p => p.Key ==
                                                 InstrumentInfo.KnownIds.GetName(InstrumentInfo.KnownIds
                                                     .IppProtocolVersion))
                                     .Select(p => p.Value)
                                     .FirstOrDefault() ??
                                 "0.0.0");
    }

    /// <summary>
    /// Lists one folder: "F" tags add files and "D" tags add directories to content. With
    /// isRecursive set, each new directory is listed in turn, and the first failure stops the walk
    /// and is returned. On success, the Result of this folder's own query is returned.
    /// </summary>
    private Result GetFileAndFolderList(IppConnection ippCon, DirectoryWithFiles content, string folder,
        bool isRecursive = false)
    {
        var command = IppUtility.Commands.CreateGetFileListCommand(folder);
        var result = ExecuteQueryCommand(command, ippCon);
        if (result.IsFailed)
            return result;

        foreach (var o in result.Value)
        {
            if (o.Tag == "F")
                content.AddFile(o.Value);

            if (o.Tag == "D")
            {
                var newContent = content.AddDir(o.Value);
                if (isRecursive)
                {
                    var res = GetFileAndFolderList(ippCon, content, newContent.FullName, true);
                    if (res.IsFailed)
                        return res;
                }
            }
        }

        return result;
    }

    /// <summary>
    /// The public overload passes the block's full name to the internal method, which does the
    /// work.
    /// </summary>
    public Result<FileInfo> DownloadProject(int languageId, ProjectStorageBlock projectStorageBlock,
        FileInfo targetFile = null)
    {
        return DownloadProject(languageId, projectStorageBlock.FullName, targetFile);
    }

    /// <summary>
    /// The project info is built and the download language set before Started is raised and the
    /// task runs. The project comes from the instrument and is then written to a local file through
    /// a file-backed channel; uploading to that channel is what stores the file. The catch raises
    /// Failed and wraps the exception as the cause of FileSaveLocalFailed.
    /// </summary>
    internal Result<FileInfo> DownloadProject(int languageId, string projectFullName, FileInfo targetFile = null)
    {
        try
        {
            var projectInfo = IciProjectInfo.CreateFrom(projectFullName);
            InstrumentLanguageInterface.SetInstrumentDownloadLanguage(languageId);

            ActionStateEvent?.Invoke(FactoryEnumActions.DownloadProject, ActionStateEnum.Started);

            var task = _channel.GetActiveChannel().DownloadProject(projectInfo);

            task.Progress += (sender, args) =>
            {
                ProgressUpdateEvent?.Invoke(args.Percentage, 100);
            };

            var resultProject = task.ExecuteAsync().WaitAndUnwrapException();

            // With no target given, the file goes to a fixed name in the temp folder, so every
            // download without a target uses the same path.
            if (targetFile == null)
                targetFile = new FileInfo(Path.GetTempPath() + "\\" + "PcDownloadedData.solrerel");

            // UploadProject on the solrerel file channel writes the downloaded project into the local
            // file.
            var retVal = InstrumentCommunicator.CreateSolrerelCommunicationChannel(targetFile.FullName)
                .UploadProject(resultProject).ExecuteAsync()
                .WaitAndUnwrapException();

            // A false save returns the same error as the catch does, but raises neither Finished
            // nor Failed.
            if (!retVal)
                return Result.Fail(new Error.FileSaveLocalFailed()
                    .WithMetadata("operation", "DownloadProject")
                    .WithMessage("Saving project to file failed!"));

            ActionStateEvent?.Invoke(FactoryEnumActions.DownloadProject, ActionStateEnum.Finished);

            return Result.Ok(new FileInfo(targetFile.FullName));
        }
        catch (Exception e)
        {
            CompositionRoot.Resolve<IIonLogger>()
                .Error(e, "Exception on:: DownloadProject");

            ActionStateEvent?.Invoke(FactoryEnumActions.DownloadProject, ActionStateEnum.Failed);

            return Result.Fail(new Error.FileSaveLocalFailed()
                .WithMetadata("operation", "DownloadProject")
                .WithMessage("Saving project to file failed!")
                .CausedBy(new Error(e, -1)));
        }
    }

    public Result<FileInfo> DownloadAutoSequence(AutoSequenceStorageBlock autoSequenceStorageBlock,
        FileInfo targetFile = null)
    {
        return DownloadAutoSequence(autoSequenceStorageBlock.FullName, targetFile);
    }

    /// <summary>
    /// Follows the same steps as DownloadProject for auto-sequence groups, but uses a .atmpx file
    /// channel and sets no download language. The local save counts as successful when it returns a
    /// non-empty string. The success Result is built after the try, so it is reached only when no
    /// exception occurred and the save returned text.
    /// </summary>
    internal Result<FileInfo> DownloadAutoSequence(string autoSequenceFullName, FileInfo targetFile = null)
    {
        try
        {
            var asInfo = IciAutoSequenceGroupInfo.CreateFrom(autoSequenceFullName);

            ActionStateEvent?.Invoke(FactoryEnumActions.DownloadAutoSequence, ActionStateEnum.Started);

            var task = _channel.GetActiveChannel().DownloadAutotestGroup(asInfo);
            task.Progress += (sender, args) => { ProgressUpdateEvent?.Invoke(args.Percentage, 100); };

            var result = task.ExecuteAsync().WaitAndUnwrapException();

            if (targetFile == null)
                targetFile = new FileInfo(Path.GetTempPath() + "\\" + "PcDownloadedData.atmpx");

            var retVal = InstrumentCommunicator.CreateAtmpxCommunicationChannel(targetFile.FullName)
                .UploadAutotestGroup(result).ExecuteAsync()
                .WaitAndUnwrapException();

            if (string.IsNullOrEmpty(retVal))
                return Result.Fail(new Error.FileSaveLocalFailed()
                    .WithMetadata("operation", "DownloadAutoSequence")
                    .WithMessage("Saving the AutoSequence failed!"));

            ActionStateEvent?.Invoke(FactoryEnumActions.DownloadAutoSequence, ActionStateEnum.Finished);
        }
        catch (Exception e)
        {
            CompositionRoot.Resolve<IIonLogger>()
                .Error(e, "Exception on:: DownloadAutoSequence");

            ActionStateEvent?.Invoke(FactoryEnumActions.DownloadAutoSequence, ActionStateEnum.Failed);

            return Result.Fail(new Error.FileSaveLocalFailed()
                .WithMetadata("operation", "DownloadAutoSequence")
                .WithMessage("Saving the AutoSequence failed!")
                .CausedBy(new Error(e, -1)));
        }

        return Result.Ok(new FileInfo(targetFile.FullName));
    }

    /// <summary>
    /// Unlike the methods that return Results, this one logs and rethrows. On IPP it asks the
    /// instrument how many PV modules it accepts and answers true only when the count is above
    /// zero. Unknown16 always gives false, and every other protocol is taken as compatible without
    /// asking.
    /// </summary>
    public bool IsPvModuleCompatible()
    {
        try
        {
            var instrumentProtocolType = _channel.GetCommunicationProtocol();

            if (instrumentProtocolType == ProtocolType.Ipp)
            {
                var maxPvModules =
                    _channel.GetActiveChannel().GetMaxPvModulesAllowed()
                        .ExecuteAsync()
                        .WaitAndUnwrapException();

                return maxPvModules > 0;
            }

            if (instrumentProtocolType == ProtocolType.Unknown16)
                return false;

            return true;
        }
        catch (Exception e)
        {
            CompositionRoot.Resolve<IIonLogger>()
                .Error(e, "Exception on:: IsPvModuleCompatible");

            throw;
        }
    }

    /// <summary>
    /// The region depends on the protocol: IdiRegion(10000, 1) by default and IdiRegion(4000, 2)
    /// for Unknown16, the same values UploadPvModules uses. The downloaded modules are translated
    /// with that region before they are returned.
    /// </summary>
    public Result<IEnumerable<PvModule>> DownloadPvModules()
    {
        var retVal = new List<PvModule>();

        try
        {
            var tempRegion = new IdiRegion(10000, 1);

            if (_channel.GetCommunicationProtocol() == ProtocolType.Unknown16)
                tempRegion = new IdiRegion(4000, 2);

            ActionStateEvent?.Invoke(FactoryEnumActions.DownloadPvModules, ActionStateEnum.Started);

            var task = _channel.GetActiveChannel().DownloadPvModules();

            task.Progress += (sender, args) => { ProgressUpdateEvent?.Invoke(args.Percentage, 100); };

            var result = task.ExecuteAsync().WaitAndUnwrapException();

            retVal.AddRange(PvModulesTranslate.FromModules(result, tempRegion));

            ActionStateEvent?.Invoke(FactoryEnumActions.DownloadPvModules, ActionStateEnum.Finished);

            return Result.Ok(retVal.AsEnumerable());
        }
        catch (Exception e)
        {
            CompositionRoot.Resolve<IIonLogger>()
                .Error(e, "Exception on:: DownloadPvModules");

            ActionStateEvent?.Invoke(FactoryEnumActions.DownloadPvModules, ActionStateEnum.Failed);

            return Result.Fail(new Error.FileSaveLocalFailed()
                .WithMetadata("operation", "DownloadProject")
                .WithMessage("Downloading PV modules failed!")
                .CausedBy(new Error(e, -1)));
        }
    }

    /// <summary>
    /// Checks the module count against protocol limits before sending anything. IPP accepts from 1
    /// up to the instrument's maximum, so a maximum of 10 rejects both 0 and 12 modules. Unknown16
    /// accepts 1 to 20, and any other protocol is NotSupported. These early returns come after
    /// Started and raise neither Finished nor Failed.
    /// </summary>
    public Result UploadPvModules(IEnumerable<PvModule> pvModules)
    {
        try
        {
            var region = new IdiRegion(10000, 1);

            ActionStateEvent?.Invoke(FactoryEnumActions.UploadPvModules, ActionStateEnum.Started);

            var instrProtocol = _channel.GetCommunicationProtocol();

            if (instrProtocol == ProtocolType.Ipp)
            {
                var maxPvModules =
                    _channel.GetActiveChannel().GetMaxPvModulesAllowed()
                        .ExecuteAsync()
                        .WaitAndUnwrapException();

                if (maxPvModules <= 0)
                    return Result.Fail(new Error.NotSupported()
                        .WithMetadata("operation", "UploadPvModules"));

                // Any, Count and the conversion below each enumerate pvModules, so a lazily built
                // sequence is evaluated several times.
                if (!pvModules.Any() || pvModules.Count() > maxPvModules)
                    return Result.Fail(new Error.ElementCountMismatch()
                        .WithMetadata("operation", "UploadPvModules"));
            }
            else if (instrProtocol == ProtocolType.Unknown16)
            {
                if (!pvModules.Any() || pvModules.Count() > 20)
                    return Result.Fail(new Error.ElementCountMismatch()
                        .WithMetadata("operation", "UploadPvModules"));

                region = new IdiRegion(4000, 2);
            }
            else
            {
                return Result.Fail(new Error.NotSupported()
                    .WithMetadata("operation", "UploadPvModules"));
            }

            var idiModules = pvModules.ToPvModulesAsync(region).WaitAndUnwrapException();


            // UploadPvModules returns an awaitable that yields the task. That awaitable is waited
            // on first, and then the task itself is executed.
            var task =
                _channel.GetActiveChannel().UploadPvModules(idiModules).WaitAndUnwrapException();

            task.Progress += (sender, args) => { ProgressUpdateEvent?.Invoke(args.Percentage, 100); };


            var finalResult = task.ExecuteAsync().WaitAndUnwrapException();

            // A false result is thrown so that it reaches the catch and gets the same Failed event
            // and error chain as any other failure.
            if (!finalResult)
                throw new Exception("PV modules upload returned false.");


            ActionStateEvent?.Invoke(FactoryEnumActions.UploadPvModules, ActionStateEnum.Finished);

            return Result.Ok();
        }
        catch (Exception e)
        {
            CompositionRoot.Resolve<IIonLogger>()
                .Error(e, "Exception on:: UploadPvModules");

            ActionStateEvent?.Invoke(FactoryEnumActions.UploadPvModules, ActionStateEnum.Failed);

            return Result.Fail(new Error.UploadFailed()
                .WithMetadata("operation", "UploadPvModules")
                .WithMessage("Uploading PV modules failed!")
                .CausedBy(new Error.FileSaveRemoteFailed()
                    .CausedBy(e)));
        }
    }

    /// <summary>
    /// The local solrerel file is read and its first project taken before Started is raised. A bad
    /// file therefore raises Failed without a preceding Started.
    /// </summary>
    public async Task<Result> UploadProjectAsync(FileInfo fileInfo)
    {
        try
        {
            // The local file is read through a file-backed channel, and only its first project is
            // uploaded. A file with no projects makes First throw into the catch.
            var ch = InstrumentCommunicator.CreateSolrerelCommunicationChannel(fileInfo.FullName);

            var info = ch.GetProjectList().ExecuteAsync().WaitAndUnwrapException().ToList();
            var project = ch.DownloadProject(info.First()).ExecuteAsync().WaitAndUnwrapException();

            ActionStateEvent?.Invoke(FactoryEnumActions.UploadProject, ActionStateEnum.Started);

            // Every protocol uploads the same project. UnknownDelta and Unknown16 first run the
            // pre-upload check and return its failure without raising Failed, while UnknownSdelta
            // uploads directly. Each case blocks on its task instead of awaiting, so the Task
            // returned by this method has already completed.
            switch (_channel.GetCommunicationProtocol())
            {
                case ProtocolType.Ipp:

                    var task = _channel.GetActiveChannel().UploadProject(project);

                    task.Progress += (sender, args) => { ProgressUpdateEvent?.Invoke(args.Percentage, 100); };

                    task.ExecuteAsync().WaitAndUnwrapException();

                    break;

                case ProtocolType.UnknownDelta:

                    var resultGate = UploadToMi3102BTCheckListHelper(project);
                    if (resultGate.IsFailed)
                        return resultGate;


                    var taskBt = _channel.GetActiveChannel().UploadProject(project);

                    taskBt.Progress += (sender, args) => { ProgressUpdateEvent?.Invoke(args.Percentage, 100); };

                    taskBt.ExecuteAsync().WaitAndUnwrapException();

                    break;

                case ProtocolType.UnknownSdelta:

                    var taskSdelta = _channel.GetActiveChannel().UploadProject(project);

                    taskSdelta.Progress += (sender, args) => { ProgressUpdateEvent?.Invoke(args.Percentage, 100); };

                    taskSdelta.ExecuteAsync().WaitAndUnwrapException();

                    break;

                case ProtocolType.Unknown16:

                    var resultGateNative = UploadToMi3102BTCheckListHelper(project);
                    if (resultGateNative.IsFailed)
                        return resultGateNative;

                    var taskGateNative = _channel.GetActiveChannel().UploadProject(project);

                    taskGateNative.Progress += (sender, args) =>
                    {
                        ProgressUpdateEvent?.Invoke(args.Percentage, 100);
                    };

                    taskGateNative.ExecuteAsync().WaitAndUnwrapException();

                    break;

                // An unsupported protocol raises Failed after Started and returns
                // InstrumentNotSupported.
                default:
                    ActionStateEvent?.Invoke(FactoryEnumActions.UploadProject, ActionStateEnum.Failed);
                    return Result.Fail(new Error.InstrumentNotSupported()
                        .WithMetadata("operation", "UploadProjectAsync"));
            }

            ActionStateEvent?.Invoke(FactoryEnumActions.UploadProject, ActionStateEnum.Finished);

            return Result.Ok();
        }
        catch (Exception e)
        {
            CompositionRoot.Resolve<IIonLogger>()
                .Error(e, "Exception on:: UploadProjectAsync");

            ActionStateEvent?.Invoke(FactoryEnumActions.UploadProject, ActionStateEnum.Failed);

            return Result.Fail(new Error.UploadFailed()
                .WithMetadata("operation", "UploadProjectAsync")
                .WithMessage("Uploading project failed!")
                .CausedBy(e));
        }
    }

    /// <summary>
    /// Reads the first auto-sequence group from the local .atmpx file and uploads it to the
    /// instrument. Unlike UploadProjectAsync, this awaits the upload task, so the returned Task may
    /// still be running and Finished is raised in the continuation after that await.
    /// </summary>
    public async Task<Result> UploadAutoSequenceAsync(FileInfo fileInfo)
    {
        try
        {
            var ch = InstrumentCommunicator.CreateAtmpxCommunicationChannel(fileInfo.FullName);

            var info = ch.GetAutotestGroupList().ExecuteAsync().WaitAndUnwrapException();
            var autoGroup = ch.DownloadAutotestGroup(info.First()).ExecuteAsync().WaitAndUnwrapException();

            ActionStateEvent?.Invoke(FactoryEnumActions.UploadAutoSequence, ActionStateEnum.Started);

            var task = _channel.GetActiveChannel().UploadAutotestGroup(autoGroup);

            task.Progress += (sender, args) => { ProgressUpdateEvent?.Invoke(args.Percentage, 100); };

            await task.ExecuteAsync();

            ActionStateEvent?.Invoke(FactoryEnumActions.UploadAutoSequence, ActionStateEnum.Finished);

            return Result.Ok();
        }
        catch (Exception e)
        {
            CompositionRoot.Resolve<IIonLogger>()
                .Error(e, "Exception on:: UploadAutoSequenceAsync");

            ActionStateEvent?.Invoke(FactoryEnumActions.UploadAutoSequence, ActionStateEnum.Failed);

            return Result.Fail(new Error.UploadFailed()
                .WithMetadata("operation", "UploadAutoSequenceAsync")
                .WithMessage("Uploading AutoSequence failed!")
                .CausedBy(e));
        }
    }

    /// <summary>
    /// The public overload passes the block's full name to the internal method.
    /// </summary>
    public Result DeleteProject(ProjectStorageBlock projectStorageBlock)
    {
        return DeleteProject(projectStorageBlock.FullName);
    }

    /// <summary>
    /// Started is raised only after the project info has been created from the name. A false result
    /// returns DeleteFailed without Finished. The catch logs and returns DeleteFailed but raises no
    /// Failed event.
    /// </summary>
    internal Result DeleteProject(string projectFullName)
    {
        try
        {
            var projectInfo = IciProjectInfo.CreateFrom(projectFullName);

            ActionStateEvent?.Invoke(FactoryEnumActions.DeleteProject, ActionStateEnum.Started);

            var task = _channel.GetActiveChannel().DeleteProject(projectInfo);

            task.Progress += (sender, args) => { ProgressUpdateEvent?.Invoke(args.Percentage, 100); };

            var result = task.ExecuteAsync().WaitAndUnwrapException();
            if (!result)
                return Result.Fail(new Error.DeleteFailed()
                    .WithMetadata("operation", "DeleteProject")
                    .WithMessage("DEleting the project failed!"));

            ActionStateEvent?.Invoke(FactoryEnumActions.DeleteProject, ActionStateEnum.Finished);

            return Result.Ok();
        }
        catch (Exception e)
        {
            CompositionRoot.Resolve<IIonLogger>()
                .Error(e, "Exception on:: DeleteProject");

            return Result.Fail(new Error.DeleteFailed()
                .WithMetadata("operation", "DeleteProject")
                .WithMessage("Deleting the project failed!")
                .CausedBy(e));
        }
    }

    /// <summary>
    /// The public overload passes the block's full name to the internal method further down.
    /// </summary>
    public Result DeleteAutoSequence(AutoSequenceStorageBlock autoSequenceStorageBlock)
    {
        return DeleteAutoSequence(autoSequenceStorageBlock.FullName);
    }

    /// <summary>
    /// Raises no action-state events and forwards only progress. targetDir, null by default, goes
    /// to the channel unchanged, and the string the task produces becomes the Result value.
    /// </summary>
    public Result<string> DownloadLogs(string targetDir = null)
    {
        try
        {
            var task = _channel.GetActiveChannel().DownloadLogs(targetDir);
            task.Progress += (sender, args) => { ProgressUpdateEvent?.Invoke(args.Percentage, 100); };

            return Result.Ok(task.ExecuteAsync().WaitAndUnwrapException());
        }
        catch (Exception e)
        {
            CompositionRoot.Resolve<IIonLogger>()
                .Error(e, "Exception on:: DownloadLogs");

            return Result.Fail(new Error.DownloadFailed()
                .WithMetadata("operation", "DownloadLogs")
                .WithMessage("Downloading logs failed!")
                .CausedBy(e));
        }
    }

    /// <summary>
    /// Follows the same steps as DeleteProject for auto-sequence groups: a false result returns
    /// DeleteFailed without Finished, and the catch raises no Failed event.
    /// </summary>
    internal Result DeleteAutoSequence(string autoSequenceFullName)
    {
        try
        {
            var asInfo = IciAutoSequenceGroupInfo.CreateFrom(autoSequenceFullName);

            ActionStateEvent?.Invoke(FactoryEnumActions.DeleteAutoSequence, ActionStateEnum.Started);

            var task = _channel.GetActiveChannel().DeleteAutotestGroup(asInfo);

            task.Progress += (sender, args) => { ProgressUpdateEvent?.Invoke(args.Percentage, 100); };

            var result = task.ExecuteAsync().WaitAndUnwrapException();
            if (!result)
                return Result.Fail(new Error.DeleteFailed()
                    .WithMetadata("operation", "DeleteAutoSequence")
                    .WithMessage("Deleting the AS group failed!"));

            ActionStateEvent?.Invoke(FactoryEnumActions.DeleteAutoSequence, ActionStateEnum.Finished);

            return Result.Ok();
        }
        catch (Exception e)
        {
            CompositionRoot.Resolve<IIonLogger>()
                .Error(e, "Exception on:: DeleteAutoSequence");

            return Result.Fail(new Error.DeleteFailed()
                .WithMetadata("operation", "DeleteAutoSequence")
                .WithMessage("Deleting the AS group failed!")
                .CausedBy(e));
        }
    }

    /// <summary>
    /// On IPP it raises Started and then Finished, and still returns NotSupported. Other protocols
    /// need an active channel of type StandardInstrumentChannelBase. Any other type makes the cast
    /// throw, and the catch then raises Failed and returns DownloadFailed. The two lists of the
    /// tuple come straight from the task.
    /// </summary>
    public Result<Tuple<List<string>, List<string>>> DownloadRawVintageData()
    {
        try
        {
            ActionStateEvent?.Invoke(FactoryEnumActions.DownloadVintageRaw, ActionStateEnum.Started);

            if (_channel.GetCommunicationProtocol() == ProtocolType.Ipp)
            {
                ActionStateEvent?.Invoke(FactoryEnumActions.DownloadVintageRaw, ActionStateEnum.Finished);

                return Result.Fail(new Error.NotSupported()
                    .WithMetadata("operation", "DownloadRawVintageData")
                    .WithMessage("Only available on vintage instruments!"));
            }

            var task = ((StandardInstrumentChannelBase)_channel.GetActiveChannel()).DownloadToRawVintageData();
            task.Progress += (sender, args) => { ProgressUpdateEvent?.Invoke(args.Percentage, 100); };

            var result = task.ExecuteAsync().WaitAndUnwrapException();

            ActionStateEvent?.Invoke(FactoryEnumActions.DownloadVintageRaw, ActionStateEnum.Finished);

            return Result.Ok(result);
        }
        catch (Exception e)
        {
            CompositionRoot.Resolve<IIonLogger>()
                .Error(e, "Exception on:: DownloadRawVintageData");

            ActionStateEvent?.Invoke(FactoryEnumActions.DownloadVintageRaw, ActionStateEnum.Failed);

            return Result.Fail(new Error.DownloadFailed()
                .WithMetadata("operation", "DownloadRawVintageData")
                .CausedBy(e));
        }
    }

    /// <summary>
    /// IPP only. The protocol check throws inside the try, so a non-IPP call logs, raises Failed
    /// without Started and returns UploadFailed. Finished is raised only after the try block
    /// completes normally.
    /// </summary>
    public Result UploadCustomList(FileInfo jsonFileInfo)
    {
        try
        {
            if (_channel.GetCommunicationProtocol() != ProtocolType.Ipp)
                throw new Exception("Only allowed on IPP protocol!");

            ActionStateEvent?.Invoke(FactoryEnumActions.UploadCustomList, ActionStateEnum.Started);

            IdiCustomList lst = null;

            // The JSON read runs on the thread pool and is waited on. lst is assigned inside the
            // lambda, and the wait makes sure it is set before the upload below uses it.
            Task.Run(async () => { lst = await CustomList.ReadJsonAsync(jsonFileInfo.FullName); })
                .WaitAndUnwrapException();

            // As with PV modules, the call returns an awaitable that yields the task, and that
            // awaitable is waited on first.
            var task = _channel.GetActiveChannel().UploadCustomList(lst).WaitAndUnwrapException();

            task.Progress += (sender, args) => { ProgressUpdateEvent?.Invoke(args.Percentage, 100); };

            task.ExecuteAsync().WaitAndUnwrapException();
        }
        catch (Exception e)
        {
            CompositionRoot.Resolve<IIonLogger>()
                .Error(e, "Exception on:: UploadCustomList");

            ActionStateEvent?.Invoke(FactoryEnumActions.UploadCustomList, ActionStateEnum.Failed);

            return Result.Fail(new Error.UploadFailed()
                .WithMetadata("operation", "UploadCustomList")
                .WithMessage("Uploading Custom List failed!")
                .CausedBy(e));
        }

        ActionStateEvent?.Invoke(FactoryEnumActions.UploadCustomList, ActionStateEnum.Finished);

        return Result.Ok();
    }

    /// <summary>
    /// Copies local files and folders to the instrument under remoteBasePath. The active channel
    /// must be IPP; the cast throws otherwise, and the catch raises Failed and returns
    /// UploadFailed. Only Finished or Failed is raised, and the path checks below return plain-text
    /// failures without any event.
    /// </summary>
    public Result UploadCustomFiles(string localPath, string remoteBasePath)
    {
        // A last path segment containing * or ? is treated as a search mask, not as a file name.
        bool HasWildcard(string p) => p.IndexOfAny(new[] { '*', '?' }) >= 0;

        try
        {
            var ippCon = ((IppInstrumentChannel)_channel.GetActiveChannel()).GetIppConnection();

            var fullPath = Path.GetFullPath(localPath);
            string baseFolder;
            string searchMask;
            // An existing directory is copied whole: localPath "C:\data" gives base "C:\data", an
            // empty mask and the recursive scan. Otherwise the last segment becomes the mask:
            // "C:\data\*.txt" gives base "C:\data" and mask "*.txt", matched only in that folder.
            if (Directory.Exists(fullPath))
            {
                baseFolder = fullPath;
                searchMask = string.Empty;
            }
            else
            {
                searchMask = Path.GetFileName(fullPath);
                // GetDirectoryName returns null for a root path, and then the full path itself is
                // used as the base folder.
                baseFolder = Path.GetDirectoryName(fullPath) ?? fullPath;

                if (!Directory.Exists(baseFolder))
                    return Result.Fail("Lokalna mapa ne obstaja.");
                if (!HasWildcard(searchMask) && !File.Exists(fullPath))
                    return Result.Fail("Datoteka ne obstaja.");
            }

            var localFilesToTransfer = new List<string>();

            if (string.IsNullOrEmpty(searchMask))
                localFilesToTransfer.AddRange(FileManipulator.RecursivelyScanLocalDirectory(baseFolder));
            else
                localFilesToTransfer.AddRange(
                    Directory.GetFiles(baseFolder, searchMask, SearchOption.TopDirectoryOnly));

            // No matching entries also fails, with a plain message and no event.
            if (localFilesToTransfer.Count == 0) return Result.Fail("Ni datotek za prenos!");

            // Entries from the recursive scan may be directories. Each becomes a remote folder
            // created from its path relative to the base folder, while each file is streamed to
            // remoteBasePath combined with its relative path. The first error or cancel stops the
            // loop, and nothing here removes entries already sent.
            foreach (var localFile in localFilesToTransfer)
                if (Directory.Exists(localFile))
                {
                    var relativeFolder = FileManipulator.GetRelativePath(baseFolder, localFile);

                    var checkResult = IppTools.CreateDirectory(ippCon, remoteBasePath, relativeFolder);

                    if (checkResult.WasError)
                        return Result.Fail(new Error.UploadFailed()
                            .WithMetadata("operation", "UploadCustomFiles")
                            .WithMessage("Operation was failed"));

                    if (checkResult.WasCanceled)
                        return Result.Fail(new Error.UploadFailed()
                            .WithMetadata("operation", "UploadCustomFiles")
                            .WithMessage("Operation was cancelled!"));
                }
                else
                {
                    // The using declaration disposes the stream at the end of each iteration.
                    using var fs = File.OpenRead(localFile);
                    var relativePath = FileManipulator.GetRelativePath(baseFolder, localFile);
                    var instrPath = Path.Combine(remoteBasePath, relativePath);

                    var upFileResult = IppTools.UploadFile(ippCon, fs, instrPath);

                    if (upFileResult.WasError)
                        return Result.Fail(new Error.UploadFailed()
                            .WithMetadata("operation", "UploadCustomFiles")
                            .WithMessage("Operation was failed!"));

                    if (upFileResult.WasCanceled)
                        return Result.Fail(new Error.UploadFailed()
                            .WithMetadata("operation", "UploadCustomFiles")
                            .WithMessage("Operation was cancelled!"));
                }
        }
        catch (Exception e)
        {
            CompositionRoot.Resolve<IIonLogger>()
                .Error(e, "Exception on:: UploadCustomFiles");

            ActionStateEvent?.Invoke(FactoryEnumActions.UploadFile, ActionStateEnum.Failed);

            return Result.Fail(new Error.UploadFailed()
                .WithMetadata("operation", "UploadCustomFiles")
                .WithMessage("Uploading Custom File failed!")
                .CausedBy(e));
        }

        ActionStateEvent?.Invoke(FactoryEnumActions.UploadFile, ActionStateEnum.Finished);

        return Result.Ok();
    }

    /// <summary>
    /// IPP only, like UploadCustomList. It downloads the list and writes it as JSON, by default to
    /// a fixed file name in the temp folder. Finished and the Result holding the target file come
    /// after the try block. Failures raise Failed and return an UploadFailed error wrapping the
    /// exception.
    /// </summary>
    public Result<FileInfo> DownloadCustomList(FileInfo targetFile = null)
    {
        try
        {
            if (_channel.GetCommunicationProtocol() != ProtocolType.Ipp)
                throw new Exception("Only allowed on IPP protocol!");

            ActionStateEvent?.Invoke(FactoryEnumActions.DownloadCustomList, ActionStateEnum.Started);

            var task = _channel.GetActiveChannel().DownloadCustomList();

            task.Progress += (sender, args) => { ProgressUpdateEvent?.Invoke(args.Percentage, 100); };

            var dlRes = task.ExecuteAsync().WaitAndUnwrapException();

            if (targetFile == null)
                targetFile = new FileInfo(Path.GetTempPath() + "\\" + "PcDownloadedCustomList.json");

            Task.Run(async () =>
            {
                await CustomList.WriteJsonAsync(dlRes, targetFile.FullName);
            }).WaitAndUnwrapException();
        }
        catch (Exception e)
        {
            CompositionRoot.Resolve<IIonLogger>()
                .Error(e, "Exception on:: DownloadCustomList");

            ActionStateEvent?.Invoke(FactoryEnumActions.DownloadCustomList, ActionStateEnum.Failed);

            return Result.Fail(new Error.UploadFailed()
                .WithMetadata("operation", "DownloadCustomList")
                .CausedBy(e));
        }

        ActionStateEvent?.Invoke(FactoryEnumActions.DownloadCustomList, ActionStateEnum.Finished);

        return Result.Ok(targetFile);
    }

    /// <summary>
    /// Fetches and parses the connected instrument, finds its variant entry by profile code, and
    /// hands the project to a resolved project checker together with the Id and ChildMask of the
    /// first region; the checker's Result is returned. Single throws when no entry or more than one
    /// matches, and the exception reaches the upload's catch. The menu step inside
    /// GetConnectedInstrument returns at once here, because this helper runs only for non-IPP
    /// protocols.
    /// </summary>
    private Result UploadToMi3102BTCheckListHelper(IciProject project)
    {
        var instInfo = GetConnectedInstrument();

        if (instInfo.IsFailed)
            return instInfo;

        var regionInfo = DataDisplayInfos.InstrumentVariantInfoList
            .Single(p => p.Code == instInfo.Value.ProfileCode)
            .SimpleRegionInfoList[0];

        return CompositionRoot.Resolve<IEurotestXeObsoleteProjectChecker>().TestTheUpload(project,
            regionInfo.Id, regionInfo.ChildMask);
    }

    /// <summary>
    /// Reads Tag and Value by reflection, so any item type with those two properties works. Null
    /// items, items lacking either property and tags that are empty or not strings are skipped. A
    /// null or non-string value becomes an empty string. Keys compare without regard to case, and a
    /// later duplicate tag overwrites the earlier one. An argument that is not enumerable gives an
    /// empty dictionary.
    /// </summary>
    private static Dictionary<string, string> ToTagDictionary(object valuesList)
    {
        var dict = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        if (valuesList is not System.Collections.IEnumerable enumerable)
            return dict;

        foreach (var item in enumerable)
        {
            if (item == null) continue;

            var type = item.GetType();
            var tagProp = type.GetProperty("Tag");
            var valueProp = type.GetProperty("Value");

            if (tagProp == null || valueProp == null)
                continue;

            var tag = tagProp.GetValue(item, null) as string;
            var value = valueProp.GetValue(item, null) as string;

            if (string.IsNullOrEmpty(tag))
                continue;

            dict[tag] = value ?? string.Empty;
        }

        return dict;
    }

    /// <summary>
    /// Only the first call does anything. With disposing true, it closes the channel and then
    /// disposes it. With false, nothing is released, but the instance is still marked as disposed.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (!disposedValue)
        {
            if (disposing)
            {
                _channel.CloseChannel();
                _channel.DisposeChannel();
            }

            disposedValue = true;
        }
    }

    /// <summary>
    /// Disposes the managed channel, then suppresses finalization; the class declares no finalizer
    /// itself.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
