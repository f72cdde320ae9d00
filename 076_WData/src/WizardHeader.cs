/*
 * Holds the certificate header values a wizard is saved with; the copy constructor takes over
 * every property except the creation date, which it sets to the current local time.
 */
using Manager.Util;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace WData
{
    public class WizardHeader
    {
        public WizardHeader()
        {

        }

        public WizardHeader(WizardHeader wizardHeader)
        {
            this.CertificateName = wizardHeader.CertificateName;
            this.CertificateId = wizardHeader.CertificateId;
            this.CertificateCreatorId = wizardHeader.CertificateCreatorId;
            this.CreationDate = DateTime.Now;
            this.DatabaseVersion = wizardHeader.DatabaseVersion;
            this.WizardVersion = wizardHeader.WizardVersion;
            this.CertificateVersion = wizardHeader.CertificateVersion;
            this.CertificateCulture = wizardHeader.CertificateCulture;

        }

        public string CertificateName { get; set; }
        public int CertificateId { get; set; }
        /// <summary>
        /// Starts as an empty list; the copy constructor assigns the same list instance, so both
        /// headers then share one list.
        /// </summary>
        public List<string> CertificateCreatorId { get; set; } = new List<string>();
        public string WizardVersion { get; set; }
        public string DatabaseVersion { get; set; }
        public DateTime? CreationDate { get; set; }
        public string CertificateVersion { get; set; }
        public CultureInfo CertificateCulture { get; set; }

    }
}
