/*
 * Plain data holder for one autotest step: an identifier, its position in the sequence, a display
 * name and attached function view data.
 */
namespace Manager.Database.GUIDataHelper
{
    public class AutotestStep {
        public string Id { get; set; }
        public int Order { get; set; }
        public string Name { get; set; }
        public ObjectFunctionViewData Function { get; set; }
    }
}
