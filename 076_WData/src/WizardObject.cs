using WData.Interfaces;

namespace WData
{
    /// <summary>
    /// Wizard object for cloning the wizard data
    /// </summary>
    public class WizardObject
    {
        private IWizardObject wo;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="iwo"></param>
        public WizardObject(IWizardObject iwo)
        {
            wo = iwo;
        }
        /// <summary>
        /// Method to get instance of the Wizardobject
        /// </summary>
        /// <returns></returns>
        internal IWizardObject GetInstance()
        {
            if (wo is WizardStructureObject)
            {
                return new WizardStructureObject(wo as WizardStructureObject);
            }
            if (wo is WizardPATObject)
            {
                return new WizardPATObject(wo as WizardPATObject);
            }
            throw new System.NotSupportedException("Type is not supported");
        }
    }
}
