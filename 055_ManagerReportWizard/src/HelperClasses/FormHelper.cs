using System.Windows.Forms;

namespace Manager.ReportWizard.HelperClasses
{
    public static class FormHelper
    {


        /// <summary>
        /// sets the given form invisible before loading to remove flackering.
        /// </summary>
        /// <param name="form"></param>
        /// <param name="showInTaskBar"></param>
        /// <remarks>http://stackoverflow.com/questions/3296378/hide-form-when-it-opens</remarks>
        public static void ShowInvisible(this Form form, bool showInTaskBar)
        {
            // get values to restore later:
            var old = form.WindowState;

            // strange order to fix flickering
            form.ShowInTaskbar = false;//prevents double taskbar appearances
            // Showing while minimized creates the window and runs its load without displaying it.
            // Hide then removes it again.
            form.WindowState = FormWindowState.Minimized;
            form.Show();
            form.Hide();

            // set values to restore the form to correct state
            form.ShowInTaskbar = showInTaskBar;

            // Restored only after hiding, so the next Show opens in the original state.
            form.WindowState = old;
        }


    }
}
