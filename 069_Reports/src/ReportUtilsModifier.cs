/*
 * Fills a wizard object's stored data from default values, driven by the controls on a
 * CertificatePage. Every control that passes the name and Tag filter is handled the same way. The
 * first ';'-separated part of its Tag is the wizard parameter id. A StoredData is built from that
 * parameter's default values according to its value type, then appended to the wizard object's
 * stored data list.
 */
using System;
using System.Linq;
using System.Text;
using InterLayer.Core;
using System.Windows.Forms;
using WData;
using WData.Interfaces;
using Reports;
using InterLayer.Wizard.WizardParameters;
using DevExpress.XtraEditors;
using Reports.Interfaces;

namespace Reports
{
    public class ReportUtilsModifier : IDisposable
    {
        private string[] tagAttributes;
        private IReportPlugin ireport;

        private WData.Interfaces.IWizardObject wizardStructureObject;

        private CertificatePage page;

        /// <summary>
        /// The page supplies the controls, the wizard object receives the data, and the plugin's
        /// certificate definition supplies the parameters.
        /// </summary>
        public ReportUtilsModifier(CertificatePage _page, WData.Interfaces.IWizardObject _wizardStructureObject, IReportPlugin _ireport)
        {
            page = _page;
            wizardStructureObject = _wizardStructureObject;
            ireport = _ireport;
        }

        public void Dispose()
        {
        }

        public void FillWizardDataWithDefaultValues()
        {
            StoredData storedData = null;

            foreach (Control item in page.Controls)
            {
                // Controls named "_", "bt_" or "t_" are skipped unless they start with "_pict";
                // any name containing "signature" is always skipped, and an empty Tag is skipped
                // only for non-"_pict" controls, while a missing Tag is always skipped.
                if (((!item.Name.StartsWith("_") && !item.Name.StartsWith("bt_") && !item.Name.StartsWith("t_") && !string.IsNullOrEmpty((string)item.Tag)) || (item.Name.StartsWith("_pict") && item.Tag != null)) && !item.Name.ToLower().Contains("signature"))
                {
                    // Only the first Tag segment is used, compared as a string with each
                    // parameter's and stored entry's id.
                    tagAttributes = ((string)item.Tag).Split(';');
                    WizardParameter wizardparameter = ireport.CertificateDefinition.WizardParameters.FirstOrDefault(p => p.Id.ToString().Equals(tagAttributes[0]));
                    storedData = wizardStructureObject.WizardObjectData.WizardStoredData.FirstOrDefault(o => o.WizardParameterId.ToString().Equals(tagAttributes[0]));

                    string output = null;
                    int tmpcnt = 0;

                    // With no defaults, the else branch still stores an entry for this parameter
                    // with a null value.
                    if (wizardparameter.DefaultValues.Count > 0)
                    {
                        if (wizardparameter.ValueDataType.Id == (int)Ml2.Val.ValueType.Simple)
                        {
                            // For simple values, a default with multiline text wins; the first
                            // such default is stored as is.
                            if (wizardparameter.DefaultValues.Where(x => x.MultilineStringData != null).Count() > 0)
                            {
                                storedData = new StoredData(wizardparameter.Id, wizardparameter.DefaultValues.FirstOrDefault(x => x.MultilineStringData != null).MultilineStringData);
                            }
                            else if (wizardparameter.DefaultValues.Count > 1)
                            {
                                // The loop counts over DefaultValues and joins each
                                // default's KeyStringName.
                                foreach (var item1 in wizardparameter.DefaultValues)
                                {
                                    output += wizardparameter.DefaultValues[tmpcnt].KeyStringName;
                                    // No separator follows the last entry, so defaults A, B, C
                                    // become "A\nB\nC".
                                    if (tmpcnt < wizardparameter.DefaultValues.Count - 1)
                                    {
                                        output += "\n";
                                    }
                                    tmpcnt++;
                                }
                                storedData = new StoredData(wizardparameter.Id, output);
                            }
                            else
                            {
                                // With exactly one default, its KeyStringName is stored directly.
                                storedData = new StoredData(wizardparameter.Id, wizardparameter.DefaultValues.FirstOrDefault().KeyStringName);
                            }
                        }
                        else if (wizardparameter.ValueDataType.Id == (int)Ml2.Val.ValueType.ProtocolHierarchy)
                        {
                            // For protocol hierarchies, "ApplyForReport_%" is removed from the
                            // key, and the rest is looked up as a resource string. A null report
                            // culture makes ResourceManager use the current UI culture. A missing
                            // key yields null.
                            storedData = new StoredData(wizardparameter.Id, ResourceDealer.Properties.Resources.ResourceManager.GetString(wizardparameter.DefaultValues.FirstOrDefault().KeyStringName.Replace("ApplyForReport_%", ""), ireport.MlReport?.CultureInfo));
                        }
                        else
                        {
                            storedData = new StoredData(wizardparameter.Id, wizardparameter.DefaultValues.FirstOrDefault().KeyStringName);
                        }
                    }
                    else
                    {
                        storedData = new StoredData(wizardparameter.Id, null);
                    }

                    // The new entry is appended to the list; existing entries for the same
                    // parameter are left in place.
                    wizardStructureObject.WizardObjectData.WizardStoredData.Add(storedData);
                }
            }
        }
    }
}
