using System.Drawing;

namespace Common
{
    /// <summary>
    /// A picture of an autotest header or command with the name it is stored under in the
    /// template's archive.
    /// </summary>
    public class ImageName
    {
        public ImageName()
        {
        }

        /// <summary>
        /// Loads the picture from a file; the file name is kept as ImageFileName.
        /// </summary>
        public ImageName(string fileName)
        {
            ImageFileName = fileName;
            Image = new Bitmap(fileName);
        }

        public string ImageFileName { get; set; }

        public Image Image { get; set; }
    }
}
