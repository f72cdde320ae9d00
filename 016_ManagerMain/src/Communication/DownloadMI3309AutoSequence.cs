/*
 * Step sequence that downloads an autotest group from an instrument over a serial connection and
 * saves it as JSON at a destination path. It first checks the instrument, reads its data and
 * checks compatibility. It then runs a license check for the auto sequence editor feature,
 * followed by the download step, which reports progress through the step. It also exposes a
 * property-changed event.
 */
using System;
using System.ComponentModel;
using AppUtility;
using AppUtility.Licenses;
using Common;
using Manager.AppUtility;
using Manager.Util;
using IxvoTro.StructureTranslator.Helpers;
using IxvoTro.StructureTranslator.Models;
using IxvoTro.StructureTranslator.Models.Connection;
using IxvoTro.StructureTranslator.Models.Connection.Serial;
using IxvoTro.StructureTranslator.Models.DeltaAutoTests;
using IxvoTro.StructureTranslator.Models.Enums;
using IxvoTro.StructureTranslator.SdkAggregator;
using ResourceDealer.Properties;
using DateTime = System.DateTime;


namespace Manager.Main.Communication
{
  public class DownloadMI3309AutoSequence : StepSequence, INotifyPropertyChanged, IStepSequenceMessage
  {
    /// <summary>
    /// Target file path for the JSON output, set once by the public constructor.
    /// </summary>
    private string DestionationPath;

    /// <summary>
    /// Sets only IsNewData; it adds no steps and no destination path.
    /// </summary>
    private DownloadMI3309AutoSequence()
    {
      IsNewData = true;
    }

    public DownloadMI3309AutoSequence(string _destionationPath)
    {
      DestionationPath = _destionationPath;
      SequenceName = Resources.DownloadData;
      steps.Add(IsInstrumentReady, Resources.InstrumentChecking, StepControlType.Description, "");
      steps.Add(ReadInstrumentData, Resources.ReadingInstrumentData, StepControlType.Description, "");
      steps.Add(CheckInstrumentCompatibility, StepActionType.BackgroundAction, "");
      steps.Add(PreveriDovoljenja, StepActionType.BackgroundAction, "");
      steps.Add(ReadMeasurements, Resources.ReadingMeasurements, StepControlType.DescriptionWithProgressBar, "");
    }

    #region INotifyPropertyChanged
    public event PropertyChangedEventHandler PropertyChanged;

    protected virtual void OnPropertyChanged(string propertyName)
    {
      if (PropertyChanged != null)
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }
    #endregion /** INotifyPropertyChanged **/

    #region Steps

    protected virtual StepState ReadMeasurements(IStep step)
    {
      try
      {
        CommunicationHelper.GetConnectionHelper();

        // Only a serial physical connection is handled. For any other connection type nothing is
        // downloaded and the step state is returned as it was.
        if (CommunicationHelper.GetConnectionHelper().LoadConnection() is SerialPhyConnection serialPhyConn)
        {
          using (var _atFactory = new SdkDeltaFactory(serialPhyConn, true))
          {
            _atFactory.ActionStateEvent += (numberOfItems, events) => AggregatorInterface_CountReset(numberOfItems, events, step);
            _atFactory.ProgressUpdateEvent += (stepCount, stepMax) => AggregatorInterface_StepProgress(stepCount, stepMax, step);

            // Returns the operation status and the downloaded group together.
            var (_statusResult, _atGroupFile) = _atFactory.DownloadAutoTestGroup();

            // Because of &&, SaveToJson runs only when the download succeeded, and the step is OK
            // only if both succeed.
            using (var _jsonFactory = new SdkDeltaJsonFactory())
              step.StepState = GetStepState(_statusResult.IsSuccess && _jsonFactory.SaveToJson(_atGroupFile, DestionationPath).IsSuccess);
          }
        }

      }
      catch (Exception e)
      {
        MLogger.WriteError("Error while downloading ", e);
        step.StepState = StepState.FinishedFailed;
      }
      return step.StepState;
    }

    protected virtual StepState PreveriDovoljenja(IStep step)
    {
      // With licensing disabled the step passes without touching step.StepState.
      if (DealerSpecificProperties.LicensingDisabled)
        return StepState.FinishedOK;

      using (var table = new LicenseTable(FeatureName.AutoSequenceEditor))
      {
        try
        {
          // Checks the license set against the instrument's serial number, profile code and
          // region.
          if (!table.PreveriNaborDovoljenj(InstrumentData.SerialNumber, InstrumentData.ProfileCode, InterlayerUtils.GetInstrumentRegion(InstrumentData)))
            step.StepState = StepState.FinishedNotLicensed;
          else
            step.StepState = StepState.FinishedOK;
        }
        catch (Exception e)
        {
          step.StepState = StepState.FinishedFailed;
          // Only the stack trace is logged, not the exception message.
          MLogger.WriteError(e.StackTrace);
        }

      }
      return step.StepState;
    }

    #endregion

  }
}
