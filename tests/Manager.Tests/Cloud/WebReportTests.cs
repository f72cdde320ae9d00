/*
 * Logs in with the fixture's API key, then builds WebReports/Templates on the cloud and uploads
 * one template there and one .solrerel file at the root. WebReportService must list exactly that
 * template and no filters. It must build an editor address for the uploaded file, and it must
 * report a failed result, not throw, for a file that is not on the server.
 */
using System.IO;
using Ion.Cloud.Auth;
using Ion.Cloud.Auth.Models;
using Ion.Cloud.Service;
using Ion.Cloud.Service.Models;
using Ion.Cloud.Service.Models.Configuration;
using Ion.Cloud.Service.Models.HttpResolver;
using Ion.Cloud.Wr.Service;
using Ion.Cloud.Wr.Service.Models;
using Ion.Tools.IonLogger;
using Serilog;
using Xunit;

namespace Manager.Tests.Cloud
{
    public class WebReportTests
    {
        [Fact]
        public void ListsTheTemplatesAndGivesTheEditorAddress()
        {
            using (var cloud = new CloudFixture())
            {
                var auth = AuthService.CreateInstance(new AuthConfigData(cloud.Server.BaseUrl), Logger.Create(Log.Logger));
                // The login is awaited before either service is made, as both use this auth
                // instance.
                auth.LogIn(CloudFixture.ApiKey).Wait();
                var service = new CloudService(new HttpResolver(new DmsWsAppConfig(cloud.Server.BaseUrl)), auth);
                // The parent folder has to exist before Templates is created inside it.
                service.CreateFolderAsync("", "WebReports").Wait();
                service.CreateFolderAsync("WebReports", "Templates").Wait();
                var local = new FileInfo(Path.Combine(cloud.DataRoot, "t.rpt"));
                File.WriteAllText(local.FullName, "template");
                service.UploadFileAsync(local, "WebReports/Templates", "t.rpt", null).Wait();
                // The same local file is uploaded a second time under a .solrerel name at the
                // root.
                service.UploadFileAsync(local, "", "site.solrerel", null).Wait();

                var reports = WebReportService.CreateInstance(auth, new WrConfig(cloud.Server.BaseUrl), Logger.Create(Log.Logger));
                var template = Assert.Single(reports.GetUserTemplates().Result.Value);
                Assert.Equal("WebReports/Templates/t.rpt", template.Path);
                Assert.Empty(reports.GetUserFilters().Result.Value);

                var solrerel = (IonFile)service.GetContentInfoAsync("site.solrerel").Result.Value;
                var uri = reports.GetReportUri(solrerel, template, null, "root-guid").Result.Value;
                Assert.StartsWith(cloud.Server.BaseUrl + "WebReports/Editor?", uri.ToString());
                // The file's path is sent URL-encoded: /Files/site.solrerel becomes
                // %2FFiles%2Fsite.solrerel.
                Assert.Contains("solreRelPath=%2FFiles%2Fsite.solrerel", uri.ToString());

                // This IonFile was never uploaded, so building its address must end in a failed
                // result.
                var missing = new IonFile("", "gone.solrerel", "gone.solrerel", null, null, null, 0, 1);
                Assert.True(reports.GetReportUri(missing, template, null, null).Result.IsFailed);
            }
        }
    }
}
