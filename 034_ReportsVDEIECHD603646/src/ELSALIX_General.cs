/*
 * Builds one certificate report type: it sets the certificate's metadata, creates the wizard
 * pages, and fills report rows and stored results from measurement data. GetWizardPageAndData
 * picks the pages by the wizard object's ID. Object 1 gets a single page. Object 2 gets chained
 * table pages from createPage2 and createPage3, and, only for the last wizard object, one PDF
 * viewer page per page of the tree-structure PDF from createPage4. That PDF stream is kept on
 * WizardData, so it is made once and reused on later calls. The three overrides are called from
 * the VDEClass base to fill columns of a DataRow, keyed by parameter ID strings, and to add
 * pass/fail or worst-case StoredData entries.
 */
using DevExpress.Pdf;
using DevExpress.XtraPdfViewer;
using InterLayer.Common.CommonSimpleNodes;
using InterLayer.Core;
using InterLayer.Wizard.WizardParameters;
using Manager.Database;
using Manager.Database.GUIDataHelper;
using Manager.Database.Interfaces;
using Manager.Database.Rules;
using Manager.Util;
using Reports.Interfaces;
using ResourceDealer.Properties;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using WData;
using WData.Interfaces;


namespace Reports.VDE.IEC_HD_60364_6
{
    /// <summary>
    /// Report class for the IEC/HD 60364-6 certificate; page creation and result mapping are driven
    /// by numeric wizard object, parameter and result IDs.
    /// </summary>
    public class ELSALIX_General : VDEClass
    {
        public ELSALIX_General()
        {
            // Looks up the certificate definition by name; later parameter lookups pass it to
            // WizardParameters(...), so they depend on this value.
            this.CertificateDefinition = InterLayer.InterLayer.IntLayer.Certificates.GetByName("IEC-HD_60364-6", false);
            // The certificate name is taken from the assembly that holds this type, not from a
            // literal.
            this.CertificateName = MAssembly.GetAssemblyName(this.GetType());
            this.CertificateCaption = " IEC/HD 60364-6 - ENG";
            this.CertificateGroup = ResourceDealer.Properties.Resources.CertificateGroup;
            this.IsPreprintedReady = false;
            this.IsAddLogoReady = true;
            this.EditControlBackColor = System.Drawing.Color.Transparent;
            // These flags are read outside this class; here they are only set once, when the
            // object is built.
            this.IsTextPositionConsider = true;
            this.IsMultiLanguageSupported = true;
        }

        /// <summary>
        /// Returns the controls for one wizard step, chosen by wizardStructureObject.ObjectID. ID 1
        /// gives one page. ID 2 gives the table pages, then the fixed page-3 set, then the PDF
        /// pages if this is the last step. Any other ID gives an empty list.
        /// </summary>
        public override List<Control> GetWizardPageAndData(IWizardObject wizardStructureObject, WizardData wizardData)
        {
            List<Control> controls = new List<Control>();
            // Shared holder for the page being built; each create method sets its own page and
            // does not read this value.
            CertificatePage page = null;


            switch (wizardStructureObject.ObjectID)
            {
                case 1:
                    page = new ELSALIX_General_1(wizardStructureObject, this);
                    page.Cert = this.CertificateDefinition;
                    page.Text = wizardStructureObject.Name;

                    // Fills the page's controls from the wizard object and the certificate before
                    // the page is added.
                    ReportUtils.FillAndModifyPageControls(page, wizardStructureObject, this.CertificateDefinition, this.EditControlBackColor, this);


                    controls.Add(page);
                    break;

                // The order of the three calls sets the order of the pages in the returned list:
                // the page-2 tables, then page 3, then the PDF pages.
                case 2:
                    //PAGE 2
                    createPage2((WizardStructureObject)wizardStructureObject, controls, page);

                    //PAGE 3
                    createPage3((WizardStructureObject)wizardStructureObject, controls, page);

                    //PAGE 4
                    if (wizardStructureObject.Equals(wizardData.WizardStructureObjectList.Last()))
                        createPage4((WizardStructureObject)wizardStructureObject, controls, page, wizardData);

                    // The Last() check is by Equals on the wizard object list, so PDF pages are
                    // added only once, after the final structure object.
                    break;
            }


          



            return controls;
        }

