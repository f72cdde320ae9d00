using System;
using AppUtility.Licenses;
using Manager.AppUtility;
using Manager.Util;
using IxvoTro.StructureTranslator.SdkAggregator;
using ResourceDealer.Properties;

namespace Manager.Main.Communication
{
    /// <summary>
    /// Sends the project in DatasourceTV to the instrument, after the instrument is found, read,
    /// and licensed for uploads.
    /// </summary>
    public class UploadSequence : StepSequence
    {
        public UploadSequence()
        {
            SequenceName = Resources.UploadData;
            this.steps.Add(this.IsInstrumentReady, Resources.InstrumentChecking, StepControlType.Description, string.Empty);
            this.steps.Add(this.ReadInstrumentData, Resources.ReadingInstrumentData, StepControlType.Description, string.Empty);
            this.steps.Add(this.checkUploadSupport, StepActionType.BackgroundAction, string.Empty);
            this.steps.Add(this.PreveriDovoljenja, StepActionType.BackgroundAction, string.Empty);
            this.steps.Add(this.CheckRegion, StepActionType.BackgroundAction, string.Empty);
            this.steps.Add(this.CheckInstrumentCompatibility, StepActionType.BackgroundAction, string.Empty);
            this.steps.Add(this.SendList, Resources.SendingDataToInstrument, StepControlType.DescriptionWithProgressBar, string.Empty);
        }

        /// <summary>
        /// Uploading a structure needs its licence on the connected instrument, unless the dealer
        /// has licensing disabled.
        /// </summary>
        protected virtual StepState PreveriDovoljenja(IStep step)
        {
            if (DealerSpecificProperties.LicensingDisabled)
                return StepState.FinishedOK;

            using (var table = new LicenseTable(FeatureName.UploadStructure))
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
        /// The project file behind DatasourceTV is sent as it is stored.
        /// </summary>
        protected virtual StepState SendList(IStep step)
        {
            try
            {
                using (var aggregator = new SdkInstrumentAggregatorFactory(CommunicationHelper.GetConnectionHelper(null).LoadConnection(), true))
                {
                    var result = aggregator.UploadProjectAsync(this.DatasourceTV.FileArchiveInfo.FileInfo).GetAwaiter().GetResult();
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
                MLogger.WriteError("Error uploading data", ex, true);
                step.StepState = StepState.FinishedFailed;
                executionSuccessful = false;
            }
            return step.StepState;
        }
    }
}
