/*
 * Describes one report variation file: the certificate id, template name and culture read from its
 * parsed content, the file itself, and the report plugin attached to it, from which a display name
 * is built.
 */
using System;
using System.Globalization;
using System.IO;
using Manager.AppUtility;
using InterLayer.LanguageSupport;
using Ml2Rep;
using InterLayer.Certificates;
using Manager.Util;
using Reports.Helper;
using Reports.Interfaces;
using WData;

namespace Reports.Components
    {
    public class MlReport
        {
        #region Constructors

        public MlReport(IReportPlugin _iReport)
            {
            IReport = _iReport;
            }

        /// <summary>
        /// Takes the id, template name and language from a parsed variation result. The certificate
        /// lookup only confirms that the id exists, and construction aborts with an exception if it
        /// does not. int.Parse and the CultureInfo constructor throw on a non-numeric id or an
        /// unknown culture name.
        /// </summary>
        public MlReport(CResultEntity cre, string file)
            {
            this.Id = int.Parse(cre.TemplateEnumId);
            var cert = InterLayer.InterLayer.IntLayer.Certificates.GetById(int.Parse(cre.TemplateEnumId));
            if (cert == null) throw new Exception("Can not find certificate when loading MLReport. Id= " + cre.TemplateEnumId);


            this.TemplateName = cre.TemplateName;
            this.CultureInfo = new CultureInfo(cre.TemplateLanguage);
            this.FileInfo = new FileInfo(file);
            }

        #endregion Constructors

        #region Properties

        public int Id { get; set; }

        public CultureInfo CultureInfo { get; set; }

        public FileInfo FileInfo { get; set; }

        public IReportPlugin IReport { get; set; }


        public string TemplateName { get; set; }

        /// <summary>
        /// IReport must be assigned before this is read, since both branches consult it.
        /// </summary>
        public string DispayName {
            get {
                if (this.IReport.GetCertificateCaptionFromMLRepFile) { return this.TemplateName; } return this.IReport.CertificateDefinition.Caption + " "
                        + ApplicationObjectHelper.GetMyCultureInfoText(CultureInfo);
                }
                }

        public Language Language { get; set; } = Constants.CurrentLanguage;

		#endregion Properties
		}
    }
