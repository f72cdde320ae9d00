/*
 * Records how one item's real id maps to a translated id, with an optional upload id, an upload
 * flag and region settings given as a master region and a child region mask.
 */
using Ion.Sdk.Ici.Data.Projects;

namespace IxvoTro.Legacy.Models.Translator
{
    public class RealIdToTranslatedId
    {
        public string Name { get; set; }
        public int RealId { get; set; }
        public int TranslatedId { get; set; }
        public int? UploadTranslatedId { get; set; }
        public bool CanBeUploaded { get; set; }

        public List<IntRegionRep> RegionSettings { get; set; } = new List<IntRegionRep>();
    }

    public class IntRegionRep
    {
        public int MasterRegion { get; set; }
        public int ChildRegionMask { get; set; }
    }
}
