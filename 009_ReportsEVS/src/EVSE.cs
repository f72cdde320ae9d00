/*
 * Builds the EVSE report certificate. The constructor looks up the certificate definition and sets
 * layout and printing flags. GetWizardPageAndData creates the wizard pages in order: a first page,
 * a table page whose filling is handed to FillTable together with the page list, and a last page,
 * all sharing CertificateDefinition. addResultsToTable turns one measurement into text cells of a
 * DataRow under numeric column keys 65 to 70. Measurement results with their limits, and set
 * parameters, are flattened into newline-joined text for those cells.
 */
using Manager.AppUtility;
using Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;
using Manager.Util;
using ResourceDealer.Properties;
using Reports;
using Reports.EVS;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using WData;
using WData.Interfaces;
using static InterLayer.InterLayer;
using InterLayer.Common.Statuses;
using Reports.Interfaces;
using Manager.Database.IData;
using Manager.ExternalOperatorInterfaces.BaseInterfaceUtils;
using DevIEC061557.Interface;
using InterLayer.Common.Statuses.ExternalStatuses;
using InterLayer.FileObjects.References;
using InterLayer.Common.Enums.ExternalEnums;
using WData.Containers;
using System.Drawing;
using InterLayer.ExchangeObjects.Certificates;

namespace Reports.EVS
{
    public class EVSE : EVSClass
    {
        #region Override

        /// <summary>
        /// Nothing is stored for this report; the override is deliberately empty.
        /// </summary>
        protected override void addResultsToStoredDataCollection(WizardPATObject objekt, RecursiveTreeViewData data)
        {
        }

        protected override void addResultsToTable(DataRow row, ITreeViewData measurment)
        {
            // The view data must load the measurement's XML before its Values are read by the two
            // combine helpers below.
            ObjectFunctionViewData function = new ObjectFunctionViewData(measurment.ObjectID, Constants.CurrentRegion);
            function.LoadXMLData(measurment);

            #region Функции

            fillTabelColumn(row, 65, measurment.Name);

            var results = CombineResultsAndLimits(function);

            fillTabelColumn(row, 66, results.Item1);
            fillTabelColumn(row, 67, results.Item2);

            fillTabelColumn(row, 68, measurment.Status.Caption);

            fillTabelColumn(row, 69, CombineParameters(function));

            fillTabelColumn(row, 70, measurment.Comment);
            #endregion
        }

        /// <summary>
        /// Columns are keyed by the number as text and created on first use, so the first row adds
        /// them to the shared table and later rows reuse them.
        /// </summary>
        private void fillTabelColumn(DataRow row, int id, string value)
        {
            if (row.Table.Columns.Contains(id.ToString()) == false)
            {
                row.Table.Columns.Add(id.ToString());
            }

            row[id.ToString()] = value;
        }

        /// <summary>
        /// Returns two texts kept line-aligned, so each result lines up with its first limit.
        /// Example: result A = 1 with limits L1 = 2 and L2 = 3, then B = 4 with L3 = 5, gives
        /// results "A = 1", "", "B = 4" and limits "L1 = 2", "L2 = 3", "L3 = 5".
        /// </summary>
        private Tuple<string, string> CombineResultsAndLimits(ObjectFunctionViewData function)
        {
            string results = "";
            string limits = "";

            var mvvList = function.Values.Where(x => x.CategoryIndex == DataHelper.CategoryIndex.Measurement);

            foreach (MvvResult result in mvvList)
            {
                // A separator goes into both texts before every result after the first, so the
                // next result and its first limit start on the same line.
                if (results != "")
                {
                    results += Environment.NewLine;
                    limits += Environment.NewLine;
                }
                results += result.Name + " = " + result.Value;
                for (int i = 0; i < result.Limits.Count; i++)
                {
                    // Each extra limit also pads the results text with a blank line, keeping the
                    // two columns the same height.
                    if (i != 0)
                    {
                        limits += Environment.NewLine;
                        results += Environment.NewLine;
                    }
                    limits += result.Limits[i].Name + " = " + result.Limits[i].Value;
                }
            }

            return new Tuple<string, string>(results, limits);
        }

        /// <summary>
        /// Only parameters with a non-null value are listed; AppendLine leaves a trailing newline,
        /// and the result is empty when there are none.
        /// </summary>
        private string CombineParameters(ObjectFunctionViewData function)
        {
            var strBuilder = new StringBuilder();

            var paramsList = function.Values.Where(x => x.CategoryIndex == DataHelper.CategoryIndex.Parameter);

            foreach (var item in paramsList)
            {
                if (item.Value != null)
                {
                    strBuilder.AppendLine(item.Name + " = " + item.Value);
                }
            }

            return strBuilder.ToString();
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Certificate settings are fixed here, with EVSE_2C listed as an additional certificate
        /// page type.
        /// </summary>
        public EVSE()
        {
            //Назначить базовые настройки 
            CertificateDefinition = IntLayer.Certificates.GetByName("EVSE", false);

            CertificateName = MAssembly.GetAssemblyName(GetType());

            CertificateCaption = " EVSE - ENG";
            CertificateGroup = ResourceDealer.Properties.Resources.EVSEReports;
            IsPreprintedReady = false;
            IsAddLogoReady = true;
            IsFixedLogoReady = false;
            EditControlBackColor = Color.Transparent;

            IsTextPositionConsider = true; // Сохранить позиции контролов относительно текста?  

            IsNotPrintFirstTablePage = true;  // Не выводить первую страницу таблицы

                        // Сертификат дополнительной страницы
            AddCertPagesList = new List<Type> { typeof(EVSE_2C)};

            // Printable PDF area in the units the base class uses.
            pdfPrintArea = new Size(702, 850);

            RowLevelHeight = Constants.RowLevelHeihght;
            IsMultiLanguageSupported = true;
            IsMultiSelectedSingleReport = true;
        }

        #endregion


        /// <summary>
        /// Returns pages in print order; each page gets the certificate, the object name as its
        /// text and filled controls before use.
        /// </summary>
        public override List<Control> GetWizardPageAndData(IWizardObject wizardObject, WizardData wizardData)
        {
            // Стартовая инициалилизация переменных
            List<Control> pages = new List<Control>();
            CertificatePage newPage1 = null;

            // Первая страница
            newPage1 = new EVSE_1(wizardObject);
            // Запомнить Certifiate в PAGE
            newPage1.Cert = CertificateDefinition;
            newPage1.Text = wizardObject.Name;
            ReportUtils.FillAndModifyPageControls(newPage1, wizardObject, CertificateDefinition, EditControlBackColor, this);
            pages.Add(newPage1);

            // Вторая/Третья+ страницы с таблицей
            newPage1 = new EVSE_2(wizardObject, RowLevelHeight);
            // Запомнить Certifiate в EVSE_2
            newPage1.Cert = CertificateDefinition;
            newPage1.Text = wizardObject.Name;
            ReportUtils.FillAndModifyPageControls(newPage1, wizardObject, CertificateDefinition, EditControlBackColor, this);
            // The table page is not added with pages.Add; the page list is passed to FillTable
            // along with 101.
            newPage1 = ((EVSE_2)newPage1).FillTable(101, pages);

            // Последняя страница
            newPage1 = new EVSE_3(wizardObject);
            // Запомнить Certifiate в EVSE_3
            newPage1.Cert = CertificateDefinition;
            newPage1.Text = wizardObject.Name;
            ReportUtils.FillAndModifyPageControls(newPage1, wizardObject, CertificateDefinition, EditControlBackColor, this);
            pages.Add(newPage1);

            return pages;
        }
    }
}
