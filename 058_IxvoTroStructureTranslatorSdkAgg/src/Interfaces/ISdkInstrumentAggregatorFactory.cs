/*
 * Declares the operations a caller runs against a connected instrument. These cover checking that
 * it is online and compatible, listing and deleting stored files and folders, setting its clock
 * and calibration reminder, and managing licences. They also move projects, auto sequences, raw
 * vintage data, custom files and logs between the instrument and the local machine. Every member
 * returns a Result or Result<T>, so failures come back as values rather than as a missing return.
 * Only the two upload methods are asynchronous and return Task<Result>.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Ion.Tools.Results;
using IxvoTro.BaseStructures;
using IxvoTro.StructureTranslator.Models;
using IxvoTro.StructureTranslator.Models.StorageBlocks;

namespace IxvoTro.StructureTranslator.SdkAggregator.Interfaces
{
    public interface ISdkInstrumentAggregatorFactory
    {
        #region Instrument Information

        Result<InstStatusWithPrCode> IsInstrumentOnLineAndCompatible();
        Result<List<GeneralStorageBlock>> GetProjectsAndBackupFilesFromInstrument();
        /// <summary>
        /// Unlike the parameterless project and backup listing above, this listing takes a starting
        /// directory as a string.
        /// </summary>
        Result<List<GeneralStorageBlock>> GetFilesAndFoldersFromInstruments(string startDir);
        Result<StructureInstrument> GetConnectedInstrument();
        Result SetDateTimeToTheInstrument(DateTime dtm);

        #endregion

        #region Calibration Reminder Functions

        Result SetCalibrationDateTimeToTheInstrument();
        Result SetCalibrationPeriod(int months);
        Result SetCalibrationReminderText(string text);
        Result SetCalibrationReminder(bool enable);
        Result<CalibrationReminderStatus> GetCalibrationReminderStatus();
        Result SetCalibrationReminderTest();

        #endregion

        #region License Functions

        Result InstallLicense(string licenceIn);
        /// <summary>
        /// Installed licences are addressed by an int position index here and in SetActiveLicence,
        /// while InstallLicense takes the licence itself as a string.
        /// </summary>
        Result RemoveLicense(int licencePositionIndex);
        Result DeleteProjectOrFile(string fileName);
        Result DeleteDirectoryAndContent(string directoryName);
        Result SetActiveLicence(int licencePositionIndex);

        #endregion

        #region File and Project Manipulations

        /// <summary>
        /// targetFile defaults to null, and the download's file comes back as a FileInfo inside the
        /// Result.
        /// </summary>
        Result<FileInfo> DownloadProject(int languageId, ProjectStorageBlock projectStorageBlock, FileInfo targetFile = null);
        Result<FileInfo> DownloadAutoSequence(AutoSequenceStorageBlock autoSequenceStorageBlock, FileInfo targetFile = null);
        /// <summary>
        /// The result pairs two string lists in a Tuple, read back as Item1 and Item2.
        /// </summary>
        Result<Tuple<List<string>, List<string>>> DownloadRawVintageData();
        Task<Result> UploadProjectAsync(FileInfo fileInfo);
        Task<Result> UploadAutoSequenceAsync(FileInfo fileInfo);
        Result UploadCustomFiles(string localPath, string remoteBasePath);
        Result DeleteProject(ProjectStorageBlock projectStorageBlock);
        Result DeleteAutoSequence(AutoSequenceStorageBlock autoSequenceStorageBlock);
        /// <summary>
        /// targetDir defaults to null, and the result carries a string rather than a FileInfo.
        /// </summary>
        Result<string> DownloadLogs(string targetDir = null);

        #endregion
    }
}
