/*
 * Fills a new wizard data object with the tree structure and header values from the report plugin,
 * merges it with a template, and marks the result as modified.
 */
using AppUtility;
using Common;
using InterLayer;
using InterLayer.Core;
using Manager.Database;
using GUIDataHelper = Manager.Database.GUIDataHelper;
using Reports.Interfaces;
using System;
using System.Data.SqlClient;
using System.Globalization;
using WData;

namespace Reports.Helper
{
    public static class MergeDataHelper
    {
        public static WizardData MergeWizardData(GUIDataHelper.ListTreeViewData ds, WizardData newWizardData , IReportPlugin ireport, WizardData template )
        {
            // Existing structure nodes are removed first, so the tree XML replaces the old content
            // instead of adding to it.
            newWizardData.StructureXML.RemoveNodes();
            newWizardData.StructureXML.Add(ds.ToXML());
            newWizardData.Header.CertificateName = ireport.CertificateName;
            newWizardData.Header.CertificateId = ireport.CertificateDefinition.Id;
            newWizardData.Header.CreationDate = DateTime.Now;
            // Falls back to the current culture when the plugin has no MlReport or its culture is
            // null.
            newWizardData.Header.CertificateCulture = ireport.MlReport?.CultureInfo ?? CultureInfo.CurrentCulture;

            var wizardData = WData.WizardDataHelper.MergeTempalateAndWizardData(template, newWizardData);

            wizardData.Modified = true;
            return wizardData;
        }
    }
}
