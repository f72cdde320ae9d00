/*
 * Contract for getting a report editor URI from a solrerel file, a template and a filter;
 * WrService implements it and accepts a null filter.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Ion.Cloud.Service.Models;
using Ion.Tools.Results;

namespace Ion.Cloud.Wr.Service.Services.Contracts
{
    public interface IWrService
    {
        Task<Result<Uri>> GetReportUri(IonFile solrerel, IonFile reportTemplate,
            IonFile filter, string rootStructureObject, CancellationToken cancellationToken = default(CancellationToken));
    }
}
