/*
 * Fills the rows of one report table for a PAT electrical equipment report and sets up that
 * report. One override writes a measurement into columns 65–70 of a row, and another writes an
 * attachment into columns 71–76. Both go through a helper that adds each numbered column to the
 * row's table the first time it is used. The measurement's result, limit and parameter texts are
 * built from the values of an ObjectFunctionViewData loaded from the measurement. Other overrides
 * store up to three instruments as wizard parameters and list the two preview pages in display
 * order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Manager.AppUtility;
using Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;
using Manager.Util;
using Reports.Helper;
using InterLayer.Certificates;
using InterLayer.Common.Statuses;
using static InterLayer.InterLayer;
using InterLayer.Wizard.WizardParameters;
using WData;
using WData.Interfaces;
using Tuple = System.Tuple;

namespace Reports.PAT
{
    public class EETR_FD : PAT
    {
        /// <summary>
        /// Left empty, so this report adds no results to the stored data collection.
        /// </summary>
        protected override void addResultsToStoredDataCollection(WizardPATObject objekt, RecursiveTreeViewData data)
        {
        }

        protected override void addAttachementToTable(DataRow row, ITreeViewData objectData, string attachement)
        {
            fillTabelColumn(row, 71, objectData.Id);
            // The row's position is taken from the count of rows its table holds at the time of
            // the call.
            fillTabelColumn(row, 72, row.Table.Rows.Count.ToString());
            fillTabelColumn(row, 73, objectData.ObjectOwner.Name + " / " + objectData.Name);
            fillTabelColumn(row, 74, attachement);
            fillTabelColumn(row, 75, "");
            // Columns 75 and 76 are set to empty strings, so every attachment row has those
            // columns.
            fillTabelColumn(row, 76, "");
        }

        protected override void addResultsToTable(DataRow row, ITreeViewData measurment)
        {
            // The measurement's XML is loaded into the function before the combine helpers run,
            // because both helpers read function.Values.
            var function = new ObjectFunctionViewData(measurment.ObjectID, Constants.CurrentRegion);
            function.LoadXMLData(measurment);

            fillTabelColumn(row, 65, measurment.Name);

            var temp = CombineResultsAndLimits(function);
            // Columns 66 and 67 get the results text and the limits text, which are built with
            // matching line breaks.
            fillTabelColumn(row, 66, temp.Item1);
            fillTabelColumn(row, 67, temp.Item2);

            fillTabelColumn(row, 68, measurment.Status.Caption);
            fillTabelColumn(row, 69, CombineParameters(function));
            fillTabelColumn(row, 70, measurment.Comment);
        }

        private void fillTabelColumn(DataRow row, int id, string value)
        {
            // Columns are named by their number as a string and are created on first use, so a new
            // table needs no set schema.
            if (!row.Table.Columns.Contains(id.ToString()))
            {
                row.Table.Columns.Add(id.ToString());
            }

            row[id.ToString()] = value;
        }

        private Tuple<string, string> CombineResultsAndLimits(ObjectFunctionViewData function)
        {
            var result = "";
            var limits = "";
            var results = function.Values.Where(x => x.CategoryIndex == DataHelper.CategoryIndex.Results);
            var parameters = function.Values.Where(x => x.CategoryIndex == DataHelper.CategoryIndex.Parameters);
            // A line break goes between two results and between the limits of different
            // results, so the next result starts on its own line.
            foreach (var mvvResult in results)
            {
                // Every value in the Results category must be an MvvResult, because a value of any
                // other type throws an InvalidCastException here.
                var temp = (MvvResult) mvvResult;
                if (result != "")
                {
                    result += Environment.NewLine;
                    limits += Environment.NewLine;
                }
                result += temp.Name + " = " + temp.Value;
                for (var i = 0; i < temp.Limits.Count; i++)
                {
                    // Each limit after the first also adds a blank line to the results text, so
                    // the two columns line up. For example, result A with limits L1 and L2 and
                    // result B with limit L3 give the results lines "A = a", "", "B = b" beside
                    // the limits lines "L1", "L2", "L3".
                    if (i != 0)
                    {
                        limits += Environment.NewLine;
                        result += Environment.NewLine;
                    }

                    limits += temp.Limits[i].Name + " = " + temp.Limits[i].Value;
                }
            }

            return new Tuple<string, string>(result, limits);
        }

        private string CombineParameters(ObjectFunctionViewData function)
        {
            var parameters = new System.Text.StringBuilder();
            foreach (var p in function.Values.Where(x => x.CategoryIndex == DataHelper.CategoryIndex.Parameters))
            {
                // Parameters with a null value are skipped. AppendLine leaves a line break after
                // the last parameter, and no parameters give an empty string.
                if (p.Value != null)
                {
                    parameters.AppendLine(p.Name + " = " + p.Value);
                }
            }

            return parameters.ToString();
        }

        protected override void SetInstruments(WizardPATObject objekt, List<Tuple<string, string>> differentInstrumentsList)
        {
            // Up to three instruments are stored as name and value pairs in wizard parameters
            // 30–35, with two parameters per instrument. Entries after the third are ignored, and
            // an empty list stores nothing.
            if (differentInstrumentsList.Count > 0)
            {
                WizardDataHelper.addStoredData(CertificateDefinition.WizardParameters.GetById(30), objekt, differentInstrumentsList[0].Item1);
                WizardDataHelper.addStoredData(CertificateDefinition.WizardParameters.GetById(31), objekt, differentInstrumentsList[0].Item2);
            }

            if (differentInstrumentsList.Count > 1)
            {
                WizardDataHelper.addStoredData(CertificateDefinition.WizardParameters.GetById(32), objekt, differentInstrumentsList[1].Item1);
                WizardDataHelper.addStoredData(CertificateDefinition.WizardParameters.GetById(33), objekt, differentInstrumentsList[1].Item2);
            }

            if (differentInstrumentsList.Count > 2)
            {
                WizardDataHelper.addStoredData(CertificateDefinition.WizardParameters.GetById(34), objekt, differentInstrumentsList[2].Item1);
                WizardDataHelper.addStoredData(CertificateDefinition.WizardParameters.GetById(35), objekt, differentInstrumentsList[2].Item2);
            }
        }

        public EETR_FD ()
        {
            #region setting

            // The definition is looked up by the name "EETR_FD_Single", and the name of this
            // type's assembly is used as the certificate name.
            CertificateDefinition = IntLayer.Certificates.GetByName("EETR_FD_Single", false);
            CertificateName = MAssembly.GetAssemblyName(GetType());
            CertificateCaption = " EETR_FD_Single - ENG";
            CertificateGroup = ResourceDealer.Properties.Resources.ElectricalEquipmentReports;
            IsPreprintedReady = false;
            IsAddLogoReady = true;
            IsFixedLogoReady = DealerSpecificProperties.EcheckVisible;
            EditControlBackColor = System.Drawing.Color.Transparent;
            IsTextPositionConsider = true;
            pdfPrintArea = new System.Drawing.Size(702, 850);
            RowLevelHeight = Constants.RowLevelHeihght;
            // Report text is formatted with the en-GB culture.
            CertificateCulture = new CultureInfo("en-GB");
            IsMultiLanguageSupported = true;
            IsMultiSelectedSingleReport = true;

            #endregion 
        }

        /// <summary>
        /// Default function to get page info for report generation. 
        /// Modify this function to change displayed pages of your plugin by changing pages in returned list.
        /// </summary>
        /// <param name="wizardObject">object to generate report from</param>
        /// <param name="reportInfoHolder">Helper information holder about report generation settings.</param>
        /// <returns>List of all the pages for displaying</returns>
        public override System.ComponentModel.BindingList<ReportPageInfo> GetWizardPageAndData(IWizardObject wizardObject, ReportInfoHolder reportInfoHolder)
        {
            var pages = new System.ComponentModel.BindingList<ReportPageInfo>();

            // add preview pages of generated certificate - in order of desired display
            pages.Add(new ReportPageInfo(this, wizardObject, reportInfoHolder, typeof(EETR_FD_1)));
            pages.Add(new ReportPageInfo(this, wizardObject, reportInfoHolder, typeof(EETR_FD_2)));
            return pages;
        }
    }
}
