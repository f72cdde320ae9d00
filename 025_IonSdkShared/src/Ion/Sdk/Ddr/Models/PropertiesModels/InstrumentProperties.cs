/*
 * Four independent visibility and edit flags, each false until set, for settings and local use.
 */
namespace Ion.Sdk.Ddr.Models.PropertiesModels
{
    public class InstrumentProperties
    {
        public bool EditableInSettings { get; set; }
        public bool EditableLocal { get; set; }
        public bool VisibleInSettings { get; set; }
        public bool VisibleLocal { get; set; }
    }
}
