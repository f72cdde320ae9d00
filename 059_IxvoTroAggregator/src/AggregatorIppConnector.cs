/*
 * Runs file and command traffic with an instrument over a serial link, using a packet composer
 * fetched from ComRoot.Root.Instance for each operation and the serial properties given to the
 * constructor. Listing methods send a DIR-style command and turn "KEY=value" response rows into
 * storage blocks or file trees. Upload and export flows clear the instrument's temporary
 * directory, read the transfer buffer size, move files, and ask the instrument to convert between
 * XML folders and project or autotest storage. Results are collected in IppStatusHolder objects,
 * and response rows starting with ERROR;E become InstrumentInternalStatus codes. Progress from the
 * composer is forwarded to the three callbacks given at construction.
 */
#region

using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using IxvoTro.ComRoot;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.CallBackObjects;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.Ipp;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.Ipp.IppInterfaces;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.SerialPortData;
using IxvoTro.StructureTranslator.Helpers;

#endregion

namespace IxvoTro.Aggregator
{
    /// <summary>
    /// This class connects all serial/ipp/multimedia/reader specific functions, described in interfaces section and attached to this
    /// </summary>
    public class AggregatorIppConnector
    {
        #region enumerators and consts

        #region constants

        /// <summary>
        /// Passed to every SendFile call; downloads through ReceiveFile take no encoding argument.
        /// </summary>
        private const IppTransferEncoding IppEncoding = IppTransferEncoding.HexEncoding;

        /// <summary>
        /// Default temporary directory name, where the packets are going when you upload the project/files
        /// </summary>
        public const string DefaultInstrumentTemporaryDirectoryName = @".\__MOS__\TEMP_PC";

        /// <summary>
        ///  Default export directory name, where the XML file or txt file are going when they are saved to Analyzer 
        /// </summary>
        public const string DefaultInstrumentExportDirectoryName = @".\__MOS__\EXPORTS";

        /// <summary>
        /// Error is a special data and starts with std line ERROR
        /// </summary>
        public const string ErrorResponseStart = "ERROR;E";

        #endregion

        #region private variables

        /// <summary>
        /// Shared by all calls; UploadSingleFileToInstrument and DownloadSingleFile write
        /// UploadDownloadBufferSize into it, so the value left there is whatever the last transfer
        /// set.
        /// </summary>
        private readonly SerialPortProperties _serialProperties;

        #endregion

        #endregion

        #region delegates

        /// <summary>
        /// Filled straight from the constructor's delegates; the private serialInterface_ handlers
        /// forward composer events to these after a null check.
        /// </summary>
        internal event GeneralCallBackObjects.CountReset DownloadCountReset;
        internal event GeneralCallBackObjects.DownloadStep DownloadStepExecuted;
        internal event GeneralCallBackObjects.ProgressStep DownloadProggresExecuted;

        #endregion

        #region constructor

        /// <summary>
        /// Constructor of the object
        /// </summary>
        /// <param name="serProperties"></param>
        /// <param name="countReset"></param>
        /// <param name="downloadStep"></param>
        /// <param name="downloadProgress"></param>
        public AggregatorIppConnector(SerialPortProperties serProperties, GeneralCallBackObjects.CountReset countReset,
            GeneralCallBackObjects.DownloadStep downloadStep,
            GeneralCallBackObjects.ProgressStep downloadProgress)
        {
            _serialProperties = serProperties;

            // Plain assignment, so a null delegate leaves the event null and the matching
            // forwarder simply does nothing.
            DownloadCountReset = countReset;
            DownloadStepExecuted = downloadStep;
            DownloadProggresExecuted = downloadProgress;
        }

        #endregion

        #region public functions

