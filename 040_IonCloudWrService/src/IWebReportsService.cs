/*
 * Declares one interface for listing a user's templates, report drafts and filters, and for
 * getting a report editor URI. Its methods have the same signatures as IUserResourceService and
 * IWrService, and each result comes wrapped in a Result.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Ion.Cloud.Service.Models;
using Ion.Tools.Results;

namespace Ion.Cloud.Wr.Service
{
    public interface IWebReportsService
    {
        Task<Result<List<IonFile>>> GetUserTemplates(CancellationToken cancellationToken = default(CancellationToken));
        Task<Result<List<IonFile>>> GetUserReportDrafts(CancellationToken cancellationToken = default(CancellationToken));
        Task<Result<List<IonFile>>> GetUserFilters(CancellationToken cancellationToken = default(CancellationToken));
        Task<Result<Uri>> GetReportUri(IonFile solrerel, IonFile reportTemplate,
            IonFile filter, string rootStructureObject, CancellationToken cancellationToken = default(CancellationToken));
    }
}
