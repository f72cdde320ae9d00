/*
 * Resolves a firmware profile code for one instrument, picks a matching feature set and saves a
 * generated key for it. The profile code comes from the instrument or, when that is empty, from a
 * selection dialog. A license lookup on the serial number decides which feature set type is
 * searched. setFWProfilCode runs these steps in order and returns the instrument's region.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Manager.AppUtility;
using InterLayer.Instruments;
using AppUtility.Licenses;
using Manager.Forms;
using Manager.Util;
using InterLayer;
using static InterLayer.InterLayer;
using static AppUtility.Licenses.FeatureSetEnums;
using IxvoTro.BaseStructures;
using InterLayer.BaseClasses.Regions;

namespace CommonControls.Helpers
{
    public class IzdelovalecFWProfil :IDisposable
    {
        public StructureInstrument InstInfo
        {
            get;
            set;
        }
 
        public void Dispose()
    {
    }
        public IzdelovalecFWProfil(StructureInstrument instInfo)
        {
            InstInfo = instInfo;
        }
    
        /// <summary>
        /// profilCode is set before any licensing work; the key is saved only when a feature set is
        /// found, otherwise a NullReferenceException is thrown.
        /// </summary>
        public SimpleRegion setFWProfilCode(out string profilCode)
        {


            if (!string.IsNullOrEmpty(InstInfo.ProfileCode))
            {
                profilCode = InstInfo.ProfileCode;
            }
            else
            {

               using (SelectFWProfilForm formScope = new SelectFWProfilForm(InstInfo))
                {
                    formScope.ShowDialog();
                    profilCode = formScope.ProfilCode;
                }
            }

            string msg;
            bool euroLinkProLicenseFound = PomocnikZaDovoljenja.TryToFindEuroLinkProLicense(InstInfo.SerialNumber, out msg);

            FeatureSet featureSet = getFeatureSet(profilCode, euroLinkProLicenseFound);

            if ((object)featureSet == null)
            {
                throw new NullReferenceException("featureSEt is null");
            }

            PomocnikZaDovoljenja.KreirajKljucInShrani(InstInfo.SerialNumber, profilCode,featureSet);

            return InstInfo.InstrumentRegion;

        }

        private FeatureSet getFeatureSet(string profilCode, bool euroLinkProLicensedFound)
        {
     
            InstrumentProfile instrument=InterLayer.InterLayer.IntLayer.InstrumentProfiles.GetByCode(profilCode);
       
          
            // A found license restricts the search to EuroLink sets; without one, EuroLinkStd sets
            // are searched.
            var featureType = euroLinkProLicensedFound ? FeatureSetType.EuroLink : FeatureSetType.EuroLinkStd;
          
            using (var FeatureSetList = new Manager.AppUtility.Licenses.FeatureSetList())
            {

                // Only the profile's first region is compared against each set's old region masks,
                // so InRegions needs at least one entry.
                var fillteredSet = FeatureSetList.ListFeatureSet.Where(x => (x.SetType == featureType)
                    && (x.OldRegionScopeMasks.Contains(RegionHelper.GetRegionValue(instrument.InRegions[0]))));


                // Two or more matches let the user choose, exactly one is returned directly, and
                // none logs an error and returns null.
                if(fillteredSet.Count()> 1)
                {
                    return ShowSWSetSelector(fillteredSet);
                }

                if (fillteredSet.Count() ==1)
                {
                    return fillteredSet.First();
                }


                MLogger.WriteError("Error while getting featureSetList");
                return null;
            }

        }

        private FeatureSet ShowSWSetSelector(IEnumerable<FeatureSet> features)
        {
           
                // Returns whatever feature set the dialog holds once it closes.
                using (SelectSWSetForm formScope = new SelectSWSetForm(InstInfo, features))
                {
                    formScope.ShowDialog();
                    return formScope.SelectedFeatureSet;
                }

        }
    }
}
