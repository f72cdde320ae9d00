/*
 * Turns a stored parameter value into display text according to the parameter's value data type.
 */
using InterLayer.Wizard.WizardParameters;
using System;

namespace Reports.Helper
{
    public class WizardParameterValueFactory : IDisposable
    {
        WizardParameter wizardParameter;
        private string propertyValue;

        public WizardParameterValueFactory(WizardParameter wizardParameter, string propertyValue)
        {
            this.wizardParameter = wizardParameter;
                this.propertyValue = propertyValue;
        }
        /// <summary>
        /// For radio-button and checkbox booleans, any non-empty value gives "True" and a null or
        /// empty value gives "". Every other type goes through DataConverter.ConvertStoredValue.
        /// </summary>
        public string GetPropertyValue()
        {
            
            string returnText = "";

            switch (wizardParameter.ValueDataType.Id)
            {
                case (int)WData.ClassIds.DataTypeIds.ValueDataTypeID.BooleanRadiobutton:
            case (int)WData.ClassIds.DataTypeIds.ValueDataTypeID.BooleanCheckbox:
                
                if (!string.IsNullOrEmpty(propertyValue)) {
                            returnText = true.ToString();
                }
                break;
            default:
                
                returnText = WData.DataConverter.ConvertStoredValue(wizardParameter, propertyValue);
                break;
            }

            return returnText;

        }
        #region IDisposable Support
        private bool disposedValue = false;

        /// <summary>
        /// Only sets the flag; no resources are released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                disposedValue = true;
            }
        }


        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
}
