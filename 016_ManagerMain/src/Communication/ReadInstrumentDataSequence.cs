/*
 * Runs three steps in order: a background check that the instrument is ready, a data read shown
 * with a continuous progress display, and a compatibility check; it adds them without first
 * clearing any inherited steps.
 */
using Manager.Main.Autotest;
using Manager.Util;
using IxvoTro.StructureTranslator.Models.Enums;
using ResourceDealer;
using ResourceDealer.Properties;

namespace Manager.Main.Communication
{
    public class ReadInstrumentDataSequence : StepSequence
    {
        public ReadInstrumentDataSequence(string sequenceName)
        {
            this.SequenceName = sequenceName;
            this.steps.Add(this.IsInstrumentReady, StepActionType.BackgroundAction, string.Empty);
            this.steps.Add(this.ReadInstrumentData, Resources.InstrumentChecking, StepControlType.DescriptionWithContProgress, string.Empty);
            this.steps.Add(this.CheckInstrumentCompatibility, StepActionType.BackgroundAction, string.Empty);
        }
    }
}
