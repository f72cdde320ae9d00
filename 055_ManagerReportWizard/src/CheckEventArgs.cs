using System;
using Reports.Interfaces;
using Manager.Database.Interfaces;

namespace Manager.ReportWizard
{
    /// <summary>
    /// Event data that carries the wizard form the event refers to.
    /// </summary>
    public class CheckEventArgs : EventArgs
    {
        /// <summary>
        /// Referenz auf das ReportWizardForm.
        /// </summary>
        public ReportWizardForm Form { get; set; }
    }
}
