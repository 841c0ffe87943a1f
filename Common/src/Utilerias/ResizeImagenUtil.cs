/*
 * Draws an image scaled onto a new bitmap of the requested size with high-quality interpolation.
 * The height argument comes before width.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Common.src.Utilerias
{
    public class ResizeImagenUtil
    {
        public static Image resizeImagen(Image imagen, int new_height, int new_width)
        {
            Bitmap nuevaImagen = new Bitmap(new_width, new_height);
            Graphics g = Graphics.FromImage(nuevaImagen);
            g.InterpolationMode = InterpolationMode.High;
            g.DrawImage(imagen, 0, 0, new_width, new_height);
            return nuevaImagen;
        }
    }
}
