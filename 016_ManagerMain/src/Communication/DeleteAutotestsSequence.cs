/*
 * Builds and runs a step sequence that deletes autotest directories from an instrument. The
 * constructor copies the given storage blocks and queues the instrument check, the data read and
 * the compatibility check. It then adds one delete step per block and a final step. A dictionary
 * ties each delete step to its block so DeleteAutotest knows which directory to remove. Each
 * delete opens its own connection through CommunicationHelper, forwards aggregator progress to the
 * step, and records returned statuses in Status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AppUtility;
using AppUtility.Licenses;
using Common;
using Ion.Tools.Status;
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
  public class DeleteAutotestsSequence : StepSequence, IStepSequenceErrorInfo
  {
    private readonly List<StorageBlock> storageBlock;
    /// <summary>
    /// Filled in the constructor: the key is the step just appended and the value is the block that
    /// step deletes.
    /// </summary>
    private readonly Dictionary<IStep, StorageBlock> storageGroupByStep = new Dictionary<IStep, StorageBlock>();

    public DeleteAutotestsSequence(IEnumerable<StorageBlock> _storageBlock)
    {
      if (_storageBlock == null) throw new ArgumentNullException("_storageBlock");

      // Copied into a list so the input is enumerated once and later changes to it do not alter
      // the queued steps.
      storageBlock = new List<StorageBlock>(_storageBlock);

      // Empty input is rejected, because a sequence with only check and finish steps would delete
      // nothing.
      if (!storageBlock.Any()) throw new ArgumentOutOfRangeException("_storageBlock", "Sequence does not define any files");
      steps.Clear();
      steps.Add(IsInstrumentReady, Resources.InstrumentChecking, StepControlType.Description, "");
      steps.Add(ReadInstrumentData, Resources.ReadingInstrumentData, StepControlType.Description, "");
      steps.Add(CheckInstrumentCompatibility, StepActionType.BackgroundAction, "");
      foreach (var block in storageBlock)
      {
        var desc = $"{block.Model.Name}";
        steps.Add(DeleteAutotest, Resources.Deleting, StepControlType.DescriptionWithProgressBar, desc);
        // steps.Last() is the delete step added on the previous line, so each block maps to
        // exactly its own step.
        storageGroupByStep[steps.Last()] = block;
      }
      steps.Add(Finish, StepActionType.BackgroundAction, "");
    }

    #region Steps
    protected StepState DeleteAutotest(IStep step)
    {
      // When instrument data is missing or belongs to an old-generation instrument, nothing is
      // deleted and the step's current state is returned unchanged.
      if (InstrumentData != null && !InstrumentData.IsOldGenerationInstrument())
      {
        try
        {
          step.StepState = StepState.FinishedOK;
          
          using (var _aggregator = new SdkInstrumentAggregatorFactory(CommunicationHelper.GetConnectionHelper().LoadConnection(), true))
          {
            _aggregator.ActionStateEvent += (actionEnumActions, actionState) => AggregatorInterface_CountReset(actionEnumActions, actionState, step);
            _aggregator.ProgressUpdateEvent += (stepCount, stepMax) => AggregatorInterface_StepProgress(stepCount, stepMax, step);

            // Removes the block's full directory path together with its content.
            var hippoOperationStatusList = _aggregator.DeleteDirectoryAndContent(storageGroupByStep[step].Model.FullName);

            if (hippoOperationStatusList.GeneralStatus == Ion.Tools.Status.IonOperationStatus.Failed)
            {
              MLogger.WriteError(new global::Common.ErrorHandlerHelper(hippoOperationStatusList).ErrorBuilder.ToString());
              Status.AddRange(hippoOperationStatusList);
              step.StepState = StepState.FinishedFailed;
            }
            else
            {
              // Statuses are added to Status only when the overall result is Successful; any other
              // non-failed result still marks the step OK.
              if (hippoOperationStatusList.GeneralStatus == Ion.Tools.Status.IonOperationStatus.Successful)
                Status.AddRange(hippoOperationStatusList);
              step.StepState = StepState.FinishedOK;
            }
          }
        }
        catch (Exception ex)
        {
          MLogger.WriteError(ex.ToString());
          step.StepState = StepState.FinishedFailed;
          
        }
      }
      return step.StepState;
    }

    private StepState Finish(IStep step)
    {
      step.StepState = StepState.FinishedOK;
      return step.StepState;
    }
    #endregion /** Steps **/

    #region IStepSequenceErrorInfo Implementation
    void IStepSequenceErrorInfo.SetErrorText(IStep step, string error)
    {
      storageGroupByStep.ContainsKey(step);
    }
    #endregion
  }
}
