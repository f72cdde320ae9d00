/*
 * Renders profile parameters as text, tagging each with "ProfP" through the parameter's
 * settings-based ToTextStructure. The list overload orders parameters by their Id and concatenates
 * the results.
 */
using System.Linq;
using System.Text;
using InterLayer.BaseClasses;
using InterLayer.Common;
using InterLayer.DBParameters.DataSets.ProfileParameters;

namespace InterLayer.Overloaders
{
    public static class ProfileParameterHolderToTextExtender
    {
        public static string ToTextStructure(this ProfileParameterList profileParameters, bool includeCaption = true, string leadStr = null)
        {
            StringBuilder strBuilder = new StringBuilder();
            foreach (var parameterHolder in profileParameters.OrderBy(x => x.ModifiedHolderObject.Id))
            {
                strBuilder.Append(parameterHolder.ModifiedHolderObject.ToTextStructure(includeCaption, leadStr));
            }

            return strBuilder.ToString();
        }

        public static string ToTextStructure(this ProfileParameter profileParam, bool includeCaption = true, string leadStr = null)
        {
            var strBuilder = new StringBuilder();
            // Wraps the plain caption flag and lead string into ExportSettings so callers without
            // a settings object can use the shared renderer; leadStr defaults to null.
            var settings = new ExportSettings() { LeadStr = leadStr, IncludeCaption = includeCaption };
            strBuilder.Append(profileParam.ToTextStructure("ProfP", settings));
            return strBuilder.ToString();
        }
    }
}
