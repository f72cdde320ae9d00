/*
 * Builds a ReportWizardForm for a report plug-in and the selected tree items and leaves it in
 * FormToShow for the caller to show. Both entry points first turn the flat tree data into a
 * recursive collection, one through ReportTreeListConverter with a date range and the other
 * directly. createReportProcedure then decides which items the form covers and asks the plug-in
 * for fresh wizard data. MergeWizardData stamps that data, and its result is set on the form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Reports.Interfaces;
using Manager.Database.Interfaces;
using System.Windows.Forms;
using Manager.Database.GUIDataHelper;
using InterLayer.Wizard.WizardParameters;
using WData;
using InterLayer.Core;

namespace Manager.ReportWizard
{
    public class ReportWizardFormCreator : IDisposable
    {
        IReportPlugin ireport;
        IEnumerable<ITreeViewData> selectedItems;
        ListTreeViewData DatasourceTv;
        WizardData template;
        /// <summary>
        /// Null until one of the CreateReportWizardForm methods has run.
        /// </summary>
        public Form FormToShow { get; set; }

		public ReportWizardFormCreator(IReportPlugin ireport, IEnumerable<ITreeViewData> selectedItems, ListTreeViewData datasourceTv, WizardData template)
		{
			this.ireport = ireport;
			this.selectedItems = selectedItems;
			this.DatasourceTv = datasourceTv;
			this.template = template;
		}

		public void CreateReportWizardForm(DateTime? dateFrom, DateTime? dateTo)
        {
            var converter = new ReportTreeListConverter(DatasourceTv, dateFrom, dateTo);
            RecursiveTreeViewdataCollection coll = converter.ConvertedTreeList;
            createReportProcedure(coll);
        }

        public void CreateReportWizardForm()
        {
            createReportProcedure(RecursiveTreeViewData.FlatObjectsToRecursiveObjects(DatasourceTv, true));
        }

        private void createReportProcedure(RecursiveTreeViewdataCollection coll)
        {
            WizardData wizardData;
            // One item, or several items for a multi-select plug-in, gives one form over all of
            // them. For any other plug-in, several items keep only the first and drop the rest,
            // and an empty selection makes First throw.
            if (selectedItems.Count() == 1)
            {
                // The form is built before its wizard data exists; assigning WizardData afterwards
                // replaces the form's first holder and builds the pages again from the merged
                // data.
                FormToShow = new ReportWizardForm(selectedItems, coll, DatasourceTv, ireport);
                wizardData = ireport.CreateWizardData(coll, selectedItems, ireport.CertificateName);
                (FormToShow as ReportWizardForm).WizardData = MergeWizardData(wizardData, ireport, template);
            }
            else
            {
                if (ireport.IsMultiSelectedReport)
                {
                    FormToShow = new ReportWizardForm(selectedItems, coll, DatasourceTv, ireport);
                    wizardData = ireport.CreateWizardData(coll, selectedItems, ireport.CertificateName);
                    (FormToShow as ReportWizardForm).WizardData = MergeWizardData(wizardData, ireport, template);
                }
                else
                {
                    var selItems = new List<ITreeViewData> { selectedItems.First() };
                    FormToShow = new ReportWizardForm(selItems, coll, DatasourceTv, ireport);
                    wizardData = ireport.CreateWizardData(coll, selItems, ireport.CertificateName);
                    (FormToShow as ReportWizardForm).WizardData = MergeWizardData(wizardData, ireport, template);
                }
            }
        }

        /// <summary>
        /// Stamps the plug-in's fresh data with the whole tree as XML, not only the selected items,
        /// and with the report's name, id, current time and culture. It then marks the data
        /// modified and adds one stored value with an empty string for each global wizard
        /// parameter.
        /// </summary>
        private WizardData MergeWizardData(WizardData newWizardData, IReportPlugin ireport, WizardData template)
        {
            newWizardData.StructureXML.RemoveNodes();
            newWizardData.StructureXML.Add(DatasourceTv.ToXML());
            newWizardData.Header.CertificateName = ireport.CertificateName;
            newWizardData.Header.CertificateId = ireport.CertificateDefinition.Id;
            newWizardData.Header.CreationDate = DateTime.Now;
            // Culture comes from the plug-in's MlReport when it has one, and otherwise from
            // CertificateCulture.
            newWizardData.Header.CertificateCulture = ireport.MlReport?.CultureInfo ?? ireport.CertificateCulture;
            newWizardData.Modified = true;
            foreach (var parameter in ireport.CertificateDefinition.WizardParameters.Where(p => p.IsGlobal))
            {
                newWizardData.GlobalParameterList.Add(new WData.StoredData(parameter.Id, ""));
            }

            if (template == null)
            {
                return newWizardData;
            }
            else
            {
                newWizardData.StructureXML.RemoveNodes();
                newWizardData.StructureXML.Add(DatasourceTv.ToXML());
                newWizardData.Header.CertificateName = ireport.CertificateName;
                newWizardData.Header.CertificateId = ireport.CertificateDefinition.Id;
                newWizardData.Header.CreationDate = DateTime.Now;
                newWizardData.Header.CertificateCulture = ireport.MlReport?.CultureInfo ?? ireport.CertificateCulture;

                // With a template, the helper merges the template and the fresh data, and the
                // merged result is the object that is marked modified and handed to the form.
                WizardData mergedWizardData = WizardDataHelper.MergeTempalateAndWizardData(template, newWizardData);
                mergedWizardData.Modified = true;
                return mergedWizardData;
            }
        }


        #region IDisposable Support
        private bool disposedValue = false;

        /// <summary>
        /// Disposing only drops the reference to the selected items; FormToShow and the other
        /// fields stay, and later calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                selectedItems = null;

                disposedValue = true;
            }
        }

        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
        }
        #endregion
    }
}
