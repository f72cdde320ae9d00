/*
 * Builds a certificate report whose rows describe measurements, with one row per measurement
 * handled by addResultsToTable. That method loads the measurement's function data, then writes its
 * name, results, limits, status caption, parameters and comment into the columns named "65" to
 * "70". Those columns are created on the row's table the first time they are needed. The
 * constructor sets the certificate's fixed settings, and GetWizardPageAndData supplies the three
 * wizard pages.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Manager.Database.GUIDataHelper;
using static InterLayer.InterLayer;
using Manager.Util;
using Manager.AppUtility;
using Reports.Interfaces;
using Reports.Helper;
using WData.Interfaces;
using WData;
using Reports.ELNERIO;
using Manager.Database.Interfaces;
using InterLayer.Common.Statuses;
using System.Data;
using System.Text;

namespace Reports.ELNERIO
{
    public class MACHINE : ELNERIOClass
    {
        /// <summary>
        /// Left empty, so this report adds nothing to the stored data collection.
        /// </summary>
        protected override void addResultsToStoredDataCollection(WData.WizardPATObject objekt, Manager.Database.GUIDataHelper.RecursiveTreeViewData data)
        {

        }

        protected override void addResultsToTable(DataRow row, ITreeViewData measurment)
        {
            // The function view data must have its XML loaded from the measurement before its
            // Values are read by the combine helpers below.
            var function = new ObjectFunctionViewData(measurment.ObjectID, Manager.AppUtility.Constants.CurrentRegion);
            function.LoadXMLData(measurment);

            fillTabelColumn(row, 65, measurment.Name);

            // Item1 (values) and Item2 (limits) go to adjacent columns and carry matching line
            // breaks, so their lines stay aligned.
            var resultsAndLimits = CombineResultsAndLimits(function);
            fillTabelColumn(row, 66, resultsAndLimits.Item1);
            fillTabelColumn(row, 67, resultsAndLimits.Item2);
            fillTabelColumn(row, 68, measurment.Status.Caption);
            fillTabelColumn(row, 69, CombineParameters(function));
            fillTabelColumn(row, 70, measurment.Comment);
        }

        private void fillTabelColumn(DataRow row, int id, string value)
        {
            // Column names are the id's decimal text, so 65 becomes "65"; a missing column is
            // added to the whole table before the cell is set.
            if (!row.Table.Columns.Contains("" + id))
            {
                row.Table.Columns.Add("" + id);
            }
            row["" + id] = value;
        }

        private Tuple<string, string> CombineResultsAndLimits(ObjectFunctionViewData function)
        {
            string valuesCombine = "";
            string limitsCombine = "";
            var values = function.Values.Where(x => x.CategoryIndex == DataHelper.CategoryIndex.Results);
            foreach (var value in values)
            {
                // Every value in the Results category is cast to MvvResult; a value of another
                // type makes the cast throw.
                var result = (MvvResult)value;
                // Both strings get a line break before each result after the first, keeping value
                // and limit lines in step.
                if (valuesCombine.Length > 0)
                {
                    valuesCombine += "\r\n";
                    limitsCombine += "\r\n";
                }
                valuesCombine += result.Name + " = " + result.Value;
                for (int i = 0; i < result.Limits.Count; i++)
                {
                    // From the second limit on, the values column gets a blank line for each extra
                    // limit. For result A with limits L1 and L2, then result B with L3, the values
                    // lines are "A = v", "", "B = w" and the limits lines are L1, L2, L3.
                    if (i != 0)
                    {
                        valuesCombine += "\r\n";
                        limitsCombine += "\r\n";
                    }
                    limitsCombine += result.Limits[i].Name + " = " + result.Limits[i].Value;
                }
            }
            return new Tuple<string, string>(valuesCombine, limitsCombine);
        }

        private string CombineParameters(ObjectFunctionViewData function)
        {
            StringBuilder parameters = new StringBuilder();
            var parameterCollection = function.Values.Where(x => x.CategoryIndex == DataHelper.CategoryIndex.Parameters);
            foreach (var p in parameterCollection)
            {
                // Parameters with a null value are skipped. AppendLine ends every entry with a
                // line break, so a non-empty result has a trailing newline and no parameters gives
                // "".
                if (p.Value != null)
                {
                    parameters.AppendLine(p.Name + " = " + p.Value);
                }
            }
            return parameters.ToString();
        }

        public MACHINE()
        {
            // Certificate
            CertificateDefinition = IntLayer.Certificates.GetByName("MACHINE", false);
            CertificateName = MAssembly.GetAssemblyName(GetType());
            CertificateCaption = " MACHINE - ENG";

            CertificateGroup = ResourceDealer.Properties.Resources.MachineReports;
            IsPreprintedReady = false;
            IsAddLogoReady = true;
            IsFixedLogoReady = false;
            EditControlBackColor = Color.Transparent;
            IsTextPositionConsider = true;
            IsNotPrintFirstTablePage = true;

            // Pdf export
            pdfPrintArea = new Size(712, 939);
            RowLevelHeight = Constants.RowLevelHeihght;

            // Report text is formatted with the en-GB culture.
            CertificateCulture = new System.Globalization.CultureInfo("en-GB");
            IsMultiLanguageSupported = true;
            IsMultiSelectedSingleReport = true;
        }

        public override BindingList<ReportPageInfo> GetWizardPageAndData(IWizardObject wizardObject, ReportInfoHolder reportInfoHolder)
        {
            // A new list is built on each call, and the pages appear in the order MACHINE_1,
            // MACHINE_2, MACHINE_3.
            BindingList<ReportPageInfo> rpi = new BindingList<ReportPageInfo>
            {
                new ReportPageInfo(this, wizardObject, reportInfoHolder, typeof(MACHINE_1)),
                new ReportPageInfo(this, wizardObject, reportInfoHolder, typeof(MACHINE_2)),
                new ReportPageInfo(this, wizardObject, reportInfoHolder, typeof(MACHINE_3))
            };

            return rpi;
        }
    }
}
