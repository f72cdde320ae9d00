using AppUtility.Licenses;
using Manager.AppUtility;
using Manager.Database.Autotests;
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
            return CheckUploadLicence(step, FeatureName.AutoSequenceEditor);
        }

        /// <summary>
        /// The autotest file behind autotestTemplate is sent as it is stored.
        /// </summary>
        protected virtual StepState SendList(IStep step)
        {
            return SendFile(step, aggregator => aggregator.UploadAutoSequenceAsync(this.autotestTemplate.FileArchiveInfo.FileInfo), "Error uploading autotest");
        }
    }
}
