using AppUtility.Licenses;
using Manager.AppUtility;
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
            return CheckUploadLicence(step, FeatureName.UploadStructure);
        }

        /// <summary>
        /// The project file behind DatasourceTV is sent as it is stored.
        /// </summary>
        protected virtual StepState SendList(IStep step)
        {
            return SendFile(step, aggregator => aggregator.UploadProjectAsync(this.DatasourceTV.FileArchiveInfo.FileInfo), "Error uploading data");
        }
    }
}
