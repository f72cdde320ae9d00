/*
 * Maps each ParameterType value to a readable label through an extension method, so callers can
 * write value.ToFormated(); a switch over the three named enum members picks the text.
 */
namespace InterLayer.BaseClasses
{
    /// <summary>
    /// Garbetra specific tools
    /// </summary>
    public static class EnumToString
    {
        /// <summary>
        /// <see cref="ParameterType"/> to human readable string
        /// </summary>
        /// <param name="dataIn"></param>
        /// <returns></returns>
        /// <see cref="ParameterType"/>
        public static string ToFormated(this ParameterType dataIn)
        {
            var returnID = string.Empty;

            switch (dataIn)
            {
                case ParameterType.BaseParameter:
                    returnID = "DataBase parameter";
                    break;
                case ParameterType.MeasurmentParameter:
                    returnID = "Measurment parameter";
                    break;
                case ParameterType.WizardParameter:
                    returnID = "Wizard parameter";
                    break;
                // Any other value, such as (ParameterType)5 cast from an integer, leaves returnID
                // unchanged, so the method returns an empty string.
                default:
                    break;
            }

            return returnID;
        }
    }
}
