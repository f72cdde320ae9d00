/*
 * Fades a form out on the calling thread, lowering Opacity by 0.2 every 20 ms and repainting, then
 * closes it; that thread is blocked meanwhile.
 */
using System.Threading;
using System.Windows.Forms;

namespace Manager.WindowsComponents
{
    public static class UIHelper
    {
        /// <summary>
        /// Fades the form out before it closes.
        /// </summary>
        public static void CloseFormSmooth(Form form)
        {
            for (double opacity = form.Opacity; opacity > 0; opacity -= 0.2)
            {
                form.Opacity = opacity;
                form.Refresh();
                Thread.Sleep(20);
            }
            form.Close();
        }
    }
}
