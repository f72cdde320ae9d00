/*
 * Declares a check on an IciProject for a region and childMask.
 */
using Ion.Sdk.Ici.Data.Projects;
using Ion.Tools.Results;

namespace IxvoTro.Legacy.Models.Interfaces
{
    internal interface IObsoleteProjectChecker
    {
        Result    TestTheUpload(IciProject iciProject, int region, long childMask);
    }
}
