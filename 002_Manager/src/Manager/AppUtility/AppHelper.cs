using System.Xml.Linq;
using Manager.Util;
using Manager.Util.Exceptions;
using InterLayer.Common;
using ResourceDealer;

namespace Manager.AppUtility
{
    /// <summary>
    /// Application utility class.
    /// </summary>
    public class AppHelper
    {
        /// <summary>
        /// Create instance of master element Element (Parameter).
        /// </summary>
        /// <param name="parameterId">Parameter id.</param>
        /// <param name="parameterValue">Parameter value.</param>
        /// <returns>Instance of master Element (Parameter).</returns>
        public static XElement CreateParameter(string parameterId, string parameterValue)
        {
            // Builds an element named after MStructure.Parameter that holds the value as text,
            // with the id stored in the attribute named by MStructure.Id.
            XElement newInstance = new XElement(MStructure.Parameter.StringValue, parameterValue);
            newInstance.SetAttributeValue(MStructure.Id.StringValue, parameterId);
            return newInstance;
        }
    }
}
