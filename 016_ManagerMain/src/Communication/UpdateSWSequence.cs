/*
 * Runs the download-from-instrument sequence as steps registered in the constructor: check
 * readiness, read and check instrument data, record the instrument, find the opened project,
 * download measurements, then store them. The steps share state through fields: readProjectList
 * sets openedProject, readMeasurements fills downloadedList or downloadedFiles, and
 * storeMeasurements consumes them. Old-generation instruments download raw data and translate it
 * into tree items, which are merged into a document. Newer instruments download the opened project
 * as a file tree, which is packed into a zip in the documents folder.
 */
using Ionic.Zip;
using Manager.AppUtility;
using Manager.Database;
using Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;
using Manager.Main.ApplicationStructureTranslator;
using Manager.Util;
using Manager.WindowsComponents;
using IxvoTro.Aggregator;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.CallBackObjects;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.Ipp;
using IxvoTro.StructureTranslator.BaseObjectsAndInterfaces.RawData;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties;
using IxvoTro.StructureTranslator.BaseStructureObjectsAndInterfaces.Enteties.BaseStructureObjects;
using ResourceDealer.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Manager.Main.Communication
{
  public class UpdateSWSequence : StepSequence
  {
    /// <summary>
    /// The project flagged as opened on the instrument; readProjectList sets it and the
    /// new-instrument branch of readMeasurements needs it.
    /// </summary>
    private InstrumentStorageBlock openedProject;

    /// <summary>
    /// Tree items translated from an old-generation download, merged into the document by
    /// storeMeasurements.
    /// </summary>
    private ListTreeViewData downloadedList;

    /// <summary>
    /// Used when no document is open. The chained constructor registers the steps first, then this
    /// marks the data as new and gives it a header for the current region.
    /// </summary>
    public UpdateSWSequence()
                    : this(new ListTreeViewData())
    {
      this.IsNewData = true;
      this.DatasourceTV.Header = new Header(Constants.CurrentRegion);
    }

    /// <summary>
    /// File trees downloaded from new-generation instruments, one per successful readMeasurements
    /// call; each becomes its own zip in storeMeasurements.
    /// </summary>
    private List<FileHolder> downloadedFiles = new List<FileHolder>();
    public UpdateSWSequence(ListTreeViewData listTreeViewData)
    {
      DatasourceTV = listTreeViewData;

      SequenceName = Resources.DownloadData;

      // Steps are registered in run order, and later steps read fields set by earlier ones, so
      // reordering them breaks the sequence.
      steps.Add(IsInstrumentReady, Resources.InstrumentChecking, StepControlType.Description);
      steps.Add(ReadInstrumentData, Resources.ReadingInstrumentData, StepControlType.Description);
      steps.Add(CheckInstrumentCompatibility, StepActionType.BackgroundAction);
      steps.Add(storeInstrumentData, Resources.StoringInstrumentData, StepControlType.Description);
      steps.Add(readProjectList, StepActionType.BackgroundAction);
      steps.Add(readMeasurements, Resources.ReadingMeasurements, StepControlType.DescriptionWithProgressBar);
      steps.Add(storeMeasurements, Resources.StoringMeasurements, StepControlType.Description);

    }

    protected virtual StepState storeInstrumentData(IStep step)
    {
      try
      {
        Instrument instr = new Instrument(instrumentData);
        // Matching by GuId adds each instrument only once, so repeat downloads from the same
        // instrument do not duplicate it.
        if (!DatasourceTV.Instruments.Any(x => x.GuId.Equals(instr.GuId)))
        {
          DatasourceTV.Instruments.Add(instr);
        }

        // Only a new document takes its region from the instrument; an existing document keeps its
        // own region.
        if (IsNewData)
        {
          DatasourceTV.Header.DatabaseRegion = instrumentData.InstrumentRegion;
        }

        return StepState.FinishedOK;
      }
      catch
      {
        return StepState.FinishedFailed;
      }
    }

    /// <summary>
    /// Returns NoOpenedProject when the instrument lists no projects or none is flagged as opened.
    /// Any exception becomes FinishedFailed.
    /// </summary>
    protected virtual StepState readProjectList(IStep step)
    {
      //Ako se je spajao na stari instrument to znaci da on vise i ne podrzava parsanje projekata
      if (instrumentData.IsOldGenerationInstrument)
      {
        step.StepState = StepState.FinishedOK;
        return step.StepState;
      }

      try
      {
        using (AggregatorInterface API = new AggregatorInterface())
        {
          List<InstrumentStorageBlock> fileNames;
          API.AggregatorIppConnector.GetInstrumentsProjectsAndBackupFiles(out fileNames);

          List<InstrumentStorageBlock> fileList;
          API.AggregatorIppConnector.GetInstrumentsFoldersAndFiles(@".\__MOS__\TEMP_PC", out fileList);

          if (fileNames == null)
          {
            step.StepState = StepState.NoOpenedProject;
            return step.StepState;
          }

          //uzimanje otvorenog projekta
          openedProject = fileNames.FirstOrDefault(x => x.IsOpened);
          if (openedProject == null)
          {
            step.StepState = StepState.NoOpenedProject;
            return step.StepState;
          }
        
          step.StepState = StepState.FinishedOK;
        }
        return step.StepState;
      }
      catch
      {
        step.StepState = StepState.FinishedFailed;
        return step.StepState;
      }
    }

    protected virtual StepState readMeasurements(IStep step)
    {
      #region Procedure to read old instruments
      // Download and translation failures are logged and turned into a step state through
      // GetStepState.
      if (instrumentData.IsOldGenerationInstrument)
      {
        using (AggregatorInterface API = new AggregatorInterface())
        {
          // The handlers capture step, so count resets and executed steps are reported against
          // this step.
          API.DownloadCountReset += delegate (int numberOfItems,
                                        CallBackDownloadEvents events)
          {
            AggregatorInterface_CountReset(numberOfItems, events, step);
          };
          API.DownloadStepExecuted += delegate ()
          {
            AggregatorInterface_StepExecuted(step);
          };

          BaseStructureProject structure;

          List<TrBaseStructureErrorHolder> translateNotParsedDataErrors = new List<TrBaseStructureErrorHolder>();

          DownloadedRawData deviceData = new DownloadedRawData();

          // Collects per-item errors in translateNotParsedDataErrors and returns the overall
          // result.
          GeneralDownloadUploadErrors error = API.AggregatedTranslator.DownloadDataFromTheInstrument(deviceData, translateNotParsedDataErrors);

          if (error != GeneralDownloadUploadErrors.None)
          {
            var sb = new StringBuilder();
            foreach (var item in translateNotParsedDataErrors)
            {
              sb.AppendLine(item.Error.ToFormatedString());
            }

            MLogger.WriteError($"Error while downloading --> {sb.ToString()}");

            step.StepState = GetStepState(error);
            return step.StepState;
          }

          // if no errors found while downloading parse it // we need parsing because of positions
          var result = API.AggregatedTranslator.TranslateAllDataFromTheInstrument(deviceData, out structure);
          if (result == GeneralDownloadUploadErrors.None)
          {
            if (structure.GeneralErrorsList.Any() || structure.PositionErrorList.Any())
            {
              // Translation succeeded but with item errors. Passing result, which is None here,
              // makes the warning list only the individual errors, with no header line.
              ErrorHandlerHelper errorHandlerHelper = new ErrorHandlerHelper(structure, result);

              Prompt.ShowMessageBoxWarning(errorHandlerHelper.ErrorBuilder.ToString());
            }

            BaseStructureTranslator baseStructureTranslator = new BaseStructureTranslator();

            downloadedList = baseStructureTranslator.ParseStructureObjects(structure);

            step.StepState = StepState.FinishedOK;
          }
          else
          {
            MLogger.WriteError($"Error on parsing data --> {result.ToFormatedString()}");
            step.StepState = GetStepState(result);
          }
        }

        return step.StepState;
      }
      #endregion

      #region Procedure to read new instruments
      else
      {
        // Covers the case where readProjectList left openedProject null; this exit returns without
        // setting step.StepState.
        if (openedProject == null)
        {
          return StepState.NoOpenedProject;
        }

        try
        {
          // This value is replaced by the out parameter of the download call below.
          FileHolder tempHolder = new FileHolder(openedProject.WholePath, string.Empty);
          using (AggregatorInterface API = new AggregatorInterface())
          {
            API.DownloadCountReset += delegate (int numberOfItems,
                                           CallBackDownloadEvents events)
            {
              AggregatorInterface_CountReset(numberOfItems, events, step);
            };
            API.DownloadStepExecuted += delegate ()
            {
              AggregatorInterface_StepExecuted(step);
            };
            API.DownloadProggresExecuted += delegate (int percent)
            {
              AggregatorInterface_StepProgress(percent, step);
            };
            string errcode = "";
           
            //Downloading project
            IppStatusHolder status = API.AggregatorIppConnector.ConvertAndDownloadProjectOrAutoSeqToXml(openedProject, out tempHolder);

            // Any status other than PackageCompleted is logged with the full status and fails the
            // step.
            if (status.PackageComposerStatus != IppPackageComposerStatus.PackageCompleted)
            {
              string stringStatus = "Status: " + status;

              if (!String.IsNullOrEmpty(errcode))
              {
                stringStatus += "\r\nErrCode: " + errcode;
              }

              MLogger.WriteError($"Communication error -->{stringStatus}");
              step.StepState = StepState.FinishedFailed;
              return step.StepState;
            }
            else
            {
              //add it to the list of downloaded files
              downloadedFiles.Add(tempHolder);

              // A completed package still goes through GetStepState to map the composer status.
              step.StepState = GetStepState(status.PackageComposerStatus);
              return step.StepState;
            }
          }
        }
        catch (Exception e)
        {
          MLogger.WriteError("Error while downloading ", e);
          step.StepState = StepState.FinishedFailed;
          return step.StepState;
        }
      }
      #endregion
    }

    protected virtual StepState storeMeasurements(IStep step)
    {
      step.StepState= StepState.FinishedOK;
      bool wantCurrentFile = false;

      #region Procedure for storing old instruments
      if (instrumentData.IsOldGenerationInstrument)
      {
        try
        {
          // On a region mismatch the question is skipped and wantCurrentFile stays false, so the
          // data goes to a new document after a short notice.
          if (wrongRegion)
          {
            Prompt.AutoCloseMessageBox(Messages.StoreToNewFile, 1500);
          }
          else
          
          if (!IsNewData)
          {
            //ask user if he want to store to new file or on old location
            wantCurrentFile = Prompt.ShowDoubleDialog(Resources.DownloadData,
                                               Resources.DownloadToNewFile,
                                               Resources.DownloadToCurrentFile) == Prompt.Button.Two;
          }

          String parrentId = String.Empty;
          
          if (!wantCurrentFile) //New document
          {
            // New document: a fresh datasource in a temp file with the instrument's region
            // replaces DatasourceTV. The first tree item, if any, becomes the parent for the
            // downloaded data.
            ZipFileInfo newDb = DatasourceHelper.createNewDatasource(new ZipFileInfo(CommonData.GetTempDatabaseFileInfo
                                                                    (), true), instrumentData.InstrumentRegion);
            DatasourceTV = new ListTreeViewData();
            IsNewData = true;
            DatasourceTV.SetDataSource(newDb);

            DatasourceTV.Name = Resources.NewDocument;
            
            DatasourceTV.Instruments.Add(new Instrument(instrumentData));
            
            if (DatasourceTV.Count > 0)
            {
              parrentId = DatasourceTV[0].Id;
            }
          }
          else
          {
            // For the current file, the parent is the structure item whose ObjectID is 0.
            var itemInstrument = DatasourceTV.FirstOrDefault(n => n is TVDStructureObject && n.ObjectID == 0);
            parrentId = itemInstrument.Id;

            //If instrument is not found inside DocumentNode add it!
            var instrument = DatasourceTV.Instruments.FirstOrDefault(inst => inst.GuId.Equals(instrumentData.GuId));
            if (instrument == null)
            {
              DatasourceTV.Instruments.Add(new Instrument(instrumentData));
            }
          }

          DatasourceTV.AddDownloadedData(parrentId, downloadedList, true);
          step.StepState = StepState.FinishedOK;
        }
        catch
        {
          step.StepState = StepState.FinishedFailed;
        }
      }
      #endregion

      #region Procedure for storing new instruments
      else
      {
        // Newer instruments always produce new documents, so IsNewData is set before any file is
        // written.
        IsNewData = true;
        try
        {
          if (wrongRegion)
          {
            Prompt.AutoCloseMessageBox(Messages.StoreToNewFile, 1500);
          }
          if (downloadedFiles.Count != 0)
          {
            foreach (var item in downloadedFiles)
            {
              // Takes the last path segment and drops .tmp; a folder ending in \Proj1.tmp gives
              // Proj1.
              string folderName = item.FolderName.Substring(item.FolderName.LastIndexOf(@"\") + 1).Replace(".tmp", "");
              
              ZipFileInfo zipFileInfo = new ZipFileInfo();
              zipFileInfo.ZipArchive = new ZipFile();

              SaveFilesInDirOpt(zipFileInfo, item.FolderName, item);

              FileInfo fileInfo = new FileInfo(CommonData.GetMyDocumentsFolder() + @"\" + folderName + Constants.ZIP_FILE_EXTENSION);
              // An existing file of that name is not overwritten; MFile.CreateNewFileName supplies
              // another name.
              if (fileInfo.Exists)
              {
                fileInfo = new FileInfo(MFile.CreateNewFileName(fileInfo.FullName));
              }

              zipFileInfo.FileInfo = fileInfo;
              zipFileInfo.ZipArchive.Save(fileInfo.FullName);

              // DatasourceTV is replaced on each pass, so with several downloaded files only the
              // last zip remains the datasource.
              DatasourceTV = new ListTreeViewData(zipFileInfo);
            }
            step.StepState = StepState.FinishedOK;
          }
          else
          {
            // An empty list means no download completed on this sequence object.
            step.StepState = StepState.NoDownloadedData;
          }
        }
        catch (Exception e)
        {
          MLogger.WriteError("Error while saving to disk", e);
          step.StepState = StepState.FinishedFailed;
        }  
      }
      return step.StepState;
      #endregion

    }

    /// <summary>
    /// Walks a downloaded file tree recursively. Entries with a FileName are files, stored under
    /// their path relative to baseFolder. The others are folders, added as directory entries and
    /// then descended into. With baseFolder C:\t\P.tmp, the file C:\t\P.tmp\m\a.mtp is stored as
    /// \m\a.padf.
    /// </summary>
    private void SaveFilesInDirOpt(ZipFileInfo zipFileInfo, string baseFolder, FileHolder file)
    {
      foreach (FileHolder child in file.ChildList)
      {
        if (!string.IsNullOrEmpty(child.FileName))
        {
          string relativeFileFath = child.FullName.Replace(baseFolder, "");

          if (relativeFileFath.EndsWith(".mtp"))
          {
            // Replace changes every .mtp occurrence in the path, not only the ending.
            relativeFileFath = relativeFileFath.Replace(".mtp", ".padf");
          }

          // UpdateEntry adds the entry or replaces one with the same name, so a duplicate path
          // keeps the last content.
          zipFileInfo.ZipArchive.UpdateEntry(relativeFileFath, child.FileContent.ToArray());
        }
        else
        {
          string relativeFolderFath = child.FolderName.Replace(baseFolder, "");
          zipFileInfo.ZipArchive.AddDirectoryByName(relativeFolderFath);
          SaveFilesInDirOpt(zipFileInfo, baseFolder, child);
        }
      }
    }
  }
}