        /// <summary>
        /// Getting a folders and files in the instrument
        /// </summary>
        /// <param name="files"></param>
        /// <returns></returns>
        public IppStatusHolder GetInstrumentsProjectsAndBackupFiles(out List<InstrumentStorageBlock> files)
        {
            // The composer is resolved from the root registry on every call rather than kept as a
            // field.
            var packet = ComRoot.Root.Instance.GetObject<IIppPacketCmps>();

            IIppAggregatedPck outPack;
            // FILES_DIR returns one row per stored item, with "DONE" given as the response list
            // and a timeout of 6500.
            var retVal = packet.SendReciveStandardPackage(_serialProperties, new IppCommand("FILES_DIR",
                                            new List<string> { "DONE" }, null, false, true), out outPack, 6500);
            // The composer reports success as Ok, while holders handed to callers use NoError; the
            // translation happens in the final return.
            if (retVal != IppPackageComposerStatus.Ok)
            {
                // The out list is null on failure, so callers must check the status before using
                // it.
                files = null;
                return new IppStatusHolder(retVal, "Action: FILES_DIR", null);
            }

            // Each decoded row is one "KEY=value" line; rows that match no known prefix are
            // ignored.
            var dataRd = outPack.GetAllPackagesDatas(Encoding.UTF8);
            files = new List<InstrumentStorageBlock>();
            var openedProjects = new List<string>();
            foreach (var row in dataRd)
            {
                // The value is everything after the prefix, e.g. "PROJECT=Demo" gives sttIndex 8
                // and Substring(8, 4) = "Demo".
                if (row.StartsWith("PROJECT="))
                {
                    var sttIndex = "PROJECT=".Length;
                    var rowTrmd = row.Substring(sttIndex, row.Length - sttIndex);
                    files.Add(new InstrumentStorageBlock(rowTrmd, InstrumentStorageBlockType.Project));
                }
                else if (row.StartsWith("XMLFILE="))
                {
                    var sttIndex = "XMLFILE=".Length;
                    var rowTrmd = row.Substring(sttIndex, row.Length - sttIndex);
                    files.Add(new InstrumentStorageBlock(rowTrmd, InstrumentStorageBlockType.XmlFile));
                }
                else if (row.StartsWith("AUTOTEST="))
                {
                    var sttIndex = "AUTOTEST=".Length;
                    var rowTrmd = row.Substring(sttIndex, row.Length - sttIndex);
                    files.Add(new InstrumentStorageBlock(rowTrmd, InstrumentStorageBlockType.AutoSeq));
                }
                else if (row.StartsWith("OPENED="))
                {
                    var sttIndex = "OPENED=".Length;
                    var rowTrmd = row.Substring(sttIndex, row.Length - sttIndex);
                    openedProjects.Add(rowTrmd);
                }
            }

            foreach (var openedProject in openedProjects)
            {
                // Matching is ordinal and case sensitive against WholePath; an opened name with no
                // block is skipped, and SingleOrDefault throws if two blocks share that path.
                var item = files.SingleOrDefault(x => string.CompareOrdinal(x.WholePath, openedProject) == 0);
                if (item != null)
                    item.IsOpened = true;
            }

            return new IppStatusHolder(IppPackageComposerStatus.NoError, "Action: FILES_DIR", null);
        }

