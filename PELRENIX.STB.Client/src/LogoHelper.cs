using System.Drawing;
using System.Drawing.Drawing2D;

namespace PELRENIX.STB.Client
{
    /// <summary>
    /// Scales airline and airport logos to the size the board shows them at.
    /// </summary>
    public static class LogoHelper
    {
        /// <summary>
        /// Returns a new image of the given size holding the whole of the source image.
        /// </summary>
        public static Bitmap ResizeImage(Image source, int width, int height)
        {
            Bitmap resized = new Bitmap(width, height);
            using (Graphics graphics = Graphics.FromImage(resized))
            {
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(source, 0, 0, width, height);
            }
            return resized;
        }
    }
}
