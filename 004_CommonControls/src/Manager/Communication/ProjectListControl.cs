using Manager.Main.Communication;

namespace Manager.Communication
{
    /// <summary>
    /// The panel of a step that works through the instrument's project list; it shows the step's
    /// description and the name of the item in progress.
    /// </summary>
    public class ProjectListControl : DescriptionLabelControl
    {
        public ProjectListControl(IStep step)
            : base(step)
        {
        }
    }
}
