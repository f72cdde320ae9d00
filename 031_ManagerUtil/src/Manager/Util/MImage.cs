using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

namespace Manager.Util
{
    public static class MImage
    {
        /// <summary>
        /// Fits the image into maxWidth x maxHeight keeping its proportions, e.g. 400x300 into
        /// 200x150 gives 200x150 and 300x300 gives 150x150. Smaller images are enlarged.
        /// </summary>
        public static Image ScaleImage(Image image, int maxWidth, int maxHeight)
        {
            double ratio = Math.Min((double)maxWidth / image.Width, (double)maxHeight / image.Height);
            int width = Math.Max(1, (int)(image.Width * ratio));
            int height = Math.Max(1, (int)(image.Height * ratio));
            return Resize(image, width, height);
        }

        /// <summary>
        /// The image drawn at exactly width x height.
        /// </summary>
        public static Image Resize(Image image, int width, int height)
        {
            Bitmap result = new Bitmap(width, height);
            using (Graphics graphics = Graphics.FromImage(result))
            {
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(image, 0, 0, width, height);
            }

            return result;
        }

        /// <summary>
        /// The encoded image in a stream positioned at its start.
        /// </summary>
        public static MemoryStream ToStream(Image image, ImageFormat format)
        {
            MemoryStream stream = new MemoryStream();
            image.Save(stream, format);
            stream.Position = 0;
            return stream;
        }

        public static string ImageToBase64(Image image, ImageFormat format)
        {
            using (MemoryStream stream = ToStream(image, format))
            {
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        public static Image Base64ToImage(string base64)
        {
            return Image.FromStream(Base64ToStream(base64));
        }

        public static string StreamToBase64(Stream stream)
        {
            using (MemoryStream copy = new MemoryStream())
            {
                if (stream.CanSeek)
                {
                    stream.Position = 0;
                }

                stream.CopyTo(copy);
                return Convert.ToBase64String(copy.ToArray());
            }
        }

        public static MemoryStream Base64ToStream(string base64)
        {
            return new MemoryStream(Convert.FromBase64String(base64));
        }
    }
}
