/*
 * Turns PAT measurement data into certificate table rows and wizard values for the EETR PRO
 * report. Results, limits, status, parameters and comment of a measurement go into columns 65 to
 * 70, and attachments go into columns 71 to 76. A row's columns are created the first time they
 * are filled. Up to three instrument pairs are stored as wizard parameters 25 to 30. The
 * constructor sets the certificate's layout and language settings, and the wizard shows two pages.
 */
namespace Reports.PAT {
    using Manager.AppUtility;
    using Manager.Database.GUIDataHelper;
    using Manager.Database.Interfaces;
    using Manager.Database.Reports;
    using Manager.Util;

    using Reports;
    using Reports.Helper;
    using Reports.Interfaces;

    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using WData;
    using WData.Interfaces;
    using static InterLayer.InterLayer;
    using ResourceDealer.Properties;
    using InterLayer.Core;
    using System.ComponentModel;
    using InterLayer.Common.Statuses;
    using System.Text;

    public class EETR_PRO : PAT, Interfaces.IMultiSelectedReport
    {
        /// <summary>
        /// Empty override, so this report adds nothing extra to the stored data collection.
        /// </summary>
        protected override void addResultsToStoredDataCollection(WizardPATObject objekt, RecursiveTreeViewData data)
        {
        }

        protected override void addAttachementToTable(DataRow row, ITreeViewData objectData, String attachement)
        {
            fillTabelColumn(row, 71, objectData.Id);
            // Uses the table's current row count as a running number for the attachment.
            fillTabelColumn(row, 72, row.Table.Rows.Count.ToString());
            fillTabelColumn(row, 73, objectData.ObjectOwner.Name + " / " + objectData.Name);
            fillTabelColumn(row, 74, attachement);
            // Columns 75 and 76 are set to empty strings so that they exist in the table for
            // attachment rows.
            fillTabelColumn(row, 75, "");
            fillTabelColumn(row, 76, "");
        }

        protected override void addResultsToTable(DataRow row, ITreeViewData measurment)
        {
            // The measurement's XML is loaded into a function view so that its values can be split
            // by category below.
            var function = new ObjectFunctionViewData(measurment.ObjectID, Constants.CurrentRegion);
            function.LoadXMLData(measurment);

            fillTabelColumn(row, 65, measurment.Name);

            // Item1 holds the results text and Item2 holds the limits text, and the two are
            // written side by side into columns 66 and 67.
            var resultsAndLimits = CombineResultsAndLimits(function);
            fillTabelColumn(row, 66, resultsAndLimits.Item1);
            fillTabelColumn(row, 67, resultsAndLimits.Item2);

            fillTabelColumn(row, 68, measurment.Status.Caption);
            fillTabelColumn(row, 69, CombineParameters(function));
            fillTabelColumn(row, 70, measurment.Comment);
        }

        /// <summary>
        /// The column name is the decimal text of id, so column 65 is named "65". A missing column
        /// is added to the whole table before the row is set.
        /// </summary>
        private void fillTabelColumn(DataRow row, Int32 id, String value)
        {
            if (!row.Table.Columns.Contains(id.ToString())) { row.Table.Columns.Add(id.ToString()); }
            row[id.ToString()] = value;
        }

        /// <summary>
        /// Keeps results and limits line-aligned so each limit line sits beside its result. For
        /// example, result A with limits L1 and L2, then result B with limit L3, gives the results
        /// lines "A = v", "", "B = w" and the limits lines L1, L2, L3.
        /// </summary>
        private Tuple<string, string> CombineResultsAndLimits(ObjectFunctionViewData function)
        {
            var results = "";
            var limits = "";

            var rowResuts = function.Values.Where(x => x.CategoryIndex == DataHelper.CategoryIndex.Results);

            // Each value in the Results category is cast to MvvResult to reach its Limits list.
            foreach (MvvResult res in rowResuts)
            {
                // After the first result, both strings get a newline so that the next result
                // starts on a fresh row in both columns.
                if (results.Length > 0)
                {
                    limits += Environment.NewLine;
                    results += Environment.NewLine;
                }
                results += res.Name + " = " + res.Value;
                for (int i = 0; i < res.Limits.Count; i++)
                {
                    // An extra limit pushes both strings down one line, leaving a blank results
                    // line beside it.
                    if (i != 0 )
                    {
                        limits += Environment.NewLine;
                        results += Environment.NewLine;
                    }
                    limits += res.Limits[i].Name + " = " + res.Limits[i].Value;
                }
            }

            return new Tuple<string, string>(results, limits);
        }

