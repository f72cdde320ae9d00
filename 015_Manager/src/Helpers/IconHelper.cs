using System.Drawing;

namespace Manager.Helpers
{
    public static class IconHelper
    {
        /// <summary>
        /// The image of the icon nearest to the size asked for, or the icon itself when there is
        /// none.
        /// </summary>
        public static Icon GetBestFitIcon(Icon icon, Size size)
        {
            return icon == null ? null : new Icon(icon, size);
        }
    }
}
