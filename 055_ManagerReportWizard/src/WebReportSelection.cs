/*
 * Lets the user pick a web report template from the cloud and open the report built from it. When
 * the form is first shown, LoadTemplatesAsync creates the web reports service and fills the
 * read-only grid with the user's templates, and the create button is enabled only while a data row
 * is focused. Clicking the button checks the cloud connection, resolves the focused template and
 * the solrerel file to cloud content, asks the service for a report URI and opens it. The form
 * closes only when this succeeds, and a wait form covers both the load and the report request.
 */
using CommonControls;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraSplashScreen;
using Ion.Cloud.Auth.Models.Contracts;
using Ion.Cloud.Service;
using Ion.Cloud.Service.Models;
using Ion.Cloud.Wr.Service;
using Ion.Cloud.Wr.Service.Models;
using Ion.Tools.IonLogger;
using Ion.Cloud.Service.Models.BaseModels;
using Manager.AppUtility;
using Manager.Database.GUIDataHelper;
using Manager.Util;
using Manager.WindowsComponents;
using ResourceDealer.Properties;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Manager.ReportWizard
{
    public partial class WebReportSelection : XtraForm
    {
        public Action CreateFromTemplate;

        private readonly IAuthService authService;

        private readonly IIonLogger logger;

        private readonly ICloudService cloudService;

        private readonly string rootStructureObject;

        private readonly DealerSpecificPropertiesBase dealerSpecificProperties = DealerSpecificPropertiesBase.Current;

        private readonly CloudFileInformation solrerel;

        /// <summary>
        /// Cleared on the first Shown event, so the templates are fetched only once even if the
        /// form is shown again.
        /// </summary>
        private bool pendingLoadData = true;

        /// <summary>
        /// Assigned only by LoadTemplatesAsync when the user is logged in, and the create handler
        /// relies on it, so templates must be loaded before a report can be created.
        /// </summary>
        private IWebReportsService webReportsService;

        public Form FormToShow { get; set; }

        public bool PreparedToShow { get; set; }

        /// <summary>
        /// Stays true until LoadTemplatesAsync assigns a list, so it is still true when the user is
        /// not logged in or the template request fails; an empty list counts as loaded.
        /// </summary>
        public bool IsCertificateCollectionEmpty => templatesGridControl.DataSource == null;

        public WebReportSelection(CloudFileInformation solrerel, IAuthService authService, IIonLogger logger, ICloudService cloudService, string rootStructureObject)
        {
            InitializeComponent();
            this.authService = authService;
            this.logger = logger;
            this.cloudService = cloudService;
            this.rootStructureObject = rootStructureObject;
            this.solrerel = solrerel;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private async void btnCreateReport_ClickAsync(object sender, EventArgs e)
        {
            // Disabled before the first await, so a second click cannot start another request
            // while the availability check runs.
            btnCreateReport.Enabled = false;
            if ((await cloudService.IsAvailableAsync()).IsFailed)
            {
                Manager.WindowsComponents.Prompt.ShowMessageBoxError(Messages.ConnectionCloudLost);
                btnCreateReport.Enabled = true;
                return;
            }

            SplashScreenManager.ShowForm(typeof(IndependentControls.WaitFormAutoWidth));
            SplashScreenManager.Default.SetWaitFormCaption(Resources.PleaseWait);
            SplashScreenManager.Default.SetWaitFormDescription(Messages.OpeningWebReport);
            btnCreateReport.Enabled = false;

            try
            {
                // Paths under /Projects are read as project content. For example,
                // "/Projects/Files/Sales/a.repx" sets isProtected, becomes "/Files/Sales/a.repx",
                // and then becomes "/Sales/a.repx".
                var isProtected = false;
                var templatePath = templatesGridView.GetFocusedRowCellValue(colReportPath).ToString();
                if (templatePath.StartsWith("/Projects"))
                {
                    isProtected = true;
                    templatePath = templatePath.Remove(0, "/Projects".Length);
                }

                // The check includes the trailing slash, but only "/Files" is removed, so the
                // remaining path keeps its leading slash.
                if (templatePath.StartsWith("/Files/"))
                {
                    templatePath = templatePath.Remove(0, "/Files".Length);
                }

                var reportTemplateResult = await (isProtected ?cloudService.GetProjectContentInfoAsync(templatePath) :cloudService.GetContentInfoAsync(templatePath));
                if (reportTemplateResult.IsFailed)
                {
                    MLogger.WriteError("Failed to download report template content.", true);
                    // Returning here, or at any later failure, still runs the finally block but
                    // skips Close, so the form stays open with the button enabled for another try.
                    return;
                }

                IonFile ionFileReportTemplate = (IonFile)reportTemplateResult.Value;

                // An empty ProjectKey means the data file is a plain cloud file. Otherwise it is
                // read as project content, whether or not its folder starts with the project key
                // (a file saved into a project names its folder within the project).
                var solrerelFileResult = await solrerel.GetContentInfo();
                if (solrerelFileResult.IsFailed)
                {
                    MLogger.WriteError("Failed to download solrerel content.", true);
                    return;
                }

                IonFile ionFileSolrerel = solrerelFileResult.Value as IonFile;

                var uri = await webReportsService.GetReportUri(ionFileSolrerel, ionFileReportTemplate, null, rootStructureObject);

                if (uri.IsFailed)
                {
                    MLogger.WriteError("Failed to get report URI", true);
                    return;
                }

                MFile.OpenWithItsProgram(uri.Value.ToString());
            }
            finally
            {
                if (SplashScreenManager.Default != null)
                {
                    SplashScreenManager.CloseDefaultWaitForm();
                }

                btnCreateReport.Enabled = true;
            }

            // Reached only after the URI was opened, because each failure above returns first.
            Close();
        }

        private async void WebReportSelection_Shown(object sender, EventArgs e)
        {
            if (!pendingLoadData)
            {
                return;
            }

            pendingLoadData = false;
            try
            {
                SplashScreenManager.ShowForm(typeof(IndependentControls.WaitFormAutoWidth));
                SplashScreenManager.Default.SetWaitFormCaption(Resources.PleaseWait);
                SplashScreenManager.Default.SetWaitFormDescription(Messages.ConnectionToCloud);

                // The wait cursor lasts for the whole load and is restored when the using block
                // ends, even when loading throws into the catch below.
                using (new WaitCursor())
                    await LoadTemplatesAsync();
            }
            catch (Exception ex)
            {
                // Exceptions from the load are logged here rather than escaping this async void
                // handler, where no caller could catch them.
                MLogger.WriteError(ex.Message, true);
            }
            finally
            {
                if (SplashScreenManager.Default != null)
                {
                    SplashScreenManager.CloseDefaultWaitForm();
                }
            }
        }

        public async Task LoadTemplatesAsync()
        {
            if (authService.IsLoggedIn())
            {
                // A new service is built on each call from the dealer-specific web reports
                // endpoint, replacing any earlier instance.
                webReportsService = WebReportService.CreateInstance(authService, new WrConfig(dealerSpecificProperties.CloudWrEndpoint), logger);

                var templatesResult = await webReportsService.GetUserTemplates();
                if (templatesResult.IsFailed)
                {
                    MLogger.WriteError("Failed to retrieve web reports.", true);
                    return;
                }

                // The anonymous type's property names match the columns' FieldName values (Path,
                // Name, Modified, Version), so renaming one unbinds its column. The name loses its
                // extension, so "Invoice.repx" is shown as "Invoice".
                templatesGridControl.DataSource = templatesResult.Value.Select(
                    report => new
                    {
                        Path = report.Path,
                        Name = Path.GetFileNameWithoutExtension(report.Name),
                        Modified = report.Modified,
                        Version = report.Version
                    }
                ).ToList();
            }
            else
            {
                MLogger.Logger.Error("{0}: Not logged into cloud.", nameof(LoadTemplatesAsync));
            }
        }

        private void templatesGridView_RowCountChanged(object sender, EventArgs e)
        {
            // RowCount drops to zero when the auto-filter row hides every template, and focus can
            // rest on a non-data row such as the auto-filter row itself. In both cases there is no
            // template path to read, so the button is disabled.
            btnCreateReport.Enabled = templatesGridView.RowCount > 0 && templatesGridView.IsDataRow(templatesGridView.FocusedRowHandle);
        }

        private void templatesGridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            // Uses the handle of the row just focused, as given by the event.
            btnCreateReport.Enabled = templatesGridView.RowCount > 0 && templatesGridView.IsDataRow(e.FocusedRowHandle);
        }
    }
}