        private string CombineParameters(ObjectFunctionViewData function)
        {
            StringBuilder strParams = new StringBuilder();
            foreach (IMeasurementViewValue param in function.Values.Where(x => x.CategoryIndex == DataHelper.CategoryIndex.Parameters))
            {
                // Parameters with a null value are skipped. AppendLine leaves a trailing newline
                // after the last entry.
                if (param.Value != null)
                {
                    strParams.AppendLine(param.Name + " = " + param.Value);
                }
            }
            return strParams.ToString();
        }

        protected override void SetInstruments(WizardPATObject objekt, List<Tuple<string, string>> differentInstrumentsList)
        {
            // Each instrument pair fills two consecutive parameters: Item1 then Item2. Entries
            // after the third are ignored, and an empty list stores nothing.
            if (differentInstrumentsList.Count > 0)
            {
                WizardDataHelper.addStoredData(this.CertificateDefinition.WizardParameters.GetById(25), objekt, differentInstrumentsList[0].Item1);
                WizardDataHelper.addStoredData(this.CertificateDefinition.WizardParameters.GetById(26), objekt, differentInstrumentsList[0].Item2);
            }

            if (differentInstrumentsList.Count > 1)
            {
                WizardDataHelper.addStoredData(this.CertificateDefinition.WizardParameters.GetById(27), objekt, differentInstrumentsList[1].Item1);
                WizardDataHelper.addStoredData(this.CertificateDefinition.WizardParameters.GetById(28), objekt, differentInstrumentsList[1].Item2);
            }

            if (differentInstrumentsList.Count > 2)
            {
                WizardDataHelper.addStoredData(this.CertificateDefinition.WizardParameters.GetById(29), objekt, differentInstrumentsList[2].Item1);
                WizardDataHelper.addStoredData(this.CertificateDefinition.WizardParameters.GetById(30), objekt, differentInstrumentsList[2].Item2);
            }
        }

        //--------------------------------------------------------
        // properties
        //--------------------------------------------------------
        public virtual Int32[] ObjectIds => new SOReportsCorrelation().PATObjectIds;

        //--------------------------------------------------------
        // constructor
        //--------------------------------------------------------
        public EETR_PRO()
        {
            // The certificate definition is looked up by name and supplies the WizardParameters
            // used in SetInstruments.
            CertificateDefinition = IntLayer.Certificates.GetByName("EETR_PRO", false);
            CertificateName = MAssembly.GetAssemblyName(this.GetType());
            CertificateCaption = " EETR PRO";
            CertificateGroup = Resources.ElectricalEquipmentReports;
            IsPreprintedReady = false;
            IsAddLogoReady = true;
            // The fixed logo option follows the dealer-specific EcheckVisible setting.
            IsFixedLogoReady = DealerSpecificProperties.EcheckVisible;
            EditControlBackColor = Color.Transparent;
            IsTextPositionConsider = true;
            pdfPrintArea = new Size(702, 850);
            RowLevelHeight = Constants.RowLevelHeihght;
            // Fixes number and date formatting of the certificate to British English.
            CertificateCulture = new System.Globalization.CultureInfo("en-GB");
            IsMultiLanguageSupported = true;
            IsMultiSelectedReport = true;
        }

        //--------------------------------------------------------
        // methods
        //--------------------------------------------------------
        public override BindingList<ReportPageInfo> GetWizardPageAndData(IWizardObject wizardObject, ReportInfoHolder reportInfoHolder)
        {
            // Builds a new list on each call, with pages EETR_PRO_1 and EETR_PRO_2 in that order.
            return new BindingList<ReportPageInfo>
                     {
                         // wizard pages
                         new ReportPageInfo(this, wizardObject, reportInfoHolder, typeof(EETR_PRO_1)),
                         new ReportPageInfo(this, wizardObject, reportInfoHolder, typeof(EETR_PRO_2)),
                     };
        }
    }
}