        /// <summary>
        /// Getting folder and files in some specific folder
        /// </summary>
        /// <param name="startDir"></param>
        /// <param name="files"></param>
        /// <returns></returns>
        public IppStatusHolder GetInstrumentsFoldersAndFiles(string startDir, out List<InstrumentStorageBlock> files)
        {
            var packet = ComRoot.Root.Instance.GetObject<IIppPacketCmps>();

            IIppAggregatedPck outPack;
            // startDir is inserted unchanged, and the same text is used as the prefix of every
            // returned path.
            var commandSnd = $"DIR;F={startDir}";
            var retVal = packet.SendReciveStandardPackage(_serialProperties, new IppCommand(commandSnd,
                                            new List<string> { "DONE" }, null, false, true), out outPack, 6500);
            if (retVal != IppPackageComposerStatus.Ok)
            {
                files = null;
                return new IppStatusHolder(retVal, "Action: DIR", null);
            }

            var dataRd = outPack.GetAllPackagesDatas(Encoding.UTF8);
            files = new List<InstrumentStorageBlock>();
            foreach (var row in dataRd)
            {
                // A row splits into exactly two parts only if the name holds no '='; e.g.
                // "F=a.xml" gives ["F","a.xml"], while "F=a=b" has three parts and is dropped.
                var sSplit = row.Split('=');
                if (sSplit.Length != 2) continue;

                // "F" rows become XmlFile blocks and "D" rows FilePackage blocks, both with the
                // path startDir + "\" + name; any other key adds nothing.
                if (sSplit[0] == @"F") files.Add(new InstrumentStorageBlock(startDir + @"\" + sSplit[1], InstrumentStorageBlockType.XmlFile));
                if (sSplit[0] == @"D") files.Add(new InstrumentStorageBlock(startDir + @"\" + sSplit[1], InstrumentStorageBlockType.FilePackage));
            }

            return new IppStatusHolder(IppPackageComposerStatus.NoError, "Action: DIR", null);
        }

        /// <summary>
        /// This functions set uploads your folder/files to analyzer and converts it to the project there
        /// </summary>
        /// <param name="directoryName"></param>
        /// <param name="toProjectName"></param>
        /// <param name="toMemory"></param>
        /// <returns></returns>
        public IppStatusHolder UploadFromXmlAndCovertOnInstrument(string directoryName, string toProjectName, InstrumentUploadTo toMemory)
        {
            // Every step merges its holder into wholeReturn and the combined status is checked
            // right after, so the flow stops at the first failing step.
            IppStatusHolder wholeReturn = new IppStatusHolder(IppPackageComposerStatus.NoError);

            // Emptying the temporary directory first keeps leftovers from earlier transfers out of
            // the folder that is converted.
            var ippStatus = DeleteDirectoryAndContent(DefaultInstrumentTemporaryDirectoryName);
            wholeReturn.AddDataFromHolder(ippStatus);
            if (wholeReturn.PackageComposerStatus != IppPackageComposerStatus.NoError) return wholeReturn;

            var bufferSize = 0; //This is max available buffersize
            // Queried once and reused for every file of this upload.
            var ippStatusBuffer = GetInstrumentTransferDataBufferSize(out bufferSize);
            wholeReturn.AddDataFromHolder(ippStatusBuffer);
            if (wholeReturn.PackageComposerStatus != IppPackageComposerStatus.NoError) return wholeReturn;

            //now we browse all directories of xmlFile and create those
            var directory = new DirectoryInfo(directoryName);
            // Only files are listed, from all subdirectories; the folder structure travels in each
            // file's relative path.
            var files = directory.GetFiles("*", SearchOption.AllDirectories);
            var filesA = files.ToList();

            var packetSender = ComRoot.Root.Instance.GetObject<IIppPacketCmps>(); //Packet Composer and Parser Object Creating and properties

            #region SubscribeToEvents

            // Routes per-packet progress from this composer object to the constructor's callbacks.
            packetSender.DownloadCountReset += serialInterface_DownloadCountReset;
            packetSender.DownloadStepExecuted += serialInterface_DownloadStepExecuted;

            #endregion

            // A random 12-character folder under the temporary directory holds this upload, and
            // that folder later becomes the block's path for conversion.
            var tmpPrjDir = DefaultInstrumentTemporaryDirectoryName + @"\" + RandomGenerator.Generate(12, false);
            foreach (var file in filesA)
            {
                // A file that disappeared between listing and upload ends the method with
                // Error_00008.
                if (!file.Exists) return new IppStatusHolder(IppPackageComposerStatus.Error_00008, "UploadXmlAndCovertToProject", null);

                // Replace strips directoryName to get the relative part, e.g. "C:\In" and
                // "C:\In\Sub\a.xml" give tmpPrjDir + "\Sub\a.xml"; Replace removes every
                // occurrence, not only the leading one.
                var fileName = tmpPrjDir + file.FullName.Replace(directoryName, string.Empty);

                // The target path is a remote path; fileInfo supplies the local content.
                var ippStatusUpload = UploadSingleFileToInstrument(bufferSize, fileName, file);
                wholeReturn.AddDataFromHolder(ippStatusUpload);
                if (wholeReturn.PackageComposerStatus != IppPackageComposerStatus.NoError) return ippStatusUpload;
            }

            InstrumentStorageBlock instM = null;
            // The block wraps the random folder and receives toProjectName through SetUploadName,
            // which the FILE_FROM_XML or AUTOTEST_IMP command then reads as WholePath and Name.
            // ToExports is not accepted here and reaches the exception.
            if (toMemory == InstrumentUploadTo.ToProjects)
            {
                instM = new InstrumentStorageBlock(tmpPrjDir, InstrumentStorageBlockType.Project);
                instM.SetUploadName(toProjectName);
                var ipts = ConvertBetweenProjectAndXml(instM, InstrumentConversionType.FromXmlToProject);
                wholeReturn.AddDataFromHolder(ipts);
                if (wholeReturn.PackageComposerStatus != IppPackageComposerStatus.NoError) return ipts;
            }
            else if (toMemory == InstrumentUploadTo.ToAutoSeq)
            {
                instM = new InstrumentStorageBlock(tmpPrjDir, InstrumentStorageBlockType.AutoSeq);
                instM.SetUploadName(toProjectName);
                var ipts = ConvertBetweenProjectAndXml(instM, InstrumentConversionType.FromXmlToAutotest);
                wholeReturn.AddDataFromHolder(ipts);
                if (wholeReturn.PackageComposerStatus != IppPackageComposerStatus.NoError) return ipts;
            }
            else
                throw new System.Exception("UploadFromXmlAndCovertOnInstrument - InstrumentUploadTo not allowed");

            return wholeReturn;
        }

        /// <summary>
        /// This function converts from project to xml folders on Analyzer and then download it to the PC
        /// </summary>
        /// <param name="instObject"></param>
        /// <param name="file"></param>
        /// <returns></returns>
        public IppStatusHolder ConvertAndDownloadProjectOrAutoSeqToXml(InstrumentStorageBlock instObject, out FileHolder file)
        {
            // Order matters: clear the temporary directory, convert on the instrument into it,
            // download that tree, then delete the temporary folder.
            IppStatusHolder wholeReturn = new IppStatusHolder(IppPackageComposerStatus.NoError);

            // The out file is set to null on every early exit, so a non-null file only appears on
            // success.
            var ippStatus = DeleteDirectoryAndContent(DefaultInstrumentTemporaryDirectoryName);
            wholeReturn.AddDataFromHolder(ippStatus);
            if (wholeReturn.PackageComposerStatus != IppPackageComposerStatus.NoError)
            {
                file = null;
                return wholeReturn;
            }

            IppStatusHolder ippStatusConv = null;

            // For block types other than Project and AutoSeq no conversion is sent and
            // ippStatusConv stays null when it is merged.
            if (instObject.StorageBlockType == InstrumentStorageBlockType.Project)
                ippStatusConv = ConvertBetweenProjectAndXml(instObject, InstrumentConversionType.FromProjectToXml);
            else if (instObject.StorageBlockType == InstrumentStorageBlockType.AutoSeq)
                ippStatusConv = ConvertBetweenProjectAndXml(instObject, InstrumentConversionType.FromAutotestToXml);

            wholeReturn.AddDataFromHolder(ippStatusConv);
            if (wholeReturn.PackageComposerStatus != IppPackageComposerStatus.NoError)
            {
                file = null;
                return wholeReturn;
            }

            // This must match the F= target the conversion wrote to, since GetInstTmpPath builds
            // the same temporary directory plus GetTemporaryProjectName path.
            var folderToDownload = DefaultInstrumentTemporaryDirectoryName + @"\" + instObject.GetTemporaryProjectName();
            // An empty file name marks a directory node; DownloadFilesRecursevly recurses into
            // such nodes instead of downloading them.
            file = new FileHolder(folderToDownload, string.Empty);
            var downloadStatus = DownloadDirectory(file);
            wholeReturn.AddDataFromHolder(downloadStatus);
            if (wholeReturn.PackageComposerStatus != IppPackageComposerStatus.NoError)
            {
                file = null;
                return wholeReturn;
            }

            // The cleanup path comes from GetTemporaryDirector, a different method from the one
            // that named the downloaded folder.
            var folderToDelete = DefaultInstrumentTemporaryDirectoryName + @"\" + instObject.GetTemporaryDirector();
            var retDelete = DeleteDirectoryAndContent(folderToDelete);
            wholeReturn.AddDataFromHolder(retDelete);

            // A failed cleanup is recorded in the status, but the downloaded file tree is still
            // returned.
            return wholeReturn;
        }

        /// <summary>
        /// Conversions between project and Autotest
        /// </summary>
        /// <param name="project"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private IppStatusHolder ConvertBetweenProjectAndXml(InstrumentStorageBlock project, InstrumentConversionType type)
        {
            // Imports convert straight away; the two export directions first delete their target
            // under the temporary directory so the conversion writes into a fresh location, and
            // they stop if that delete fails.
            if (type == InstrumentConversionType.FromXmlToProject)
            {
                return DoTheActualConvesingBetweenProjectAndXml(project, type);
            }
            if (type == InstrumentConversionType.FromXmlToAutotest)
            {
                return DoTheActualConvesingBetweenProjectAndXml(project, type);
            }

            // The same path is later sent as the F= target of the export command.
            var tmpPrjName = GetInstTmpPath(project);
            var retVal2 = DeleteProjectOrFile(tmpPrjName);
            if (retVal2.PackageComposerStatus != IppPackageComposerStatus.NoError) return retVal2;

            return DoTheActualConvesingBetweenProjectAndXml(project, type);
        }

        private string GetInstTmpPath(InstrumentStorageBlock project)
        {
            return DefaultInstrumentTemporaryDirectoryName + @"\" + project.GetTemporaryProjectName();
        }

        /// <summary>
        /// Builds one of four commands, wraps the long-running call in progress resets, and maps
        /// the composer result into a holder carrying the instrument's error codes.
        /// </summary>
        private IppStatusHolder DoTheActualConvesingBetweenProjectAndXml(InstrumentStorageBlock project, InstrumentConversionType type)
        {
            var packetSender = ComRoot.Root.Instance.GetObject<IIppPacketCmps>();

            //change of variables
            IIppAggregatedPck outPck;
            // Stays empty if the type matches none of the branches below.
            var commandSn = string.Empty;
            // Exports send the source as P and the temporary target as F; imports send the source
            // folder as F and the new name as P. AUTOTEST_EXP names its source by Name, while
            // FILE_TO_XML uses WholePath.
            if (type == InstrumentConversionType.FromAutotestToXml)
                commandSn = $"AUTOTEST_EXP;P={project.Name};F={GetInstTmpPath(project)}";
            else if (type == InstrumentConversionType.FromProjectToXml)
                commandSn = $"FILE_TO_XML;P={project.WholePath};F={GetInstTmpPath(project)}";
            else if (type == InstrumentConversionType.FromXmlToProject)
                commandSn = $"FILE_FROM_XML;F={project.WholePath};P={project.Name}";
            else if (type == InstrumentConversionType.FromXmlToAutotest)
                commandSn = $"AUTOTEST_IMP;F={project.WholePath};P={project.Name}";

            serialInterface_DownloadCountReset(100, CallBackDownloadEvents.TIME); //this is just a spoof
            // Progress steps from the composer reach the constructor's progress callback through
            // this subscription.
            packetSender.ProgressStepExecuted += serialInterface_ProgressStepExecuted;
            // Unlike the listing calls, this command gives ErrorResponseStart as an error marker
            // and a longer 15000 timeout.
            var retVal = packetSender.SendReciveStandardPackage(_serialProperties, new IppCommand(commandSn,
                            new List<string> { "DONE" }, new List<string> { ErrorResponseStart }, true, true), out outPck, 15000);
            // Closes the progress range opened before the call; it runs on failure as well because
            // it is not conditional on retVal.
            serialInterface_DownloadCountReset(0, CallBackDownloadEvents.PACKETDONE);

            // Ok becomes NoError and any other status passes through; error codes from the
            // response are attached in both cases, and ConvertToError returns an empty list when
            // outPck is null.
            return new IppStatusHolder(retVal != IppPackageComposerStatus.Ok ? retVal : IppPackageComposerStatus.NoError,
                "Action: " + commandSn, ConvertToError(outPck));
        }

        /// <summary>
        /// Function uploads single file to the analyzer
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="fileInfo"></param>
        /// <param name="toMemory"></param>
        /// <returns></returns>
        public IppStatusHolder UploadSingleFile(string fileName, FileInfo fileInfo, InstrumentUploadTo toMemory)
        {
            // Only the file name is combined with the destination folder, e.g. "r.txt" with
            // ToExports gives ".\__MOS__\EXPORTS\r.txt"; if fileName is rooted, Path.Combine
            // returns it unchanged.
            var destFile = "";
            if (toMemory == InstrumentUploadTo.ToProjects)
            {
                destFile = Path.Combine(DefaultInstrumentTemporaryDirectoryName, fileName);
            }
            else if (toMemory == InstrumentUploadTo.ToExports)
            {
                destFile = Path.Combine(DefaultInstrumentExportDirectoryName, fileName);
            }
            else
                throw new System.NotSupportedException();

            IppStatusHolder wholeReturn = new IppStatusHolder(IppPackageComposerStatus.NoError);

            var bufferSize = 0; //This is max available buffersize
            // Unlike UploadFromXmlAndCovertOnInstrument, this path does not clear the temporary
            // directory first.
            var ippStatusBuffer = GetInstrumentTransferDataBufferSize(out bufferSize);
            wholeReturn.AddDataFromHolder(ippStatusBuffer);
            if (wholeReturn.PackageComposerStatus != IppPackageComposerStatus.NoError) return wholeReturn;

            var ippStatus = UploadSingleFileToInstrument(bufferSize, destFile, fileInfo);
            wholeReturn.AddDataFromHolder(ippStatus);
            return wholeReturn;
        }

        /// <summary>
        /// Download all files and directories contained in this object. File size is max buffersize of the instrument!!!
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        private IppStatusHolder DownloadDirectory(FileHolder file)
        {
            // The whole remote tree is listed into file before anything is downloaded.
            var retVal = GetFilesAndFolderInDirectory(file);
            if (retVal.PackageComposerStatus != IppPackageComposerStatus.NoError) return retVal;

            var bufferSize = 0; //This is max available buffersize
            var retBuff = GetInstrumentTransferDataBufferSize(out bufferSize);
            retVal.AddDataFromHolder(retBuff);
            if (retVal.PackageComposerStatus != IppPackageComposerStatus.NoError) return retVal;

            // One buffer size serves every file in the tree.
            var retN = DownloadFilesRecursevly(bufferSize, file);
            retVal.AddDataFromHolder(retN);
            return retN;
        }

        /// <summary>
        /// Recursive algorithm with download, all files are contained within the directory, this way.
        /// </summary>
        /// <param name="bufferSize"></param>
        /// <param name="file"></param>
        /// <returns></returns>
        private IppStatusHolder DownloadFilesRecursevly(int bufferSize, FileHolder file)
        {
            // Children with a file name are downloaded into FileContent; nameless children are
            // directories and are walked recursively. The first failure stops the walk, leaving
            // later files without content.
            foreach (var subFile in file.ChildList)
            {
                if (!string.IsNullOrEmpty(subFile.FileName))
                {
                    // This builder is replaced by the out argument of DownloadSingleFile.
                    var retData = new ByteArrayBuilder();
                    var retState = DownloadSingleFile(bufferSize, subFile.FullName, out retData);
                    if (retState.PackageComposerStatus != IppPackageComposerStatus.NoError)
                        return retState;
                    subFile.FileContent = retData;
                }
                else
                {
                    var retSt = DownloadFilesRecursevly(bufferSize, subFile); //reccursively
                    if (retSt.PackageComposerStatus != IppPackageComposerStatus.NoError)
                        return retSt;
                }
            }
            return new IppStatusHolder(IppPackageComposerStatus.NoError, $"Action: DownloadFile: {file.FolderName}", null);
        }

        /// <summary>
        /// Lists one remote folder into file.ChildList and recurses into each subfolder as soon as
        /// its row is seen, so the tree is built depth first.
        /// </summary>
        private IppStatusHolder GetFilesAndFolderInDirectory(FileHolder file)
        {
            var packetSender = ComRoot.Root.Instance.GetObject<IIppPacketCmps>(); //Packet Composer and Parser Object Creating and properties

            IIppAggregatedPck outObject;
            var retState = packetSender.SendReciveStandardPackage(_serialProperties, new IppCommand($"DIR;F={file.FolderName}",
                                new List<string> { "DONE" }, null, false, true), out outObject, 6500);
            if (retState != IppPackageComposerStatus.Ok)
                return new IppStatusHolder(retState, $"Action: DIR;F={file.FolderName}", ConvertToError(outObject));

            var allData = outObject.GetAllPackagesDatas(Encoding.UTF8);
            foreach (var data in allData)
            {
                // "F=" rows add a file child in the same folder; Replace removes every "F=" in the
                // row, not only the prefix.
                if (data.StartsWith("F="))
                {
                    var newFile = new FileHolder(file.FolderName, data.Replace("F=", string.Empty));
                    file.ChildList.Add(newFile);
                }
                // "D=" rows add a directory child whose path is folder + "\" + name, e.g.
                // ".\__MOS__\TEMP_PC\X" and "D=Sub" give ".\__MOS__\TEMP_PC\X\Sub", and list it
                // before the next row.
                if (data.StartsWith("D="))
                {
                    var newFile = new FileHolder(file.FolderName + @"\" + data.Replace("D=", string.Empty), string.Empty);
                    file.ChildList.Add(newFile);
                    var retN = GetFilesAndFolderInDirectory(newFile);
                    if (retN.PackageComposerStatus != IppPackageComposerStatus.NoError)
                        return retN;
                }
            }
            return new IppStatusHolder(IppPackageComposerStatus.NoError, $"Action: DIR;F={file.FolderName}", null);
        }

        private IppStatusHolder UploadSingleFileToInstrument(int bufferSize, string fileName, FileInfo fileInfo)
        {
            IppStatusHolder retVal = new IppStatusHolder(IppPackageComposerStatus.NoError);

            var packetSender = ComRoot.Root.Instance.GetObject<IIppPacketCmps>(); //Packet Composer and Parser Object Creating and properties

            #region SubscribeToEvents

            // Routes per-packet progress of this transfer to the constructor's callbacks.
            packetSender.DownloadCountReset += serialInterface_DownloadCountReset;
            packetSender.DownloadStepExecuted += serialInterface_DownloadStepExecuted;

            #endregion

            List<string> outData = new List<string>();

            // The buffer size reported by the instrument is stored on the shared serial properties
            // before the transfer starts.
            _serialProperties.UploadDownloadBufferSize = bufferSize;

            //Send file
            var retV = packetSender.SendFile(_serialProperties, fileName, fileInfo, IppEncoding, out outData, 6500);

            retVal.AddDataFromHolder(new IppStatusHolder(retV, "Action: UploadingSingleFile", ConvertToError(outData)));
            return retVal;
        }

        /// <summary>
        /// Downloads one remote file into fileContainer, using the same buffer-size and progress
        /// handling as uploads.
        /// </summary>
        public IppStatusHolder DownloadSingleFile(int bufferSize, string fileName, out ByteArrayBuilder fileContainer)
        {
            var packetReceiver = ComRoot.Root.Instance.GetObject<IIppPacketCmps>(); //Packet Composer and Parser Object Creating and properties

            #region SubscribeToEvents

            packetReceiver.DownloadCountReset += serialInterface_DownloadCountReset;
            packetReceiver.DownloadStepExecuted += serialInterface_DownloadStepExecuted;

            #endregion

            List<string> outData = new List<string>();
            _serialProperties.UploadDownloadBufferSize = bufferSize;

            // fileContainer is assigned by ReceiveFile as its out argument, so its contents depend
            // on that call's outcome.
            var retVal = packetReceiver.ReceiveFile(_serialProperties, fileName, out fileContainer, out outData, 6500);
            return new IppStatusHolder(retVal, "Action: DownloadSingleFile", ConvertToError(outData));
        }

        /// <summary>
        /// Closes the communication handle held by the composer object.
        /// </summary>
        public IppStatusHolder CloseCommHandle()
        {
            var ipp = ComRoot.Root.Instance.GetObject<IIppPacketCmps>();
            var ippCmd = ipp.CloseCommunicationHandle();
            return new IppStatusHolder(ippCmd, "Action: SetDateTime", null);
        }

        public IppStatusHolder SetDateTimeToTheInstrument(System.DateTime dtm)
        {
            List<string> outData = new List<string>();
            // Day.month.year with a four-digit year and 24-hour time, each other field two digits.
            string command = $"SET_TIME;D={dtm:dd.MM.yyyy HH:mm:ss}";
            string retdc = "";
            // GetSingleReturn receives a command with "DONE" as the response marker and
            // ErrorResponseStart as the error marker; error rows it collects go into outData.
            return new IppStatusHolder(GetSingleReturn(new IppCommand(command, new List<string> { "DONE" }, new List<string> { ErrorResponseStart }, false, true), out retdc, outData), "Action: SetDateTime", null);
        }

        public IppStatusHolder InstallLincence(string licenceIn)
        {
            List<string> outData = new List<string>();
            // The licence text is appended unchanged after "K=".
            string command = "KEYADD;K=" + licenceIn;
            string retdc = "";
            return new IppStatusHolder(GetSingleReturn(new IppCommand(command, new List<string> { "DONE" }, new List<string> { ErrorResponseStart }, false, true), out retdc, outData), "Action: KEYADD", null);
        }

        public IppStatusHolder RemoveLincence(int licencePossition)
        {
            List<string> outData = new List<string>();
            // The position follows "I" directly with no '=', e.g. position 3 gives "KEYDELETE;I3".
            string command = $"KEYDELETE;I{licencePossition}";
            string retdc = "";
            return new IppStatusHolder(GetSingleReturn(new IppCommand(command, new List<string> { "DONE" }, new List<string> { ErrorResponseStart }, false, true), out retdc, outData), "Action:KEYDELETE", null);
        }

        public IppStatusHolder DeleteProjectOrFile(string fileName)
        {
            List<string> outData = new List<string>();
            string command = "FILE_DELETE;F=" + fileName;
            string retdc = "";
            return new IppStatusHolder(GetSingleReturn(new IppCommand(command, new List<string> { "DONE" }, new List<string> { ErrorResponseStart }, false, true), out retdc, outData), "Action: FILE_DELETE", null);
        }

        /// <summary>
        /// Removes the named remote directory with everything in it; the upload and export flows
        /// call it on the temporary directory before starting.
        /// </summary>
        public IppStatusHolder DeleteDirectoryAndContent(string directoryName)
        {
            List<string> outData = new List<string>();
            string command = "DIR_DELETE_ALL;F=" + directoryName;
            string retdc = "";
            return new IppStatusHolder(GetSingleReturn(new IppCommand(command, new List<string> { "DONE" }, new List<string> { ErrorResponseStart }, false, true), out retdc, outData), "Action: DIR_DELETE_ALL", null);
        }

        public IppStatusHolder GetInstrumentTransferDataBufferSize(out int transferBuffer)
        {
            // Stays -1 whenever the method returns a failed status.
            transferBuffer = -1;
            string command = "COM_BUF_SIZE";
            string retdc;
            List<string> outData = new List<string>();
            // The expected response marker is "COM_BUF_SIZE;R", with no error markers.
            var retV = GetSingleReturn(new IppCommand(command, new List<string> { "COM_BUF_SIZE;R" }, null, false, false), out retdc, outData);
            if (retV != IppPackageComposerStatus.NoError)
            {
                return new IppStatusHolder(retV, "Action: COM_BUF_SIZE", null);
            }

            // E.g. "COM_BUF_SIZE;R=1024" becomes 1024; text that is not an integer makes
            // Convert.ToInt32 throw a FormatException.
            transferBuffer = System.Convert.ToInt32(retdc.Replace("COM_BUF_SIZE;R=", string.Empty));
            return new IppStatusHolder(retV, "Action: COM_BUF_SIZE", null);
        }

        /// <summary>
        /// Generates a single return
        /// </summary>
        /// <param name="command"></param>
        /// <param name="errors"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        internal IppPackageComposerStatus GetSingleReturn(IppCommand command, out string data, List<string> errors)
        {
            // Sends one command and returns the whole response as one UTF-8 string, adding any
            // error codes to the caller's list.
            var packet = ComRoot.Root.Instance.GetObject<IIppPacketCmps>();

            IIppAggregatedPck outObj;
            var retV = packet.SendReciveStandardPackage(_serialProperties, command, out outObj, 6500);
            if (retV != IppPackageComposerStatus.Ok)
            {
                // On failure data is null, and error codes are read only when a response object
                // exists.
                data = null;
                if (outObj != null) errors.AddRange(outObj.GetErrorCodes(Encoding.UTF8));
                return retV;
            }

            // All response data is joined into one string, so callers such as
            // GetInstrumentTransferDataBufferSize parse it whole.
            data = outObj.GetAllDataAsString(Encoding.UTF8);
            errors.AddRange(outObj.GetErrorCodes(Encoding.UTF8));

            return IppPackageComposerStatus.NoError;
        }

        #endregion

        #region private functions

        /// <summary>
        /// Executes actions upon SerialInterface_DownloadStepExecuted function call
        /// </summary>
        private void serialInterface_DownloadStepExecuted()
        {
            // Each forwarder checks the event for null, so missing constructor callbacks are
            // tolerated.
            if (DownloadStepExecuted != null)
                DownloadStepExecuted();
        }

        /// <summary>
        /// Executes actions upon SerialInterface_DownloadCountReset function call
        /// </summary>
        private void serialInterface_DownloadCountReset(int numberOfItemsExpected, CallBackDownloadEvents events)
        {
            if (DownloadCountReset != null)
                DownloadCountReset(numberOfItemsExpected, events);
        }

        /// <summary>
        /// Executes actions upon SerialInterface_ProgressStepExecuted function call
        /// </summary>
        private void serialInterface_ProgressStepExecuted(int proc)
        {
            if (DownloadProggresExecuted != null)
                DownloadProggresExecuted(proc);
        }

        private static List<InstrumentInternalStatus> ConvertToError(List<string> dataIn)
        {
            // A null or empty list gives an empty result; only rows starting with ERROR;E count,
            // and the text left after trimming must parse as an integer or Convert.ToInt32 throws.
            if (dataIn == null || !dataIn.Any()) return new List<InstrumentInternalStatus>();
            var retVal = new List<InstrumentInternalStatus>();
            foreach (var row in dataIn)
            {
                if (row.StartsWith(ErrorResponseStart))
                {
                    var rowTrm = row.TrimStartOnEq(ErrorResponseStart);
                    // The integer is cast without checking, so numbers with no named member still
                    // become InstrumentInternalStatus values.
                    retVal.Add((InstrumentInternalStatus)System.Convert.ToInt32(rowTrm));
                }
            }
            return retVal;
        }

        /// <summary>
        /// Reads the error rows from a response packet and parses them through the list overload.
        /// </summary>
        private static List<InstrumentInternalStatus> ConvertToError(IIppAggregatedPck outPck)
        {
            var data = new List<string>();
            // A missing packet yields an empty list instead of an exception, which lets callers
            // pass outPck after a failed send.
            if (outPck == null) return new List<InstrumentInternalStatus>();

            data.AddRange(outPck.GetErrorCodes(Encoding.UTF8));
            return ConvertToError(data);
        }

        #endregion

        /// <summary>
        /// InstrumentInternalStatus are Motor Control status, which is different than Ipp status itself.
        /// </summary>
        public enum InstrumentInternalStatus
        {
            /// <summary>
            /// -1 sits apart from the positive codes that arrive in error rows.
            /// </summary>
            NoError = -1,
            FileFolderDoesntExists = 9,
            RegionsIncompatible = 12,
            CrcNotOk = 13,
        };

        /// <summary>
        /// Actions that conver between project and xml
        /// </summary>
        public enum InstrumentConversionType
        {
            /// <summary>
            /// Picks both the command DoTheActualConvesingBetweenProjectAndXml builds and whether
            /// ConvertBetweenProjectAndXml deletes the target first.
            /// </summary>
            FromXmlToProject,
            FromProjectToXml,
            FromXmlToAutotest,
            FromAutotestToXml
        };

        /// <summary>
        /// where should we store this message
        /// </summary>
        public enum InstrumentUploadTo
        {
            /// <summary>
            /// UploadFromXmlAndCovertOnInstrument accepts ToProjects and ToAutoSeq;
            /// UploadSingleFile accepts ToProjects and ToExports.
            /// </summary>
            ToProjects,
            ToAutoSeq,
            ToExports
            
        };
    }
}
