/*
 * Fills report data rows and images for the static ReportUtils class. The result helpers pick one
 * RowDataValueObject from a result sequence through a status rule and keep it in the shared
 * resultOld field. They then write its converted value into a column named by a wizard parameter's
 * Id, adding that column when it is missing. Other helpers insert certificate pages after their
 * predecessor pages, fill stored data defaults and cache one-row detail tables per parent row. The
 * image helpers form a pipeline: copy to 32-bit ARGB, crop to the non-white content, scale down
 * and make transparent, with one brightness threshold throughout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using InterLayer;
using Manager.Database.AffiliationFromFile;
using InterLayer.Common;
using InterLayer.Common.Statuses;
using Manager.Util;
using Manager.AppUtility;
using InterLayer.Wizard.WizardParameters;
using Manager.Database.StructureDefinition.Parameters;

using WData;
using WData.Interfaces;

using DevExpress.XtraEditors;
using DevExpress.XtraRichEdit;

using InterLayer.Wizard;

using Manager.Database.Rules;

using InterLayer.Measurements.DataSets.Result;

using Reports.Components;

namespace Reports
{
    /// <summary>
    /// Utilities and constants used by the reports.
    /// </summary>
	public static partial class ReportUtils{

        /// <summary>
        /// Picks one result from items and writes it into the row as "addition + separator + key
        /// value". The rule starts as BelowLimitStatusRule. It is replaced by the comparer of the
        /// first limit of the first item's measurement, but only when that item has a ResultId and
        /// limits exist. Later items never change the rule.
        /// </summary>
        public static void AddWorstResultWithAdditionResult(
          System.Data.DataRow row,
          WizardParameter wizardParameter,
          IEnumerable<RowDataValueObject> items,
          WizardParameter keyWizParameter,
          WizardParameter aditionWizParameter,
          string separator
        )
        {
            // Reset so that an empty items sequence leaves resultOld null, and the method returns
            // before touching the row.
            ReportUtils.resultOld = null;
            int num = 0;
            string text = "";
            IStatusRule statusRule = new BelowLimitStatusRule();
            foreach (RowDataValueObject rowDataValueObject in items)
            {
                if (num == 0)
                {
                    ReportUtils.resultOld = rowDataValueObject;
                    if (rowDataValueObject.ResultId.HasValue)
                    {
                        ReportUtils.resultOld = rowDataValueObject;
                        List<ResultLimitWithComparer> limitsWithResultId = InterLayer.InterLayer.IntLayer.Measurements.GetById(rowDataValueObject.FunctionId).GetLimitsWithResultId(rowDataValueObject.ResultId.Value);
                        if (limitsWithResultId.Count != 0)
                            statusRule = StatusRules.ParseComparer(limitsWithResultId[0].Comparer);
                    }
                }
                // The first item is compared against itself here. A -1 from the rule is the only
                // outcome that moves the pick to the current item.
                if ((int)statusRule.CompareResults(rowDataValueObject.ResultValue, ReportUtils.resultOld.ResultValue) == -1)
                    ReportUtils.resultOld = rowDataValueObject;
                ++num;
            }
            // Null parameters are checked only after the loop, so the shared resultOld is still
            // updated when they are missing.
            if (ReportUtils.resultOld == null || wizardParameter == null || keyWizParameter == null)
                return;
            if (!row.Table.Columns.Contains(wizardParameter.Id.ToString()))
                row.Table.Columns.Add(wizardParameter.Id.ToString());
            // Without an addition value or parameter, text stays empty and the cell starts with
            // the separator. For example, separator " / " and a key value shown as 5 give " / 5".
            if (ReportUtils.resultOld.AditionResultValue != null && aditionWizParameter != null)
            {
                text = DataConverter.ConvertStoredValue(aditionWizParameter, ReportUtils.resultOld.AditionResultValue).ToString();
                if (text.Equals(""))
                    text = "--";
            }
            row[wizardParameter.Id.ToString()] = text + separator + DataConverter.ConvertStoredValue(keyWizParameter, ReportUtils.resultOld.ResultValue);
        }

        /// <summary>
        /// Adds the max result of results collected in a IWizardObject to a tablerow.
        /// </summary>
        /// <param name="row">The table row to add the value.</param>
        /// <param name="wizardParameter">The wizard parameter of the value to be taken from the rows object.</param>
        /// <param name="items">IEnumerable of rows object.</param>
        /// <returns>
        /// void
        /// </returns>
        public static void AddMaxResult(DataRow row, WizardParameter wizardParameter, IEnumerable<RowDataValueObject> items)
        {
            resultOld = null;
            // The selection itself happens in WizardDataHelper.CompareResults. This method differs
            // from AddMinResult only in using BelowLimitStatusRule where that one uses
            // AboveLimitStatusRule. When nothing is picked, the row is left untouched and no
            // column is added.
            resultOld = WizardDataHelper.CompareResults(items, new BelowLimitStatusRule());
            if (resultOld != null)
            {
                if (!row.Table.Columns.Contains(wizardParameter.Id.ToString()))
                    row.Table.Columns.Add(wizardParameter.Id.ToString());
                row[wizardParameter.Id.ToString()] = DataConverter.ConvertStoredValue(wizardParameter, resultOld.ResultValue);
            }
        }

        /// <summary>
        /// Finds the maximum parameter of a Measurements Parameters.
        /// </summary>
        /// <param name="wizardParameter">The wizard parameter of the parameters of the measurement.</param>
        /// <param name="parameterlist">The result set of an IWizardObject as filled by WizardDataHelper.GetRows.</param>
        /// <returns>
        /// StoredValue
        /// </returns>
        public static StoredValue GetMaxParameter(WizardParameter wizardParameter, IEnumerable<RowDataValueObject> parameterlist)
        {
            StoredValue storedValue = null;
            // Count() walks the sequence once before the loop walks it again. An empty list
            // returns null.
            if (parameterlist.Count() != 0)
            {
                StoredValue maxStoredValue = null;
                // Each step builds a StoredValue from the row's parameter name, which is null when
                // ParameterNameValuePair is null. It keeps the running maximum through
                // StoredValue.GetMaxStoredValue, which gets a null previous value on the first
                // row.
                foreach (RowDataValueObject rowDataValueObject2 in parameterlist)
                {
                    maxStoredValue = new StoredValue(rowDataValueObject2.ParameterNameValuePair?.Name);
                    storedValue = StoredValue.GetMaxStoredValue(storedValue?.ToString(), maxStoredValue.ToString());
                }
            }
            return storedValue;
        }

        /// <summary>
        /// Adds the minimum result of results collected in a IWizardObject to a tablerow.
        /// </summary>
        /// <param name="row">The table row to add the value.</param>
        /// <param name="wizardParameter">The wizard parameter of the value to be taken from the rows object.</param>
        /// <param name="items">IEnumerable of rows object.</param>
        /// <returns>
        /// void
        /// </returns>
        public static void AddMinResult(DataRow row, WizardParameter wizardParameter, IEnumerable<RowDataValueObject> items)
        {
            resultOld = null;
            resultOld = WizardDataHelper.CompareResults(items, new AboveLimitStatusRule());
            if (resultOld != null)
            {
                if (!row.Table.Columns.Contains(wizardParameter.Id.ToString()))
                    row.Table.Columns.Add(wizardParameter.Id.ToString());
                row[wizardParameter.Id.ToString()] = DataConverter.ConvertStoredValue(wizardParameter, resultOld.ResultValue);
            }
        }

        /// <summary>
        /// Sets the value stored in the WizardStructureObject.WizardStoredData. (cross part stored data not result data)
        /// </summary>
        /// <param name="objekt">A IWizardObject.</param>
        /// <param name="storedData">a StoredData value which shall be updated.</param>
        /// <param name="list">The result rows to look for the status.</param>
        /// <param name="WizId">The wiz id which shall be set in the new StoredData.</param>
        /// <returns>
        /// StoredData
        /// </returns>
        public static StoredData AddPFStatusToWizardObject(IWizardObject objekt, StoredData storedData, List<RowDataValueObject> list, int WizId)
        {
            // The passed storedData is returned unchanged when the list is empty or the chosen
            // result did not fail. Only a Fail status creates a new StoredData with the value
            // "Check", adds it to the object's WizardStoredData and returns it instead.
            if (list.Count > 0)
            {
                // The pick uses AboveLimitStatusRule, the same rule as AddMinResult.
                RowDataValueObject rowDataValueObject = WizardDataHelper.CompareResults(list, new AboveLimitStatusRule());
                if (rowDataValueObject.Status == GeneralStatus.Fail)
                {
                    storedData = new StoredData(WizId, "Check");
                    objekt.WizardObjectData.WizardStoredData.Add(storedData);
                }
            }
            return storedData;
        }

        /// <summary>
        /// Add the index number on a tablerow.
        /// </summary>
        /// <param name="row">The tablerow.</param>
        /// <param name="noWId">The WizardParameter containing the index number on a tablerow.</param>
        /// <returns>
        /// void
        /// </returns>
        public static void SetTableRowNumber(DataRow row, WizardParameter noWId)
        {
            if (!row.Table.Columns.Contains(noWId.Id.ToString()))
                row.Table.Columns.Add(noWId.Id.ToString());
            // The number is the table's current row count. For a row already added as the last
            // row, it is that row's 1-based position, e.g. "3" in a three-row table. A row from
            // NewRow that is not yet added gets the count of the rows already present.
            row[noWId.Id.ToString()] = row.Table.Rows.Count.ToString();
        }

        /// <summary>
        /// Inserts the pages of independentCertPages into the report's page list, right after the
        /// last existing page of any listed predecessor type, and lets each new page fill default
        /// wizard data.
        /// </summary>
        public static void AddIndependantCertPage(ReportInfoHolder reportInfoHolder, Helper.IndependentCertPages independentCertPages)
        {
            // The insert position is the highest index among the last pages of each predecessor
            // type. It stays 0 when none is present, so new pages then start at index 1, after the
            // first page. For example, predecessors last found at indices 2 and 5 put two new
            // pages at 6 and 7, in list order.
            int num1 = 0;
            foreach (Type prevPageType in independentCertPages.PreviousPageList)
            {
                Helper.ReportPageInfo reportPageInfo = reportInfoHolder.Pages.LastOrDefault<Helper.ReportPageInfo>(x => x.CertificatePageType.Equals(prevPageType));
                if (reportPageInfo != null)
                    num1 = Math.Max(num1, reportInfoHolder.Pages.IndexOf(reportPageInfo));
            }
            foreach (Type page in independentCertPages.Pages)
            {
                // Every new page info is tied to the first WizardStructureObjectList entry.
                Helper.ReportPageInfo eachPageInfo = new Helper.ReportPageInfo(reportInfoHolder.Report, reportInfoHolder.WizardData.WizardStructureObjectList[0], reportInfoHolder, page);
                reportInfoHolder.Pages.Insert(++num1, eachPageInfo);
                // The page is built by reflection, with the page info as its only constructor
                // argument. It is used only to write its defaults into the wizard data and is then
                // disposed, so only the ReportPageInfo stays in Pages.
                CertificatePage certificatePage = (CertificatePage)Activator.CreateInstance(eachPageInfo.CertificatePageType, eachPageInfo);
                certificatePage.FillAndModifyWizardDataWithDefaultValues();
                ReportUtils.DisposePage(certificatePage);
                certificatePage.Dispose();
            }
        }

        /// <summary>
        /// Adds value for pid when no stored data exists, or fills it when the existing value is
        /// null or empty. A non-empty value is kept, so repeated calls do not overwrite earlier
        /// data.
        /// </summary>
        public static void fillFieldWithDefaults(BindingListStoredData wizStoredData, int pid, string value)
        {
            StoredData byId = wizStoredData.GetById(pid);
            if (byId == null)
            {
                wizStoredData.Add(new StoredData(pid, value));
            }
            else
            {
                if (!string.IsNullOrEmpty(byId.Value))
                    return;
                byId.Value = value;
            }
        }

        public static string Remove_BS_FromFuse(this string fuseText)
        {
            // Every occurrence is removed, not only a prefix, and then the outer spaces are
            // trimmed: "BS 1362 (EN)" becomes "1362".
            return fuseText.Replace("BS", "").Replace("(EN)", "").Trim();
        }

        /// <summary>
        /// Returns a one-row table copied from the parent row's columns for the given relation. It
        /// is cached per parent row in dataKeeper, so later calls for the same row return the same
        /// table instance.
        /// </summary>
        public static DataTable GetDetailData(
          this List<DataRowDataKeeper> dataKeeper,
          string relationName,
          DataRow parentRow)
        {
            if (dataKeeper.Any<DataRowDataKeeper>(x => x.Row.Equals(parentRow)))
                return dataKeeper.First<DataRowDataKeeper>(x => x.Row.Equals(parentRow)).Table;
            DataTable table = new DataTable();
            // Only "Visuals", "Measurements" and "Appliances" are handled. Any other name returns
            // an empty table with no columns that is not cached, so it is rebuilt on each call.
            switch (relationName)
            {
                case "Visuals":
                    table.Columns.Add("mid");
                    table.Columns.Add("Results");
                    table.Columns.Add("Status");
                    table.Columns.Add("Comment");
                    table.Rows.Add(parentRow["mid"], parentRow["Results"], parentRow["Status"], parentRow["Comment"]);
                    // Visual and measurement entries are keyed by mid and appliance entries by
                    // applianceid. A source column missing from parentRow makes the indexer throw
                    // before anything is cached.
                    dataKeeper.Add(new DataRowDataKeeper(parentRow, table, parentRow["mid"].ToString(), null));
                    break;
                case "Measurements":
                    table.Columns.Add("mid");
                    table.Columns.Add("Results");
                    table.Columns.Add("Limits");
                    table.Columns.Add("Parameters");
                    table.Columns.Add("Status");
                    table.Columns.Add("Comment");
                    table.Rows.Add(parentRow["mid"], parentRow["Results"], parentRow["Limits"], parentRow["Parameters"], parentRow["Status"], parentRow["Comment"]);
                    dataKeeper.Add(new DataRowDataKeeper(parentRow, table, parentRow["mid"].ToString(), null));
                    break;
                case "Appliances":
                    table.Columns.Add("applianceid");
                    table.Columns.Add("Col1");
                    table.Columns.Add("Col2");
                    table.Columns.Add("Col3");
                    table.Rows.Add(parentRow["applianceid"], parentRow["Col1"], parentRow["Col2"], parentRow["Col3"]);
                    dataKeeper.Add(new DataRowDataKeeper(parentRow, table, null, parentRow["applianceid"].ToString()));
                    break;
            }
            return table;
        }

        /// <summary>
        /// Crops the image to the box around its dark pixels plus a small margin and returns a new
        /// bitmap, leaving the source unchanged. A pixel counts as dark when any of its R, G or B
        /// channels is at or below threshold.
        /// </summary>
        public static Bitmap CropWhiteSpace(this Bitmap img, int threshold = 200)
        {
            Rectangle cropRect = new Rectangle(img.Width, 0, 0, img.Height);
            Point point = new Point(0, img.Height);
            // Sampling step: one pixel in every num1 is read along both axes to bound the GetPixel
            // calls. For example, 2400x1800 gives 2400/1000 + 1 = 3.
            int num1 = Math.Max(img.Width, img.Height) / 1000 + 1;
            for (int index1 = 0; index1 < img.Height; index1 += num1)
            {
                // Columns start at num1, so column 0 is never sampled. This also keeps point.X
                // above 0 whenever a dark pixel is found, which the check after the loop relies
                // on.
                for (int index2 = num1; index2 < img.Width; index2 += num1)
                {
                    Color pixel = img.GetPixel(index2, index1);
                    if ((int)pixel.R <= threshold || (int)pixel.G <= threshold || (int)pixel.B <= threshold)
                    {
                        // The top edge is set while Y is still 0, normally at the first dark row,
                        // two steps above it. A dark pixel in row 0 gives 0, and one at row num1
                        // gives a negative value that is clamped below.
                        if (cropRect.Y == 0)
                            cropRect.Y = index1 - num1 < 0 ? 0 : index1 - 2 * num1;
                        if (cropRect.X > index2)
                            cropRect.X = index2;
                        if (point.X < index2)
                            point.X = index2;
                        // Height follows the latest dark sample, so the bottom edge ends at the
                        // last dark row.
                        cropRect.Height = index1 - cropRect.Y;
                    }
                }
            }
            if (point.X == 0)
                return img.Clone(new Rectangle(0, 0, img.Width, img.Height), img.PixelFormat);
            // Margins are two steps left and right and 5 pixels below, then clamped to the image.
            // Traced for 2400x1800 with dark samples from x 300 to 2100 and rows 600 to 1500: Y =
            // 594, Height = 906 + 5 = 911, X = 294, Width = 2100 - 294 + 6 = 1812.
            cropRect.X -= 2 * num1;
            cropRect.X = cropRect.X < 0 ? 0 : cropRect.X;
            cropRect.Y = cropRect.Y < 0 ? 0 : cropRect.Y;
            cropRect.Width = point.X - cropRect.X + 2 * num1;
            cropRect.Height += 5;
            if (cropRect.Y + cropRect.Height > img.Height)
                cropRect.Height = img.Height - cropRect.Y;
            if (cropRect.Width + cropRect.X > img.Width)
                cropRect.Width = img.Width - cropRect.X;
            return img.Clone(cropRect, img.PixelFormat);
        }

        /// <summary>
        /// Copies the image into a 32-bit ARGB bitmap at the same size and resolution, then crops,
        /// scales and makes it transparent, in that order. The same threshold decides what counts
        /// as background in the first and last of these steps.
        /// </summary>
        public static Image CropResizeMakeTransparent(
          this Image img,
          int maxWidth,
          int maxHeight,
          int threshold = 200)
        {
            Bitmap bitmap = new Bitmap(img.Width, img.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            bitmap.SetResolution(img.HorizontalResolution, img.VerticalResolution);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                graphics.DrawImage(img, 0, 0, bitmap.Width, bitmap.Height);
            }
            // Each stage returns a new bitmap, except MakeTransparentBmp and ResizeBmp below 800
            // pixels wide, which return their input.
            return bitmap.CropWhiteSpace(threshold).ResizeBmp(maxWidth, maxHeight).MakeTransparentBmp(threshold);
        }

        public static Bitmap ResizeBmp(this Bitmap sourceBmp, int maxWidth, int maxHeight)
        {
            // Bitmaps narrower than 800 pixels are returned as the same instance, whatever
            // maxWidth and maxHeight are.
            if (sourceBmp.Width < 800)
                return sourceBmp;
            float num1 = (float)maxHeight / (float)sourceBmp.Height;
            float num2 = (float)maxWidth / (float)sourceBmp.Width;
            // The smaller ratio keeps the aspect ratio within both limits, and it exceeds 1 when
            // the limits are larger than the image. For example, 2000x1000 with a maximum of
            // 500x400 gives ratios 0.4 and 0.25, so the factor is 0.25 and the result is 500x250.
            // Sizes are truncated.
            float num3 = num1 < num2 ? num1 : num2;
            int width = (int)((float)sourceBmp.Width * num3);
            int height = (int)((float)sourceBmp.Height * num3);
            Bitmap dest = new Bitmap(width, height);
            using (Graphics graphics = Graphics.FromImage(dest))
            {
                graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(sourceBmp, 0, 0, width, height);
            }
            return dest;
        }

        /// <summary>
        /// Changes the bitmap in place and returns it. Pixels with all channels above threshold are
        /// first set to pure white, so that MakeTransparent, which matches one exact color, clears
        /// every near-white pixel. For the same threshold, this is the exact complement of
        /// CropWhiteSpace's dark-pixel test.
        /// </summary>
        public static Bitmap MakeTransparentBmp(this Bitmap bmp, int threshold)
        {
            for (int y = 0; y < bmp.Height; ++y)
            {
                for (int x = 0; x < bmp.Width; ++x)
                {
                    Color pixel = bmp.GetPixel(x, y);
                    if ((int)pixel.R > threshold && (int)pixel.G > threshold && (int)pixel.B > threshold)
                        bmp.SetPixel(x, y, Color.White);
                }
            }
            bmp.MakeTransparent(Color.White);
            return bmp;
        }

        private static bool _ShowProgress = true;
        public static string OnlyAutomaticData = "OnlyAutomaticData";
        private static AffiliationObjectTypedList coll = AffiliationObjectCollection.AffObjectColl;
        private static string[] fields = new string[0];
        public static string fontFamilyName = "Segoe UI";
        private static EventHandler leaveBaseEditEventHandler = null;
        private static EventHandler leaveRtfTextEventHandler = null;
        private static EventHandler tryConvertEditValueHandler = null;
        /// <summary>
        /// Holds the result picked by AddWorstResultWithAdditionResult, AddMaxResult and
        /// AddMinResult. Each resets it first, so it holds only the most recent pick, and it is
        /// shared by all callers.
        /// </summary>
        private static RowDataValueObject resultOld = null;

        /// <summary>
        /// Looks only at the editor's direct child controls and returns the first TextBoxMaskBox,
        /// or null when there is none.
        /// </summary>
        internal static TextBoxMaskBox GetTextBoxMaskBox(BaseEdit editor)
        {
            foreach (Control control in editor.Controls)
            {
                if (control is TextBoxMaskBox)
                    return control as TextBoxMaskBox;
            }
            return null;
        }
	}
}
