/*
 * Gives one entry point to the web-report calls. CreateInstance builds a single API client at the
 * configured endpoint and hands it, with the auth service and logger, to two helper services. The
 * three list calls go to the user-resource service and the report address call to the report
 * service. Each method only forwards its arguments and returns that service's task unchanged.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Ion.Cloud.Auth.Models.Contracts;
using Ion.Cloud.Service.Models;
using Ion.Cloud.Wr.Service.Models;
using Ion.Cloud.Wr.Service.Services;
using Ion.Cloud.Wr.Service.WrApi;
using Ion.Tools.IonLogger;
using Ion.Tools.Results;

namespace Ion.Cloud.Wr.Service
{
    /// <summary>
    /// The web-report calls over one client at the configured endpoint, signed in through the
    /// given auth service.
    /// </summary>
    public class WebReportService : IWebReportsService
    {
        private readonly UserResourceService _userResourceService;
        private readonly WrService _wrService;

        /// <summary>
        /// Private, so instances come only from CreateInstance; both helpers get the same client,
        /// so state set on it, such as its response-as-string flag, is seen by both.
        /// </summary>
        private WebReportService(IClient client, IAuthService authService, IIonLogger logger)
        {
            _userResourceService = new UserResourceService(client, authService, logger);
            _wrService = new WrService(client, authService, logger);
        }

        public static IWebReportsService CreateInstance(IAuthService authService, WrConfig config, IIonLogger logger)
        {
            var client = new Client(new HttpClient { BaseAddress = new Uri(config.WrApiEndPoint) });
            return new WebReportService(client, authService, logger);
        }

        public Task<Result<List<IonFile>>> GetUserTemplates(CancellationToken cancellationToken = default(CancellationToken))
            => _userResourceService.GetUserTemplates(cancellationToken);

        public Task<Result<List<IonFile>>> GetUserReportDrafts(CancellationToken cancellationToken = default(CancellationToken))
            => _userResourceService.GetUserReportDrafts(cancellationToken);

        public Task<Result<List<IonFile>>> GetUserFilters(CancellationToken cancellationToken = default(CancellationToken))
            => _userResourceService.GetUserFilters(cancellationToken);

        public Task<Result<Uri>> GetReportUri(IonFile solrerel, IonFile reportTemplate, IonFile filter, string rootStructureObject,
            CancellationToken cancellationToken = default(CancellationToken))
            => _wrService.GetReportUri(solrerel, reportTemplate, filter, rootStructureObject, cancellationToken);
    }
}
