/*
 * Builds and holds the catalogue of feature sets that licenses can grant. The constructor calls
 * LoadFeatureSetList, which puts a single set built by createCAPROSet into a fresh list; each set
 * carries a profile code, features with an allow mode, the certificate ids it supports and the
 * cultures each certificate is offered in. ListFeatureSet exposes that same list object, and
 * Dispose empties it in place, so any caller still holding the reference sees it cleared. The
 * nested Certificate class names some of the certificate ids.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using AppUtility.Licenses;

namespace Manager.AppUtility.Licenses
{
    public class FeatureSetList : IDisposable
    {
        /// <summary>
        /// Backing store for ListFeatureSet; non-null after construction unless a caller assigns
        /// null through the setter.
        /// </summary>
        private List<FeatureSet> featureSetList;

        /// <summary>
        /// Allocates a new list rather than adding to the old one, so calling it again would not
        /// duplicate sets.
        /// </summary>
        private void LoadFeatureSetList()
        {
            featureSetList = new List<FeatureSet>();

            featureSetList.Add(createCAPROSet());
        }

        /// <summary>
        /// The five features DownloadStructure, UploadStructure, DataImport_Export, Reporting and
        /// AutoSequenceEditor are each added five times, once per second constructor argument 4000,
        /// 1000, 3000, 5000 and 2000, all with Mode.Allow, giving 25 entries; a lookup by feature
        /// name alone would match five entries per feature.
        /// </summary>
        private FeatureSet createCAPROSet()
        {
            FeatureSet set = new FeatureSet(FeatureSetEnums.FeatureSetProfil.UK, FeatureSetEnums.FeatureSetType.Pro);

            set.Name = "CA PRO";
            set.ProfilCode = "LINK";

            // The values come in blocks of five features each; keep all five features together
            // when adding another value.
            set.Features.Add(new Feature(FeatureName.DownloadStructure, 4000)
            {
                FeatureMode = FeatureSetEnums.Mode.Allow
            });

            set.Features.Add(new Feature(FeatureName.UploadStructure, 4000)
            {
                FeatureMode = FeatureSetEnums.Mode.Allow
            });

            set.Features.Add(new Feature(FeatureName.DataImport_Export, 4000)
            {
                FeatureMode = FeatureSetEnums.Mode.Allow
            });

            set.Features.Add(new Feature(FeatureName.Reporting, 4000)
            {
                FeatureMode = FeatureSetEnums.Mode.Allow
            });

            set.Features.Add(new Feature(FeatureName.AutoSequenceEditor, 4000)
            {
                FeatureMode = FeatureSetEnums.Mode.Allow
            });


            set.Features.Add(new Feature(FeatureName.DownloadStructure, 1000)
            {
                FeatureMode = FeatureSetEnums.Mode.Allow
            });

            set.Features.Add(new Feature(FeatureName.UploadStructure, 1000)
            {
                FeatureMode = FeatureSetEnums.Mode.Allow
            });

            set.Features.Add(new Feature(FeatureName.DataImport_Export, 1000)
            {
                FeatureMode = FeatureSetEnums.Mode.Allow
            });

            set.Features.Add(new Feature(FeatureName.Reporting, 1000)
            {
                FeatureMode = FeatureSetEnums.Mode.Allow
            });

            set.Features.Add(new Feature(FeatureName.AutoSequenceEditor, 1000)
            {
                FeatureMode = FeatureSetEnums.Mode.Allow
            });


            set.Features.Add(new Feature(FeatureName.DownloadStructure, 3000)
            {
                FeatureMode = FeatureSetEnums.Mode.Allow
            });

            set.Features.Add(new Feature(FeatureName.UploadStructure, 3000)
            {
                FeatureMode = FeatureSetEnums.Mode.Allow
            });

            set.Features.Add(new Feature(FeatureName.DataImport_Export, 3000)
            {
                FeatureMode = FeatureSetEnums.Mode.Allow
            });

            set.Features.Add(new Feature(FeatureName.Reporting, 3000)
            {
                FeatureMode = FeatureSetEnums.Mode.Allow
            });

            set.Features.Add(new Feature(FeatureName.AutoSequenceEditor, 3000)
            {
                FeatureMode = FeatureSetEnums.Mode.Allow
            });


            set.Features.Add(new Feature(FeatureName.DownloadStructure, 5000)
            {
                FeatureMode = FeatureSetEnums.Mode.Allow
            });

            set.Features.Add(new Feature(FeatureName.UploadStructure, 5000)
            {
                FeatureMode = FeatureSetEnums.Mode.Allow
            });

            set.Features.Add(new Feature(FeatureName.DataImport_Export, 5000)
            {
                FeatureMode = FeatureSetEnums.Mode.Allow
            });

            set.Features.Add(new Feature(FeatureName.Reporting, 5000)
            {
                FeatureMode = FeatureSetEnums.Mode.Allow
            });

            set.Features.Add(new Feature(FeatureName.AutoSequenceEditor, 5000)
            {
                FeatureMode = FeatureSetEnums.Mode.Allow
            });


            set.Features.Add(new Feature(FeatureName.DownloadStructure, 2000)
            {
                FeatureMode = FeatureSetEnums.Mode.Allow
            });

            set.Features.Add(new Feature(FeatureName.UploadStructure, 2000)
            {
                FeatureMode = FeatureSetEnums.Mode.Allow
            });

            set.Features.Add(new Feature(FeatureName.DataImport_Export, 2000)
            {
                FeatureMode = FeatureSetEnums.Mode.Allow
            });

            set.Features.Add(new Feature(FeatureName.Reporting, 2000)
            {
                FeatureMode = FeatureSetEnums.Mode.Allow
            });

            set.Features.Add(new Feature(FeatureName.AutoSequenceEditor, 2000)
            {
                FeatureMode = FeatureSetEnums.Mode.Allow
            });

            // Every one of these ten ids also appears in SupportedCertificateNames below; keep the
            // two lists in step when adding an id.
            set.SupportedCertificatesIds.AddRange(new int[] { 43, 44, 45, 46, 47, 48, 52, 53, 54, 55 });

            // Each tuple pairs a certificate id with one culture, so an id repeats once per
            // culture: 43 to 47 only in en-GB, 48, 52, 54 and 55 in en-GB, de-DE, fr-FR and it-IT,
            // and 53 additionally in pt-PT, 26 tuples in all.
            set.SupportedCertificateNames.AddRange(
                new List<Tuple<int, CultureInfo>>
                {
                    new Tuple<int, CultureInfo>(43, new CultureInfo("en-GB")),
                    new Tuple<int, CultureInfo>(44, new CultureInfo("en-GB")),
                    new Tuple<int, CultureInfo>(45, new CultureInfo("en-GB")),
                    new Tuple<int, CultureInfo>(46, new CultureInfo("en-GB")),
                    new Tuple<int, CultureInfo>(47, new CultureInfo("en-GB")),
                    //EVSE
                    new Tuple<int, CultureInfo>(52, new CultureInfo("en-GB")),
                    new Tuple<int, CultureInfo>(52, new CultureInfo("de-DE")),
                    new Tuple<int, CultureInfo>(52, new CultureInfo("fr-FR")),
                    new Tuple<int, CultureInfo>(52, new CultureInfo("it-IT")),
                    //EETR_PRO
                    new Tuple<int, CultureInfo>(48, new CultureInfo("en-GB")),
                    new Tuple<int, CultureInfo>(48, new CultureInfo("de-DE")),
                    new Tuple<int, CultureInfo>(48, new CultureInfo("fr-FR")),
                    new Tuple<int, CultureInfo>(48, new CultureInfo("it-IT")),
                    //MACHINE
                    new Tuple<int, CultureInfo>(53, new CultureInfo("en-GB")),
                    new Tuple<int, CultureInfo>(53, new CultureInfo("de-DE")),
                    new Tuple<int, CultureInfo>(53, new CultureInfo("fr-FR")),
                    new Tuple<int, CultureInfo>(53, new CultureInfo("it-IT")),
                    new Tuple<int, CultureInfo>(53, new CultureInfo("pt-PT")),
                    //EETR_FD_Single
                    new Tuple<int, CultureInfo>(54, new CultureInfo("en-GB")),
                    new Tuple<int, CultureInfo>(54, new CultureInfo("de-DE")),
                    new Tuple<int, CultureInfo>(54, new CultureInfo("fr-FR")),
                    new Tuple<int, CultureInfo>(54, new CultureInfo("it-IT")),
                    //EETR_Single
                    new Tuple<int, CultureInfo>(55, new CultureInfo("en-GB")),
                    new Tuple<int, CultureInfo>(55, new CultureInfo("de-DE")),
                    new Tuple<int, CultureInfo>(55, new CultureInfo("fr-FR")),
                    new Tuple<int, CultureInfo>(55, new CultureInfo("it-IT")),
                }
            );


            return set;
        }
        
        /// <summary>
        /// Fills the list at once, so ListFeatureSet is usable without a separate load call.
        /// </summary>
        public FeatureSetList()
        {
            LoadFeatureSetList();
        }

        /// <summary>
        /// The getter returns the live list, not a copy, so changes through it affect this
        /// instance; the setter replaces it without checks.
        /// </summary>
        public List<FeatureSet> ListFeatureSet
        {
            get { return this.featureSetList; }
            set { featureSetList = value; }
        }

        /// <summary>
        /// Clears rather than nulls the list, so ListFeatureSet still returns an empty list
        /// afterwards; a null assigned through the setter would make this throw.
        /// </summary>
        public void Dispose()
        {
            featureSetList.Clear();
        }


        /// <summary>
        /// Builds a Basic set with the same five allowed features, each added once with the value
        /// 8000, and with no certificate ids or certificate names.
        /// </summary>
        private FeatureSet CreateRenberia_BASICSet()
        {
            FeatureSet set = new FeatureSet(FeatureSetEnums.FeatureSetProfil.RENBERIA, FeatureSetEnums.FeatureSetType.Basic);

            set.Name = "RENBERIA Basic";
            set.ProfilCode = "BAMB";

            set.Features.Add(new Feature(FeatureName.DownloadStructure, 8000)
            {
                FeatureMode = FeatureSetEnums.Mode.Allow
            });

            set.Features.Add(new Feature(FeatureName.UploadStructure, 8000)
            {
                FeatureMode = FeatureSetEnums.Mode.Allow
            });

            set.Features.Add(new Feature(FeatureName.DataImport_Export, 8000)
            {
                FeatureMode = FeatureSetEnums.Mode.Allow
            });

            set.Features.Add(new Feature(FeatureName.Reporting, 8000)
            {
                FeatureMode = FeatureSetEnums.Mode.Allow
            });

            set.Features.Add(new Feature(FeatureName.AutoSequenceEditor, 8000)
            {
                FeatureMode = FeatureSetEnums.Mode.Allow
            });

            set.SupportedCertificatesIds.AddRange(new int[] { });


            return set;
        }

        /// <summary>
        /// 48 and 52 to 55 match ids in the CA PRO set, while 41, 42, 51, 61 and 64 appear in no
        /// set built here.
        /// </summary>
        public static class Certificate
        {
            public const int IEC_HD_60364_6 = 41;
            public const int OVE_E_8001_ZVEH = 42;
            public const int EETR_PRO = 48;
            public const int LPS_MPE_EXZONE = 51;
            public const int EVSE = 52;
            public const int MACHINE = 53;
            public const int EETR_FD_Single = 54;
            public const int EETR_Single = 55;

            public const int EquipmentReport = 61;
            public const int EETR_INST = 64;
        }
    }
}
