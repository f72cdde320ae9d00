using System;
using AppUtility.Licenses;
using Manager.AppUtility;
using Manager.Database.Autotests;
using Manager.Util;
using IxvoTro.StructureTranslator.SdkAggregator;
using ResourceDealer.Properties;

namespace Manager.Main.Communication
{
    /// <summary>
    /// Sends the autotest in autotestTemplate to the instrument, after the instrument is found, read,
    /// and licensed for auto sequences.
    /// </summary>
    public class UploadAutotestSequence : StepSequence
    {
        /// <summary>
        /// The autotest being sent.
        /// </summary>
        protected AutotestTemplate autotestTemplate;

        public UploadAutotestSequence()
        {
            SequenceName = Resources.UploadData;
            this.steps.Add(this.IsInstrumentReady, Resources.InstrumentChecking, StepControlType.Description, string.Empty);
            this.steps.Add(this.ReadInstrumentData, Resources.ReadingInstrumentData, StepControlType.Description, string.Empty);
            this.steps.Add(this.checkUploadSupport, StepActionType.BackgroundAction, string.Empty);
            this.steps.Add(this.PreveriDovoljenja, StepActionType.BackgroundAction, string.Empty);
            this.steps.Add(this.CheckInstrumentCompatibility, StepActionType.BackgroundAction, string.Empty);
            this.steps.Add(this.SendList, Resources.SendingDataToInstrument, StepControlType.DescriptionWithProgressBar, string.Empty);
        }

        /// <summary>
        /// Uploading an auto sequence needs its licence on the connected instrument, unless the dealer
        /// has licensing disabled.
        /// </summary>
        protected virtual StepState PreveriDovoljenja(IStep step)
        {
            if (DealerSpecificProperties.LicensingDisabled)
                return StepState.FinishedOK;

            using (var table = new LicenseTable(FeatureName.AutoSequenceEditor))
            {
                try
                {
                    if (!table.PreveriNaborDovoljenj(InstrumentData.SerialNumber, InstrumentData.ProfileCode, InterlayerUtils.GetInstrumentRegion(InstrumentData)))
                        step.StepState = StepState.FinishedNotLicensed;
                    else
                        step.StepState = StepState.FinishedOK;
                }
                catch (Exception e)
                {
                    step.StepState = StepState.FinishedFailed;
                    MLogger.WriteError(e.StackTrace);
                }
            }
            return step.StepState;
        }

        /// <summary>
        /// The autotest file behind autotestTemplate is sent as it is stored.
        /// </summary>
        protected virtual StepState SendList(IStep step)
        {
            try
            {
                using (var aggregator = new SdkInstrumentAggregatorFactory(CommunicationHelper.GetConnectionHelper(null).LoadConnection(), true))
                {
                    var result = aggregator.UploadAutoSequenceAsync(this.autotestTemplate.FileArchiveInfo.FileInfo).GetAwaiter().GetResult();
                    if (result.IsFailed)
                    {
                        MLogger.WriteError("Communication error --> Status: " + result, true);
                        step.StepState = StepState.FinishedFailed;
                        executionSuccessful = false;
                        return step.StepState;
                    }
                }
                step.StepState = StepState.FinishedOK;
            }
            catch (Exception ex)
            {
                MLogger.WriteError("Error uploading autotest", ex, true);
                step.StepState = StepState.FinishedFailed;
                executionSuccessful = false;
            }
            return step.StepState;
        }
    }
}
