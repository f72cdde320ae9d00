/*
 * Exports a certificate as the concatenated text of its wizard parameters. Each level extends the
 * dotted prefix held in ExportSettings and passes a new settings object down, so nested lines read
 * "outer.CERT[Id=0012].WizP[Id=0005]...". Parameters can be filtered by a region set in the
 * settings.
 */
using System.Text;
using InterLayer.Certificates;
using InterLayer.Common.CommonSimpleNodes;
using InterLayer.Wizard.WizardParameters;

namespace InterLayer.Overloaders
{
    public static class StructureCertificateToExportHelper
    {
        public static string ToTextStructure(this Certificate cert, ExportSettings expSettings)
        {
            StringBuilder sBuilder = new StringBuilder();
            // Certificate and parameter ids are padded to four digits, unlike the three digits
            // used for measurements.
            string leadStr = string.Format("CERT[Id={0:D4}]", cert.Id);
            if (!string.IsNullOrEmpty(expSettings.LeadStr))
            {
                leadStr = expSettings.LeadStr + "." + leadStr;
            }

            // The extended prefix is carried in a new ExportSettings built from the incoming one,
            // so every parameter line starts with the certificate prefix.
            ExportSettings expSettingsSubs = new ExportSettings(expSettings) { LeadStr = leadStr };
            foreach (var wParameter in cert.WizardParameters)
            {
                sBuilder.Append(wParameter.ToTextStructure(expSettingsSubs));
            }
            return sBuilder.ToString();
        }

        public static string ToTextStructure(this WizardParameter wizParameter, ExportSettings expSettings)
        {
            StringBuilder sBuilder = new StringBuilder();
            string leadStr = string.Format("WizP[Id={0:D4}]", wizParameter.Id);
            if (!string.IsNullOrEmpty(expSettings.LeadStr))
            {
                leadStr = expSettings.LeadStr + "." + leadStr;
            }

            ExportSettings expSettingsSubs = new ExportSettings(expSettings) { LeadStr = leadStr };
            // With no InRegion filter, every parameter is written. Otherwise a parameter is
            // skipped unless its regions contain the filter region, and a skipped parameter
            // contributes an empty string.
            if (expSettings.InRegion == null)
            {
                sBuilder.Append(wizParameter.ToTextStructure("WP", expSettingsSubs));
            }
            else if (wizParameter.InRegions.ContainsRegions(expSettings.InRegion))
            {
                sBuilder.Append(wizParameter.ToTextStructure("WP", expSettingsSubs));
            }
            return sBuilder.ToString();
        }

    }
}
