/*
 * Lists a user's templates, report drafts or filters from the Wr API as IonFile lists. Each public
 * method first puts a fresh bearer token on the shared HttpClient. It then hands the matching
 * private page fetcher to GetFiles, which requests pages from 1 up to the reported page count and
 * converts each page's children with CreateFromContent. Any exception during paging or conversion
 * throws away what was collected and yields a failed Result.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Ion.Cloud.Auth.Models.Contracts;
using Ion.Cloud.Service.Models;
using Ion.Cloud.Wr.Service.Services.Contracts;
using Ion.Cloud.Wr.Service.WrApi;
using Ion.Tools.IonLogger;
using Ion.Tools.Results;

namespace Ion.Cloud.Wr.Service.Services
{
    public class UserResourceService : BaseService, IUserResourceService
    {
        public UserResourceService(IClient iClient, IAuthService authService, IIonLogger logger) : base(iClient, authService, logger)
        {
        }

        public async Task<Result<List<IonFile>>> GetUserTemplates(CancellationToken cancellationToken = default(CancellationToken))
        {
            // The token lookup sits outside GetFiles' try block, so an exception thrown by
            // GetAccessToken reaches the caller instead of becoming a failed Result.
            if (!await AssignBearerToken())
            {
                return ReturnErrorGettingAccessToken();
            }

            // The method group binds to the private (int, CancellationToken) overload of the same
            // name, because only that one fits GetFiles' Func parameter.
            return await GetFiles(GetUserTemplates, cancellationToken);
        }

        public async Task<Result<List<IonFile>>> GetUserReportDrafts(CancellationToken cancellationToken = default(CancellationToken))
        {
            if (!await AssignBearerToken())
            {
                return ReturnErrorGettingAccessToken();
            }

            return await GetFiles(GetUserReportDrafts, cancellationToken);
        }

        public async Task<Result<List<IonFile>>> GetUserFilters(CancellationToken cancellationToken = default(CancellationToken))
        {
            if (!await AssignBearerToken())
            {
                return ReturnErrorGettingAccessToken();
            }

            return await GetFiles(GetUserFilters, cancellationToken);
        }

        private async Task<Content> GetUserTemplates(int page, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Passes null for the two remaining list arguments, as the drafts and filters fetchers
            // below also do.
            return await _iClient.ListUserTemplatesAsync(page, null, null, cancellationToken);
        }

        private async Task<Content> GetUserReportDrafts(int page, CancellationToken cancellationToken = default(CancellationToken))
        {
            return await _iClient.ListReportDraftsAsync(page, null, null, cancellationToken);
        }

        private async Task<Content> GetUserFilters(int page, CancellationToken cancellationToken = default(CancellationToken))
        {
            return await _iClient.ListUserFiltersAsync(page, null, null, cancellationToken);
        }

        /// <summary>
        /// The do-while always fetches page 1, and after each page the loop bound is reset to that
        /// page's NumberOfPages. Example: NumberOfPages 3 fetches pages 1, 2 and 3, while 0 or 1
        /// stops after page 1.
        /// </summary>
        private async Task<Result<List<IonFile>>> GetFiles(Func<int, CancellationToken, Task<Content>> action, CancellationToken cancellationToken = default(CancellationToken))
        {
            var lst = new List<IonFile>();
            var currPage = 1;
            var numOfPages = 0;
            try
            {
                do
                {
                    var cnt = await action.Invoke(currPage, cancellationToken);
                    // A page whose Children is null makes the foreach in CreateFromContent throw,
                    // which ends in the "Unknown error!" result.
                    lst.AddRange(CreateFromContent(cnt.Children));
                    numOfPages = cnt.NumberOfPages;

                    currPage++;
                } while (currPage <= numOfPages);
            }
            catch (WrApiException wrApiException)
            {
                _logger.Error(wrApiException, "{method} ==> WrApiException:: {excTxt}", nameof(action), wrApiException.Response);
                // The raw response body becomes the failure message.
                return Result.Fail(wrApiException.Response);
            }
            catch (Exception e)
            {
                _logger.Error(e, "{method} ==> Unknown Exception", nameof(action));
                return Result.Fail("Unknown error!");
            }

            return Result.Ok(lst);
        }

        private List<IonFile> CreateFromContent(IEnumerable<Content> contentLst)
        {
            var ret = new List<IonFile>();

            // FileSize.Value throws for a content item that has no size, which fails the whole
            // listing through GetFiles' generic catch.
            foreach (var ct in contentLst)
            {
                // Items under a project root also pass RootContentUrlKey to IonFile; other items
                // use the overload without it.
                if (ct.RootContentIsProject)
                {
                    var ionFile = new IonFile(ct.RootContentUrlKey, ct.Id.ToString(), ct.Path,
                        ct.Name, ct.FileSha256, ct.DateCreated, ct.DateModified, ct.FileSize.Value,
                        ct.Version);
                    ret.Add(ionFile);
                    continue;
                }

                var resFile = new IonFile(ct.Id.ToString(), ct.Path, ct.Name, ct.FileSha256, ct.DateCreated,
                    ct.DateModified, ct.FileSize.Value, ct.Version);
                ret.Add(resFile);
            }

            return ret;
        }
    }
}
