/*
 * Nested enums for a feature set's tier, its regional profile and a Feature's Allow or Denied
 * mode.
 */
namespace AppUtility.Licenses
{
    public class FeatureSetEnums
    {
        public enum FeatureSetType { Demo, Basic, Pro, Enterprise, FeatureReady }
        public enum FeatureSetProfil { Demo, UK, UK_NICEIC, EU, ZALVITRO, HUN, FIN, DEU, SLO, CH, AUT, POL, CZE, SVK, PRT, RENBERIA,GRC,ESP,CHL }
        public enum Mode { Allow, Denied }
    }
}
