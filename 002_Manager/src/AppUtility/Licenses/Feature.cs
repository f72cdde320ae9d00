/*
 * Pairs a FeatureName with a region scope id and an Allow or Denied mode. FeatureSet keeps a list
 * of these, and LicenseTable counts an entry only when its name, its region id and the Allow mode
 * all match.
 */
namespace AppUtility.Licenses
{
    public class Feature
    {
        FeatureName featureName;
        int regionScpoeId;
        FeatureSetEnums.Mode featureMode;

        public FeatureName FeatureName
        {
            get { return featureName; }
            set { featureName = value; }
        }

        public int RegionScopeId
        {
            get { return regionScpoeId; }
            set { regionScpoeId = value; }
        }
        
        public FeatureSetEnums.Mode FeatureMode
        {
            get { return featureMode; }
            set { featureMode = value; }
        }

        public Feature() { }
        /// <summary>
        /// FeatureMode is not set here, so it keeps its default, Allow, which is the first Mode
        /// member.
        /// </summary>
        public Feature(FeatureName featureName, int scopeid) : this()
        {
            this.featureName = featureName;
            this.regionScpoeId = scopeid;
        }

    }
}
