using System.Collections.Generic;
using System.Linq;
using Ion.Sdk.Ici.Data.Projects;
using Ion.Sdk.Ici.Data.StructureObjects;
using Ion.Tools.Results;
using IxvoTro.Legacy.Models.Interfaces;

namespace IxvoTro.Legacy.ActiveInstruments
{
    /// <summary>
    /// Checks a project before it goes to a Eurotest XE: it must be made for the instrument's
    /// region and every structure object must be one the data display database knows.
    /// </summary>
    internal class EurotestXeUploadChecker : IEurotestXeObsoleteProjectChecker
    {
        public Result TestTheUpload(IciProject iciProject, int region, long childMask)
        {
            if (iciProject.InRegion.RegionId != region)
            {
                return Result.Fail(new Error.ValueMismatch().WithMessage($"Project region {iciProject.InRegion.RegionId} is not the instrument's region {region}!"));
            }

            var unknown = AllObjects(iciProject.StructureObjects)
                .Where(x => InterLayer.InterLayer.IntLayer.StructureObjects.All(y => y.Id != x.StructureObjectId))
                .Select(x => x.StructureObjectId).Distinct().ToList();
            if (unknown.Any())
            {
                return Result.Fail(new Error.NotSupported().WithMessage("Structure objects not supported: " + string.Join(",", unknown)));
            }

            return Result.Ok();
        }

        private static IEnumerable<IciStructureObject> AllObjects(IEnumerable<IciStructureObject> objects)
        {
            foreach (var obj in objects)
            {
                yield return obj;
                foreach (var child in AllObjects(obj.Children))
                {
                    yield return child;
                }
            }
        }
    }
}
