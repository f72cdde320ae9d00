/*
 * Switches deciding which context values are attached to log events: machine name, user name,
 * process, thread and application stage. Each flag starts true, and EnableAll or DisableAll sets
 * all five at once; single flags can be changed afterwards through their setters.
 */
namespace Ion.Tools.IonLogger.Config
{
    public class EnrichmentEnablers
    {
        public void EnableAll()
        {
            this.EnableEnvMachineName = true;
            this.EnableEnvUserName = true;
            this.EnableEnvProcess = true;
            this.EnableEnvThread = true;
            this.EnableAppStageEnrichment = true;
        }

        public void DisableAll()
        {
            this.EnableEnvMachineName = false;
            this.EnableEnvUserName = false;
            this.EnableEnvProcess = false;
            this.EnableEnvThread = false;
            this.EnableAppStageEnrichment = false;
        }

        public bool EnableEnvMachineName { get; set; } = true;
        public bool EnableEnvUserName { get; set; } = true;
        public bool EnableEnvProcess { get; set; } = true;
        public bool EnableEnvThread { get; set; } = true;

        public bool EnableAppStageEnrichment { get; set; } = true;
    }
}
