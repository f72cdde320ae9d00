/*
 * Contract for a disposable report plugin that describes one certificate type. It has naming and
 * folder data, capability flags, PDF page settings, page lists and messages, plus two methods that
 * build wizard data and the wizard's page list. MlReports attaches a plugin to each variation file
 * by matching CertificateDefinition.Id, and MlReport builds its display name from this contract.
 */
using System;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.Utils.DragDrop;
using DevExpress.XtraEditors;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraBars;
using System.Drawing;
using Manager.Database.GUIDataHelper;
using System.Xml.Serialization;
using Manager.Database.Interfaces;
using Manager.Util;
using InterLayer.Core;
using static InterLayer.InterLayer;
using PdfSharp.Pdf;
using Reports.Helper;
using System.Globalization;
using Reports.Components;
using Ml2Rep;
using InterLayer.Certificates;
using WData;
using WData.Interfaces;
using System.ComponentModel;

namespace Reports.Interfaces
    {
    public interface IReportPlugin : IDisposable
        {
        string CertificateName { get; set; }
        string CertificateCaption { get; set; }
        string CertificateDisplayableCaption{ get; }
        string CertificateGroup { get; set; }
        string CertificateFolder { get; set; }
        bool IsPreprintedReady { get; }
        bool IsAddPageReady { get; }
        bool IsAddLogoReady { get; }
        bool IsFixedLogoReady { get; }
        bool IsMultiLanguageSupported { get; }
        bool IsMultiSelectedSingleReport { get; }
        bool IsMultiSelectedReport { get; }
        /// <summary>
        /// When true, MlReport.DispayName returns the template name from the variation file.
        /// Otherwise it joins the certificate caption with the culture's text.
        /// </summary>
        bool GetCertificateCaptionFromMLRepFile { get; }
        bool IsOld { get; }
        bool IsTextPositionConsider { get; }
        bool IsNotPrintFirstTablePage { get; }
        string CertificateOwnerLink { get; }
        MlReport MlReport { get; set; }
        CResultEntity CResultEntity { get; }
        RecursiveTreeViewData FocusedData { get; set; }

        Color EditControlBackColor { get; set; }
        /// <summary>
        /// Its Id is the key MlReports uses to pair a plugin with each variation file. If two
        /// plugins share an Id, the first in ReportPluginManager's list wins.
        /// </summary>
        Certificate CertificateDefinition { get; set; }

        Dictionary<string, string> PdfPageDictionary { get; set; }

        List<InsertedPageTypePair> AddPagesList { get; set; }
        
        List<IndependentCertPages> AddIndependentCertPagesList { get; set; }

        List<string> Messages { get; set; }
        Size pdfPrintArea { get; set; }

        int RowLevelHeight { get; set; }

        CultureInfo CertificateCulture { get; set; }


        WizardData CreateWizardData(RecursiveTreeViewdataCollection recursiveDataCol, System.Collections.Generic.IEnumerable<ITreeViewData> focusedTVD, String certName);

        BindingList<ReportPageInfo> GetWizardPageAndData(IWizardObject wizardStructureObject, ReportInfoHolder wizardData);
        }
    }
