/*
 * Builds a ReportEditorData request from the chosen files and asks the Wr API for an editor URL,
 * which it returns as a Uri. The steps run in order: bearer token, argument checks, path building,
 * then the call. The first check that fails returns a failure with status -1 and the API is never
 * called. Every exception, including one from the token lookup, is caught and turned into a failed
 * Result.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Ion.Cloud.Auth.Models.Contracts;
using Ion.Cloud.Wr.Service.Services.Contracts;
using Ion.Cloud.Wr.Service.WrApi;
using Ion.Tools.IonLogger;
using Ion.Tools.Results;
using Ion.Cloud.Service.Models;
using Ion.Cloud.Service.Models.BaseModels;

namespace Ion.Cloud.Wr.Service.Services
{
    public class WrService : BaseService, IWrService
    {
        public WrService(IClient iClient, IAuthService authService,
            IIonLogger logger) : base(iClient, authService, logger)
        {
        }

        public async Task<Result<Uri>> GetReportUri(IonFile solrerel, IonFile reportTemplate, IonFile filter,
            string rootStructureObject, CancellationToken cancellationToken = default(CancellationToken))
        {
            try
            {
                // The token comes first, so a missing token is reported even when the arguments
                // are also invalid.
                if (!await AssignBearerToken())
                {
                    return ReturnErrorGettingAccessToken();
                }

                if (solrerel == null)
                {
                    return CreateCustomError("Solrerel is null!", -1);
                }

                // Whitespace-only paths are rejected as well as null and empty ones.
                if (string.IsNullOrEmpty(solrerel.Path) || string.IsNullOrWhiteSpace(solrerel.Path))
                {
                    return CreateCustomError("Solrerel Path is null or empty!", -1);
                }

                if (reportTemplate == null)
                {
                    return CreateCustomError("ReportTemplate is null!", -1);
                }

                if (string.IsNullOrEmpty(reportTemplate.Path) || string.IsNullOrWhiteSpace(reportTemplate.Path))
                {
                    return CreateCustomError("ReportTemplate Path is null or empty!", -1);
                }

                // A null filter is allowed and leaves FilterPath unset, but a filter with a blank
                // path is rejected.
                if (filter != null)
                {
                    if (string.IsNullOrEmpty(filter.Path) || string.IsNullOrWhiteSpace(filter.Path))
                    {
                        return CreateCustomError("Filter Path is null or empty!", -1);
                    }
                }

                // Each path gets a "/Projects/" or "/Files/" prefix from its IsProject flag.
                // Example: a file path "a/b.solrerel" becomes "/Files/a/b.solrerel".
                var reportEditorData = new ReportEditorData()
                {
                    SolreRelPath = solrerel.IsProject ? $"/Projects/{solrerel.Path}" : $"/Files/{solrerel.Path}",
                    TemplatePath = reportTemplate.IsProject
                        ? $"/Projects/{reportTemplate.Path}"
                        : $"/Files/{reportTemplate.Path}"
                };

                if (filter != null)
                {
                    reportEditorData.FilterPath = filter.IsProject ? $"/Projects/{filter.Path}" : $"/Files/{filter.Path}";
                }

                // A blank rootStructureObject leaves RootStructureObjectGuid null. That property
                // is marked NullValueHandling.Ignore, so a Newtonsoft serializer leaves it out, as
                // it does an unset FilterPath.
                if (!string.IsNullOrEmpty(rootStructureObject) && !string.IsNullOrWhiteSpace(rootStructureObject))
                {
                    reportEditorData.RootStructureObjectGuid = rootStructureObject;
                }

                // The flag is set on the shared client before EditorUrlAsync and is not reset
                // afterwards.
                _iClient.SetResponseAsString(true);
                var responseStr = await _iClient.EditorUrlAsync(reportEditorData, cancellationToken);

                // new Uri throws on a relative, malformed or null string, and the generic catch
                // then returns "Unknown error!".
                return Result.Ok(new Uri(responseStr));
            }
            catch (WrApiException wrApiException)
            {
                _logger.Error(wrApiException, "{method} ==> WrApiException:: {excTxt}", nameof(GetReportUri),
                    wrApiException.Response);
                // The raw response body becomes the failure message.
                return Result.Fail(wrApiException.Response);
            }
            catch (Exception e)
            {
                _logger.Error(e, "{method} ==> Unknown Exception", nameof(GetReportUri));
                return Result.Fail("Unknown error!");
            }
        }
            
    }
}
