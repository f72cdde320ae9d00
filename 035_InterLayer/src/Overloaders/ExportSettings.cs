/*
 * Options for the text export: a region filter, a lock flag, whether captions are written (on by
 * default) and the lead string prefixed to each line.
 */
using InterLayer.BaseClasses.Regions;
using InterLayer.Common.CommonSimpleNodes;

namespace InterLayer.Overloaders
{
    public class ExportSettings
    {
        public SimpleRegions InRegion { get; set; }
        public bool IsLockedForEditing { get; set; }
        public bool IncludeCaption { get; set; } = true;
        public string LeadStr { get; set; }

        public ExportSettings()
        {
        }

        /// <summary>
        /// Copies all four settings so a nested export can change one without changing the
        /// original.
        /// </summary>
        public ExportSettings(ExportSettings settings)
        {
            InRegion = settings.InRegion;
            IsLockedForEditing = settings.IsLockedForEditing;
            IncludeCaption = settings.IncludeCaption;
            LeadStr = settings.LeadStr;
        }
    }

    
}
