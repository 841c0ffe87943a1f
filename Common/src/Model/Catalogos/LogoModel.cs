/*
 * Describes a company logo stored on disk and exposes it as an image that is loaded on demand.
 */
using Common.src.Utilerias;
using System;
using System.Drawing;
using System.IO;

namespace Common.src.Model.Catalogos
{
    public class LogoModel
    {
        public int IdLogo { get; set; } = 0;
        public string RFCEmpresa { get; set; }
        public string NombreLogo { get; set; }
        public DateTime FechaCreacion { get; set; }
        public DateTime FechaActualizacion { get; set; }
        public string PathFullAppData { get; set; }
        public string PathFullOrigenIcon { get; set; }
        /// <summary>
        /// Each read loads the file at PathFullAppData again and resizes it to 80 by 80 through
        /// ResizeImagenUtil, so the result is not cached. The getter returns null when the path is
        /// empty or the file is missing. A file that exists but is not a valid image makes
        /// Image.FromFile throw, and that exception propagates out of the getter.
        /// </summary>
        public Image Logo
        {
            get
            {
                    if (!string.IsNullOrEmpty(PathFullAppData))
                    {
                        if (File.Exists(PathFullAppData))
                        {
                            return ResizeImagenUtil.resizeImagen(Image.FromFile(PathFullAppData), 80, 80);
                        }
                    }
                return null;
            }
        }
    }
}
