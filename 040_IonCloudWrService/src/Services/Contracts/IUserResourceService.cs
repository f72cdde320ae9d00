/*
 * Contract for listing the current user's templates, report drafts and filters.
 * UserResourceService implements it by fetching every page from the Wr API and returning API
 * errors as failed Results.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Ion.Cloud.Service.Models;
using Ion.Tools.Results;

namespace Ion.Cloud.Wr.Service.Services.Contracts
{
    public interface IUserResourceService
    {
        Task<Result<List<IonFile>>> GetUserTemplates(
            CancellationToken cancellationToken = default(CancellationToken));

        Task<Result<List<IonFile>>> GetUserReportDrafts(
            CancellationToken cancellationToken = default(CancellationToken));

        Task<Result<List<IonFile>>> GetUserFilters(
            CancellationToken cancellationToken = default(CancellationToken));
    }
}
