using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevExpress.XtraEditors;
using Manager.Main.Communication;

namespace Manager.Communication
{
    /// <summary>
    /// The panel of a step that works through the instrument's project list; it shows the step's
    /// description and the name of the item in progress. Given the projects' names, it lists them
    /// checked and waits for the user (WaitForUser); OK leaves only the checked names in the list.
    /// </summary>
    public class ProjectListControl : DescriptionLabelControl
    {
        private readonly CheckedListBoxControl projectList = new CheckedListBoxControl();
        private readonly SimpleButton okButton = new SimpleButton();
        private IList<string> projects;

        public ProjectListControl(IStep step)
            : base(step)
        {
            Size = new Size(380, 180);
            projectList.Location = new Point(3, 26);
            projectList.Size = new Size(374, 118);
            projectList.CheckOnClick = true;
            okButton.Location = new Point(302, 150);
            okButton.Size = new Size(75, 23);
            okButton.Text = ResourceDealer.Properties.Resources.OK;
            okButton.Enabled = false;
            okButton.Click += (sender, e) => TakeCheckedProjects();
            Controls.Add(projectList);
            Controls.Add(okButton);
        }

        public void ShowProjects(IList<string> projects)
        {
            this.projects = projects;
            projectList.Items.Clear();
            foreach (var project in projects)
                projectList.Items.Add(project, true);
            // Mono draws the last item before its check is set.
            projectList.Invalidate();
            okButton.Enabled = true;
            WaitForUser = true;
        }

        private void TakeCheckedProjects()
        {
            foreach (var project in projects.Except(projectList.CheckedItems.Cast<string>()).ToList())
                projects.Remove(project);
            okButton.Enabled = false;
            WaitForUser = false;
        }
    }
}