        /// <summary>
        /// Splits the tree-structure PDF into single-page documents and shows each in a new
        /// ELSALIX_General_4 page. With three source pages, this gives three wizard pages, one per
        /// PDF page. Nothing is added in template-edit mode or when no non-empty stream can be had.
        /// </summary>
        private void createPage4(WizardStructureObject wizardStructureObject, List<Control> controls, CertificatePage page, WizardData wizData)
        {
            #region Normal
            // pdfDocProcessor holds the whole document and is used only for its page count;
            // pdfDocProcessor1 is reloaded and trimmed to one page on each pass.
            PdfDocumentProcessor pdfDocProcessor = new PdfDocumentProcessor();
            PdfDocumentProcessor pdfDocProcessor1 = new PdfDocumentProcessor();
            // In template-edit mode, no data source is built and no PDF pages are produced.
            if (!wizData.IsTemplateEdit)
            {
                //Veri kaynağını ayarla
                if (wizData.TreeStructureStream == null && FocusedData != null)
                {
                    // The stream is built only when none is cached and a focused data item exists.
                    // The result is stored on wizData, so later calls skip this step.
                    var listTreeViewData = new ListTreeViewData();
                    this.CreateDataSource(this.FocusedData, listTreeViewData);
                    page = new ELSALIX_General_4(wizardStructureObject);
                    // The ELSALIX_General_4 instance here is used only to render the tree list to
                    // a stream; a fresh page is created later for each PDF page.
                    wizData.TreeStructureStream = ((ELSALIX_General_4)page).GetTreeListStream(listTreeViewData);
                }

                // A zero-length stream counts as no PDF, so no pages are added.
                if (wizData.TreeStructureStream != null && (!wizData.TreeStructureStream.Length.Equals(0)))
                {
                    pdfDocProcessor.LoadDocument(wizData.TreeStructureStream);
                    // One slot per source page; each slot gets a processor that holds just that
                    // page.
                    PdfDocumentProcessor[] pdfDocProcArray = new PdfDocumentProcessor[pdfDocProcessor.Document.Pages.Count];
                    pdfDocProcessor1.LoadDocument(wizData.TreeStructureStream);
                    // The page index starts at 1 to match the 1-based page numbers used by
                    // DeletePage.
                    int pdfDocProcIdx = 1;

                    // Trace for 3 pages. Pass 1 trims a full copy down to page 1. The next copy
                    // drops 1 leading page, and pass 2 trims it to page 2. The last copy drops 2
                    // leading pages, so pass 3 keeps page 3 and stops.
                    for (;pdfDocProcIdx <= pdfDocProcessor.Document.Pages.Count;pdfDocProcIdx++)
                    {
                        // Deletes from the end until one page is left, so the first page remaining
                        // is the page for this index.
                        while (pdfDocProcessor1.Document.Pages.Count() > 1)
                        {
                            pdfDocProcessor1.DeletePage(pdfDocProcessor1.Document.Pages.Count);
                        }
                        // Stores the trimmed processor itself; a new processor is created for the
                        // next index, so the stored one is not changed again.
                        pdfDocProcArray[pdfDocProcIdx-1] = pdfDocProcessor1;

                        // Stops after the last page, so no extra copy is loaded once every slot is
                        // filled.
                        if (pdfDocProcIdx.Equals(pdfDocProcessor.Document.Pages.Count))
                            break;

                        //Pdf dosyasını oluştur
                        pdfDocProcessor1 = new PdfDocumentProcessor();
                        // Each copy is loaded again from the same cached stream, so every copy
                        // starts as the full document.
                        pdfDocProcessor1.LoadDocument(wizData.TreeStructureStream);

                        // Drops the first pdfDocProcIdx pages, so the copy starts at the next page
                        // to extract.
                        for (int i = 1; i <= pdfDocProcIdx; i++)
                            pdfDocProcessor1.DeletePage(1);
                    }

                    // One wizard page is built for each single-page PDF, in source page order.
                    foreach (var pdf in pdfDocProcArray)
                    {
                        page = new ELSALIX_General_4(wizardStructureObject);
                        page.Cert = this.CertificateDefinition;
                        page.Text = wizardStructureObject.Name;
                        ReportUtils.FillAndModifyPageControls(page, wizardStructureObject, this.CertificateDefinition, this.EditControlBackColor, this);

                        // Only the first PdfViewer on the page gets the document, because of the
                        // break below.
                        foreach (var pageControl in page.Controls)
                        {
                            if (pageControl is PdfViewer)
                            {
                                // Each viewer gets its own MemoryStream, saved from that page's
                                // processor.
                                Stream s = new MemoryStream();
                                // The stream is kept in the viewer's Tag, so the page holds a
                                // reference to the data it shows.
                                pdf.SaveDocument(s);
                                (pageControl as PdfViewer).LoadDocument(s);
                                (pageControl as PdfViewer).Tag = s;
                                break;
                            }
                        }

                        //Dosyayı göster
                        controls.Add(page);
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Adds the page-2 table pages to controls, and nothing when the wizard object has no
        /// tables. FillTable(1, controls) returns the next page to fill, or null, so the loop
        /// builds as many pages as FillTable hands back.
        /// </summary>
        private void createPage2(WizardStructureObject wizardStructureObject, List<Control> controls, CertificatePage page)
        {
            if (wizardStructureObject.WizardObjectData.WizardTables.Count <= 0) return;

            page = new ELSALIX_General_2(wizardStructureObject, this.CertificateDefinition);
            page.Text = wizardStructureObject.Name;

            // Each page in the chain gets the same title and the same control filling before its
            // table is filled.
            while (page != null)
            {
                page.Text = wizardStructureObject.Name;
                ReportUtils.FillAndModifyPageControls(page, wizardStructureObject, this.CertificateDefinition, this.EditControlBackColor, this);
                // FillTable adds pages to controls and returns a continuation page, or null when
                // the table data is used up.
                page = page.FillTable(1, controls);
            }
        }

        /// <summary>
        /// Builds the page-3 chain in the same way as createPage2, but with start value 101 and
        /// with no check for empty tables, so at least one page is always processed.
        /// </summary>
        private void createPage3(WizardStructureObject wizardStructureObject, List<Control> controls, CertificatePage page)
        {
            page = new ELSALIX_General_3();
            page.Text = wizardStructureObject.Name;
            // WizardObject and Cert are set on the page because this constructor takes no
            // arguments, unlike the ones for pages 2 and 4.
            page.WizardObject = wizardStructureObject;
            page.Cert = this.CertificateDefinition;
            while (page != null)
            {
                page.Text = wizardStructureObject.Name;
                ReportUtils.FillAndModifyPageControls(page, wizardStructureObject, this.CertificateDefinition, this.EditControlBackColor, this);
                page = page.FillTable(101, controls);
            }
        }

        /// <summary>
        /// Writes one wizard parameter into the row, in a column named by the parameter ID, and
        /// adds that column if it is missing. Parameter 174 is combined with the value of XML
        /// parameter 113 from the tree data as "main/extra", with "--" for an empty part. For
        /// example, "230" and "" give "230/--". Both empty leave the cell untouched.
        /// </summary>
        protected override void fillWizardRowDataWithAddParam(WizardParameter wizardParameter, DataRow row, object propertyValue, ITreeViewData treeViewData)
        {
            DataColumnCollection columns = row.Table.Columns;
            int id = wizardParameter.Id;
            string id_str = id.ToString();
            // Columns are created on demand, so the table's schema grows with the parameters that
            // are actually written.
            if (!columns.Contains(id_str))
            {
                DataColumnCollection columns2 = row.Table.Columns;
                id = wizardParameter.Id;
                string str2 = id.ToString();
                columns2.Add(str2);
            }

            id = wizardParameter.Id;
            // Only parameter 174 gets the combined format; every other ID is written as its
            // converted value in the else branch.
            if (id == 174)
            {
                int additionPropParamId = 113;
                // Finds, under the Parameters element, the Parameter whose Id attribute is "113",
                // and reads its Value text.
                var additionalPropValue = treeViewData.Element.Element(MStructure.Parameters.StringValue).Descendants(MStructure.Parameter.StringValue).
                                                FirstOrDefault(p => p.Attribute(MStructure.Id.StringValue).Value.Equals(additionPropParamId.ToString())).
                                                Element(MStructure.Value.StringValue).Value.ToString();

                // The single & evaluates both checks. When both the extra value and the converted
                // main value are empty, the cell is left as it was.
                if (String.IsNullOrEmpty(additionalPropValue) & String.IsNullOrEmpty(DataConverter.ConvertStoredValue(wizardParameter, propertyValue).ToString()))
                {
                    return;
                }
                
                if (String.IsNullOrEmpty(additionalPropValue))
                {
                    // An empty extra value is shown as "--" after the slash.
                    additionalPropValue = "--";
                }
                if (!String.IsNullOrEmpty(DataConverter.ConvertStoredValue(wizardParameter, propertyValue).ToString()))
                {
                    id = wizardParameter.Id;
                    // Example: converted value "0.4" and extra "12" give "0.4/12".
                    row[id.ToString()] = DataConverter.ConvertStoredValue(wizardParameter, propertyValue) + "/" + additionalPropValue;
                }
                else
                {
                    id = wizardParameter.Id;
                    // Reached when only the extra value is set. For example, extra "12" gives
                    // "--/12".
                    row[id.ToString()] = "--" + "/" + additionalPropValue;
                }
                return;
            }
            else
            {
                id = wizardParameter.Id;
                row[id.ToString()] = DataConverter.ConvertStoredValue(wizardParameter, propertyValue);
            }
        }

        /// <summary>
        /// Adds stored results to the wizard object for one tree node, chosen by
        /// data.iTVD.ObjectID. IDs 15 to 29 each build a pass/fail status from measurements 7 and
        /// 166, with result ID 21, under their own result ID. That ID is ObjectID plus 69, so 15
        /// maps to 84 and 29 maps to 98. Only ID 30 goes on to the combined below-limit result 83.
        /// ID 2 and all other IDs add nothing.
        /// </summary>
        protected override void addResultsToStoredDataCollection(IWizardObject objekt, RecursiveTreeViewData data)
        {
            // storedData is passed in as null for each case, and what AddPFStatusToWizardObject
            // returns is not used after that.
            StoredData storedData = null;
            List<RowDataValueObject> values = new List<RowDataValueObject>();
            int resultID = 0;
            switch (data.iTVD.ObjectID)
            {
                //ILK TABLO   - TABLO KULLANILMIYOR
                case 2:
                    // Object 2 returns without adding anything; clearing the new, empty list has
                    // no effect on the result.
                    values.Clear();
                    return;

                #region Continuity
                // Each case from here to 29 is the same apart from resultID. An edit to the
                // measurement IDs has to be made in every case to keep them alike.
                case 15: //R1 - Continuity
                    values.Clear();
                    resultID = 84;
                    values.AddRange(WizardDataHelper.GetRowDataValueObject(data, 7, null, 21, objekt.Instruments));
                    values.AddRange(WizardDataHelper.GetRowDataValueObject(data, 166, null, 21, objekt.Instruments));

                    // Adds a pass/fail status to objekt under resultID, based on the collected
                    // values.
                    storedData = ReportUtils.AddPFStatusToWizardObject(objekt, storedData, values, resultID);
                    return;

                case 16: //"(R1 + R2)
                    values.Clear();
                    resultID = 85;
                    values.AddRange(WizardDataHelper.GetRowDataValueObject(data, 7, null, 21, objekt.Instruments));
                    values.AddRange(WizardDataHelper.GetRowDataValueObject(data, 166, null, 21, objekt.Instruments));

                    storedData = ReportUtils.AddPFStatusToWizardObject(objekt, storedData, values, resultID);
                    return;

                case 17: //R2 - Continuity
                    values.Clear();
                    resultID = 86;
                    values.AddRange(WizardDataHelper.GetRowDataValueObject(data, 7, null, 21, objekt.Instruments));
                    values.AddRange(WizardDataHelper.GetRowDataValueObject(data, 166, null, 21, objekt.Instruments));

                    storedData = ReportUtils.AddPFStatusToWizardObject(objekt, storedData, values, resultID);
                    return;

                case 18: //Rin - Local Earth Continuity
                    values.Clear();
                    resultID = 87;
                    values.AddRange(WizardDataHelper.GetRowDataValueObject(data, 7, null, 21, objekt.Instruments));
                    values.AddRange(WizardDataHelper.GetRowDataValueObject(data, 166, null, 21, objekt.Instruments));

                    storedData = ReportUtils.AddPFStatusToWizardObject(objekt, storedData, values, resultID);
                    return;

                case 19: //R2 - Supplementary Bonding
                    values.Clear();
                    resultID = 88;
                    values.AddRange(WizardDataHelper.GetRowDataValueObject(data, 7, null, 21, objekt.Instruments));
                    values.AddRange(WizardDataHelper.GetRowDataValueObject(data, 166, null, 21, objekt.Instruments));

                    storedData = ReportUtils.AddPFStatusToWizardObject(objekt, storedData, values, resultID);
                    return;

                case 20: //R1 - Isolation Monitoring
                    values.Clear();
                    resultID = 89;
                    values.AddRange(WizardDataHelper.GetRowDataValueObject(data, 7, null, 21, objekt.Instruments));
                    values.AddRange(WizardDataHelper.GetRowDataValueObject(data, 166, null, 21, objekt.Instruments));

                    storedData = ReportUtils.AddPFStatusToWizardObject(objekt, storedData, values, resultID);
                    return;

                case 21: // R2 Isolation Monitoring
                    values.Clear();
                    resultID = 90;
                    values.AddRange(WizardDataHelper.GetRowDataValueObject(data, 7, null, 21, objekt.Instruments));
                    values.AddRange(WizardDataHelper.GetRowDataValueObject(data, 166, null, 21, objekt.Instruments));

                    storedData = ReportUtils.AddPFStatusToWizardObject(objekt, storedData, values, resultID);
                    return;

                case 22: //R3 PRCD
                    values.Clear();
                    resultID = 91;
                    values.AddRange(WizardDataHelper.GetRowDataValueObject(data, 7, null, 21, objekt.Instruments));
                    values.AddRange(WizardDataHelper.GetRowDataValueObject(data, 166, null, 21, objekt.Instruments));

                    storedData = ReportUtils.AddPFStatusToWizardObject(objekt, storedData, values, resultID);
                    return;

                case 23: //(R1 + R3)
                    values.Clear();
                    resultID = 92;
                    values.AddRange(WizardDataHelper.GetRowDataValueObject(data, 7, null, 21, objekt.Instruments));
                    values.AddRange(WizardDataHelper.GetRowDataValueObject(data, 166, null, 21, objekt.Instruments));

                    storedData = ReportUtils.AddPFStatusToWizardObject(objekt, storedData, values, resultID);
                    return;

                case 24: //RFC outside Power up
                    values.Clear();
                    resultID = 93;
                    values.AddRange(WizardDataHelper.GetRowDataValueObject(data, 7, null, 21, objekt.Instruments));
                    values.AddRange(WizardDataHelper.GetRowDataValueObject(data, 166, null, 21, objekt.Instruments));

                    storedData = ReportUtils.AddPFStatusToWizardObject(objekt, storedData, values, resultID);
                    return;

                case 25: //RFC inside Power up
                    values.Clear();
                    resultID = 94;
                    values.AddRange(WizardDataHelper.GetRowDataValueObject(data, 7, null, 21, objekt.Instruments));
                    values.AddRange(WizardDataHelper.GetRowDataValueObject(data, 166, null, 21, objekt.Instruments));

                    storedData = ReportUtils.AddPFStatusToWizardObject(objekt, storedData, values, resultID);
                    return;

                case 26: //Rnom
                    values.Clear();
                    resultID = 95;
                    values.AddRange(WizardDataHelper.GetRowDataValueObject(data, 7, null, 21, objekt.Instruments));
                    values.AddRange(WizardDataHelper.GetRowDataValueObject(data, 166, null, 21, objekt.Instruments));

                    storedData = ReportUtils.AddPFStatusToWizardObject(objekt, storedData, values, resultID);
                    return;

                case 27: //Radial
                    values.Clear();
                    resultID = 96;
                    values.AddRange(WizardDataHelper.GetRowDataValueObject(data, 7, null, 21, objekt.Instruments));
                    values.AddRange(WizardDataHelper.GetRowDataValueObject(data, 166, null, 21, objekt.Instruments));

                    storedData = ReportUtils.AddPFStatusToWizardObject(objekt, storedData, values, resultID);
                    return;

                case 28: //Unknown
                    values.Clear();
                    resultID = 97;
                    values.AddRange(WizardDataHelper.GetRowDataValueObject(data, 7, null, 21, objekt.Instruments));
                    values.AddRange(WizardDataHelper.GetRowDataValueObject(data, 166, null, 21, objekt.Instruments));

                    storedData = ReportUtils.AddPFStatusToWizardObject(objekt, storedData, values, resultID);
                    return;

                case 29: //Ex-e testing
                    values.Clear();
                    resultID = 98;
                    values.AddRange(WizardDataHelper.GetRowDataValueObject(data, 7, null, 21, objekt.Instruments));
                    values.AddRange(WizardDataHelper.GetRowDataValueObject(data, 166, null, 21, objekt.Instruments));

                    storedData = ReportUtils.AddPFStatusToWizardObject(objekt, storedData, values, resultID);
                    return;

                // Case 30 uses break instead of return, so it is the only path that reaches the
                // combined result after the switch.
                case 30: //Earthnet  R3
                    break;

                    #endregion

                // Unknown object IDs return without adding anything.
                default:
                    return;
            }

            //Add general result if every result below limit
            values.Clear();
            // Collects the results for every measurement that the combined status covers. Several
            // measurements are read with more than one result ID (205, 43, 42, 261).
            values.AddRange(WizardDataHelper.GetRowDataValueObject(data, 15, null, 205, objekt.Instruments));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(data, 16, null, 205, objekt.Instruments));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(data, 65, null, 205, objekt.Instruments));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(data, 20, null, 43, objekt.Instruments));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(data, 21, null, 42, objekt.Instruments));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(data, 22, null, 43, objekt.Instruments));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(data, 168, null, 205, objekt.Instruments));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(data, 110, null, 261, objekt.Instruments));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(data, 111, null, 261, objekt.Instruments));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(data, 112, null, 261, objekt.Instruments));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(data, 183, null, 261, objekt.Instruments));
            // The combined entry is added only when at least one value was found, so a node with
            // no matching data stores no result 83.
            if (values.Count > 0)
            {
                // CompareResults with BelowLimitStatusRule reduces all the values to one
                // ResultValue, which is stored under ID 83.
                storedData = new StoredData(83, WizardDataHelper.CompareResults(values, new BelowLimitStatusRule()).ResultValue);
                objekt.WizardObjectData.WizardStoredData.Add(storedData);
            }
        }

        /// <summary>
        /// Fills the summary columns of a report row from one node's measurements, in a fixed
        /// order. Worst-case values go to parameters 166 to 168 and 172 to 179. Function values go
        /// to 169 to 171 and 175, but only where the cell is still empty. A third value is appended
        /// to 173, and 174 gets a prefix. Parameter 161 gets the table's row count.
        /// </summary>
        protected override void fillStructureObjectWithResults(DataRow row, RecursiveTreeViewData viewdata, Instruments listInstr)
        {
            WizardParameter wizardParameter;
            List<RowDataValueObject> values = new List<RowDataValueObject>();
            List<RowDataValueObject> parameterValues = new List<RowDataValueObject>();

            // Values for measurements 7 and 166 (result 21) and 94, 111 and 112 (result 253) are
            // all read under 152 in the third argument. Only the entries that pass the LINQ filter
            // count toward the worst result.
            values.Clear();
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 7, 152, 21, listInstr));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 94, 152, 253, listInstr));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 111, 152, 253, listInstr));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 112, 152, 253, listInstr));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 166, 152, 21, listInstr));
            // Parameter 166 takes the worst of the entries whose ParameterValue is "Rpe" or null.
            ReportUtils.AddWorstResult(row, InterLayer.InterLayer.IntLayer.WizardParameters(this.CertificateDefinition).GetById(166), from x in values
                                                                                                                                     where x.ParameterValue == "Rpe" || x.ParameterValue == null
                                                                                                                                     select x);

            // The same set of values is collected again, because the list was cleared after the
            // first filter.
            values.Clear();
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 7, 152, 21, listInstr));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 94, 152, 253, listInstr));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 111, 152, 253, listInstr));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 112, 152, 253, listInstr));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 166, 152, 21, listInstr));
            // Parameter 167 takes the worst of the same kind of values, filtered to ParameterValue
            // "Local".
            ReportUtils.AddWorstResult(row, InterLayer.InterLayer.IntLayer.WizardParameters(this.CertificateDefinition).GetById(167), from x in values
                                                                                                                                     where x.ParameterValue == "Local"
                                                                                                                                     select x);

            values.Clear();
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 4, null, 9, listInstr));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 171, null, 11, listInstr));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 171, null, 12, listInstr));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 171, null, 13, listInstr));
            // Parameter 168 takes the worst of all the listed values, with no filter.
            ReportUtils.AddWorstResult(row, InterLayer.InterLayer.IntLayer.WizardParameters(this.CertificateDefinition).GetById(168), values);

            parameterValues.Clear();
            // Gathers every measurement ID under each of the functions 108, 28 and 29 in one list.
            // Each target column below then keeps only the entries for its own function.
            foreach (int functionId in new[] { 108, 28, 29 })
            {
                foreach (int measurementId in new[] { 15, 16, 65, 18, 17, 35, 110, 111, 112, 113, 183, 167, 168 })
                {
                    parameterValues.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, measurementId, functionId, null, listInstr));
                }
            }

            wizardParameter = InterLayer.InterLayer.IntLayer.WizardParameters(this.CertificateDefinition).GetById(169);
            if (!row.Table.Columns.Contains(wizardParameter.Id.ToString()))
            {
                row.Table.Columns.Add(wizardParameter.Id.ToString());
            }
            // The function values are written only when the cell is still empty, so a value
            // already in the row wins.
            if (String.IsNullOrEmpty(row[wizardParameter.Id.ToString()].ToString()))
            {
                // Parameter 169 gets the non-empty values whose ParameterId is 108.
                ReportUtils.AddRowParameterValue(row, wizardParameter, from x in parameterValues
                                                                       where x.ParameterId == 108 && x.ParameterValue != ""
                                                                       select x);
            }
            // Parameters 170 and 171 follow the same pattern for function IDs 28 and 29.
            wizardParameter = InterLayer.InterLayer.IntLayer.WizardParameters(this.CertificateDefinition).GetById(170);
            if (!row.Table.Columns.Contains(wizardParameter.Id.ToString()))
            {
                row.Table.Columns.Add(wizardParameter.Id.ToString());
            }
            if (String.IsNullOrEmpty(row[wizardParameter.Id.ToString()].ToString()))
            {
                ReportUtils.AddRowParameterValue(row, wizardParameter, from x in parameterValues
                                                                       where x.ParameterId == 28 && x.ParameterValue != ""
                                                                       select x);
            }
            wizardParameter = InterLayer.InterLayer.IntLayer.WizardParameters(this.CertificateDefinition).GetById(171);
            if (!row.Table.Columns.Contains(wizardParameter.Id.ToString()))
            {
                row.Table.Columns.Add(wizardParameter.Id.ToString());
            }
            if (String.IsNullOrEmpty(row[wizardParameter.Id.ToString()].ToString()))
            {
                ReportUtils.AddRowParameterValue(row, wizardParameter, from x in parameterValues
                                                                       where x.ParameterId == 29 && x.ParameterValue != ""
                                                                       select x);
            }

            // This overload takes two ID arguments after the null, and
            // AddWorstResultWithAdditionResult then joins the worst result with the extra
            // parameters 216 and 207, using "/".
            values.Clear();
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 15, null, 34, 205, listInstr));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 16, null, 34, 205, listInstr));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 65, null, 34, 205, listInstr));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 110, null, 271, 261, listInstr));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 111, null, 271, 261, listInstr));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 112, null, 271, 261, listInstr));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 183, null, 271, 261, listInstr));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 168, null, 34, 205, listInstr));
            // Parameter 172 gets the worst value combined with its extra results through the "/"
            // separator.
            ReportUtils.AddWorstResultWithAdditionResult(row, InterLayer.InterLayer.IntLayer.WizardParameters(this.CertificateDefinition).GetById(172), values, InterLayer.InterLayer.IntLayer.WizardParameters(this.CertificateDefinition).GetById(216), InterLayer.InterLayer.IntLayer.WizardParameters(this.CertificateDefinition).GetById(207), "/");

            // The same pattern for parameter 173, with the extra parameters 217 and 208 and
            // another set of measurement and result IDs.
            values.Clear();
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 17, null, 34, 205, listInstr));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 37, null, 34, 205, listInstr));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 18, null, 34, 205, listInstr));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 110, null, 270, 269, listInstr));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 111, null, 270, 269, listInstr));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 112, null, 270, 269, listInstr));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 113, null, 270, 269, listInstr));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 183, null, 270, 269, listInstr));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 167, null, 34, 205, listInstr));
            // Parameter 173 is extended with a third value in the steps below, so its cell ends up
            // in three slash-separated parts.
            ReportUtils.AddWorstResultWithAdditionResult(row, InterLayer.InterLayer.IntLayer.WizardParameters(this.CertificateDefinition).GetById(173), values, InterLayer.InterLayer.IntLayer.WizardParameters(this.CertificateDefinition).GetById(217), InterLayer.InterLayer.IntLayer.WizardParameters(this.CertificateDefinition).GetById(208), "/");

            values.Clear();
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 18, null, 41, listInstr));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 110, null, 41, listInstr));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 111, null, 41, listInstr));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 112, null, 41, listInstr));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 113, null, 41, listInstr));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 183, null, 41, listInstr));
            // The below-limit result for result ID 41 is converted to the unit prefix of parameter
            // 208 and formatted without its unit. An empty string means nothing to append.
            String result = new StoredValue(WizardDataHelper.CompareResults(values, new BelowLimitStatusRule()).ResultValue).ConvertToNewPrefix(((WizardParameter)InterLayer.InterLayer.IntLayer.WizardParameters(this.CertificateDefinition).GetById(208)).UnitAndPrefix).ToStringWithoutUnit();

            // Parameter 173 is fetched again because wizardParameter still holds parameter 171 at
            // this point.
            wizardParameter = InterLayer.InterLayer.IntLayer.WizardParameters(this.CertificateDefinition).GetById(173);
            if (!String.IsNullOrEmpty(result))
            {
                if (!row.Table.Columns.Contains(wizardParameter.Id.ToString()))
                {
                    row.Table.Columns.Add(wizardParameter.Id.ToString());
                }
                // When the cell already holds the two-part value, the new result becomes a third
                // part. For example, "0.5 / 0.3" becomes "0.5 / 0.3 / 0.2".
                if (!String.IsNullOrEmpty(row[wizardParameter.Id.ToString()].ToString()))
                {
                    row[wizardParameter.Id.ToString()] = row[wizardParameter.Id.ToString()].ToString() + @" / " + result;
                }
                else
                {
                    // With no earlier value, placeholders keep three parts, for example "-- / -- /
                    // 0.2".
                    row[wizardParameter.Id.ToString()] = @"-- / -- / " + result;
                }
            }
            else
            {
                // With no new result, an existing value gets " / --", so the three-part shape
                // stays the same. An empty cell is left empty.
                if (row.Table.Columns.Contains(wizardParameter.Id.ToString()))
                {
                    if (!String.IsNullOrEmpty(row[wizardParameter.Id.ToString()].ToString()))
                        row[wizardParameter.Id.ToString()] = row[wizardParameter.Id.ToString()].ToString() + @" / --";
                }
            }

            // Collects measurements 11 to 14, 110 and 183 under function 20, for parameter 174.
            parameterValues.Clear();
            parameterValues.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 11, 20, null, listInstr));
            parameterValues.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 12, 20, null, listInstr));
            parameterValues.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 13, 20, null, listInstr));
            parameterValues.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 14, 20, null, listInstr));
            parameterValues.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 110, 20, null, listInstr));
            parameterValues.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 183, 20, null, listInstr));
            wizardParameter = InterLayer.InterLayer.IntLayer.WizardParameters(this.CertificateDefinition).GetById(174);
            if (!row.Table.Columns.Contains(wizardParameter.Id.ToString()))
            {
                row.Table.Columns.Add(wizardParameter.Id.ToString());
            }

            // The value of parameter 215 in the row, if present, becomes the text before the slash
            // in parameter 174's cell.
            WizardParameter value = InterLayer.InterLayer.IntLayer.WizardParameters(this.CertificateDefinition).GetById(215);

            // Both the column check and the empty check are needed. The column may not exist yet,
            // and an empty value falls back to "--/".
            if (row.Table.Columns.Contains(value.Id.ToString()) && !String.IsNullOrEmpty(row[value.Id.ToString()].ToString()))
            {
                // AddRowParameterValueWithAddText is called without an empty-cell check, unlike
                // parameters 169 to 171 and 175.
                ReportUtils.AddRowParameterValueWithAddText(row, wizardParameter, from x in parameterValues
                                                            where x.ParameterId == 20 && x.ParameterValue != ""
                                                            select x, row[value.Id.ToString()].ToString() + "/");
            }
            else
            {
                ReportUtils.AddRowParameterValueWithAddText(row, wizardParameter, from x in parameterValues
                                                            where x.ParameterId == 20 && x.ParameterValue != ""
                                                            select x, "--" + "/");
            }

            // The same measurement set is collected under function 15, for parameter 175.
            parameterValues.Clear();
            parameterValues.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 11, 15, null, listInstr));
            parameterValues.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 12, 15, null, listInstr));
            parameterValues.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 13, 15, null, listInstr));
            parameterValues.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 14, 15, null, listInstr));
            parameterValues.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 110, 15, null, listInstr));
            parameterValues.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 183, 15, null, listInstr));
            wizardParameter = InterLayer.InterLayer.IntLayer.WizardParameters(this.CertificateDefinition).GetById(175);
            if (!row.Table.Columns.Contains(wizardParameter.Id.ToString()))
            {
                row.Table.Columns.Add(wizardParameter.Id.ToString());
            }
            // As with 169 to 171, a value already in the cell is kept.
            if (String.IsNullOrEmpty(row[wizardParameter.Id.ToString()].ToString()))
            {
                ReportUtils.AddRowParameterValue(row, wizardParameter, from x in parameterValues
                                                                       where x.ParameterId == 15 && x.ParameterValue != ""
                                                                       select x);
            }

            // Parameter 176 takes the worst of measurement 13 under result 31 and measurement 14
            // under results 124 and 125.
            values.Clear();
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 13, null, 31, listInstr));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 14, null, 124, listInstr));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 14, null, 125, listInstr));
            ReportUtils.AddWorstResult(row, InterLayer.InterLayer.IntLayer.WizardParameters(this.CertificateDefinition).GetById(176), values);

            values.Clear();
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 12, 19, 28, listInstr));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 14, null, 116, listInstr));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 14, null, 117, listInstr));
            // Keeps only results 116 or 117, plus function-19 entries whose ParameterValue is "1".
            // Other values of measurement 12 do not count.
            ReportUtils.AddWorstResult(row, InterLayer.InterLayer.IntLayer.WizardParameters(this.CertificateDefinition).GetById(177), from x in values
                                                                                                                                     where x.ResultId == 116 || x.ResultId == 117 || x.ParameterValue == "1"
                                                                                                                                     select x);

            values.Clear();
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 12, 19, 28, listInstr));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 14, null, 120, listInstr));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 14, null, 121, listInstr));
            // The same filter for parameter 178 uses results 120 or 121 and ParameterValue "5".
            ReportUtils.AddWorstResult(row, InterLayer.InterLayer.IntLayer.WizardParameters(this.CertificateDefinition).GetById(178), from x in values
                                                                                                                                     where x.ResultId == 120 || x.ResultId == 121 || x.ParameterValue == "5"
                                                                                                                                     select x);

            // Parameter 179 takes the worst result 114 across measurements 11 to 14, 110 and 183.
            values.Clear();
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 11, null, 114, listInstr));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 12, null, 114, listInstr));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 13, null, 114, listInstr));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 14, null, 114, listInstr));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 110, null, 114, listInstr));
            values.AddRange(WizardDataHelper.GetRowDataValueObject(viewdata, 183, null, 114, listInstr));
            ReportUtils.AddWorstResult(row, InterLayer.InterLayer.IntLayer.WizardParameters(this.CertificateDefinition).GetById(179), values);

            // Parameter 161 is set last and holds the number of rows in this row's table at the
            // time of the call, not a value from the node.
            wizardParameter = InterLayer.InterLayer.IntLayer.WizardParameters(this.CertificateDefinition).GetById(161);
            if (!row.Table.Columns.Contains(wizardParameter.Id.ToString()))
            {
                row.Table.Columns.Add(wizardParameter.Id.ToString());
            }
            // The count goes through DataConverter, as other stored values do, so it is formatted
            // for parameter 161.
            row[wizardParameter.Id.ToString()] = DataConverter.ConvertStoredValue(wizardParameter, row.Table.Rows.Count);
        }
    }

    
}
