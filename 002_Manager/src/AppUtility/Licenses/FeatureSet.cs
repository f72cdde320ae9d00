/*
 * Describes what one license profile grants: its profile, its set type, the profile code that keys
 * are matched against, its feature list and the certificates it supports. LicenseCollection picks
 * the set whose ProfilCode equals characters 5 to 8 of a dash-free key. Each LicenseKey keeps a
 * reference to the set it was matched to.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace AppUtility.Licenses
{
    public class FeatureSet : IDisposable
    {
        List<int> supportedCertificatesIds = new List<int>();
        /// <summary>
        /// Pairs of certificate id and culture. LicenseTable allows a report only when one entry
        /// matches both the requested id and the requested culture.
        /// </summary>
        List<Tuple<int, CultureInfo>> supportedCertificateNames = new List<Tuple<int, CultureInfo>>();
        List<int> oldRegionScopeMasks = new List<int>();

        string name;
        string profilCode;
        FeatureSetEnums.FeatureSetType setType;
        FeatureSetEnums.FeatureSetProfil profil;

        Features features;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public string ProfilCode
        {
            get { return profilCode; }
            set { profilCode = value; }
        }
        public FeatureSetEnums.FeatureSetType SetType
        {
            get { return setType; }
            set { setType = value; }
        }
        public FeatureSetEnums.FeatureSetProfil Profil
        {
            get { return profil; }
            set { profil = value; }
        }

        public Features Features
        {
            get { return features; }
            set { features = value; }
        }

        public List<int> SupportedCertificatesIds
        {
            get { return supportedCertificatesIds; }
            set { supportedCertificatesIds = value; }
        }

        public List<Tuple<int, CultureInfo>> SupportedCertificateNames
        {
            get { return supportedCertificateNames; }
            set { supportedCertificateNames = value; }
        }

        public List<int> OldRegionScopeMasks
        {
            get
            {
                return oldRegionScopeMasks;
            }

            set
            {
                oldRegionScopeMasks = value;
            }
        }

        /// <summary>
        /// The features list is created here, so it is non-null after either constructor. The other
        /// collections are created where they are declared.
        /// </summary>
        public FeatureSet()
        {
            features = new Features();
        }
        public FeatureSet(FeatureSetEnums.FeatureSetProfil featureSetProfil, FeatureSetEnums.FeatureSetType featureSetType) : this()
        {
            this.profil = featureSetProfil;
            this.setType = featureSetType;
        }

        /// <summary>
        /// Empties only the certificate id list and the old region scope masks. Features and
        /// SupportedCertificateNames keep their contents.
        /// </summary>
        public void Dispose()
        {
            this.SupportedCertificatesIds.Clear();
            this.OldRegionScopeMasks.Clear();
        }
    }
}
