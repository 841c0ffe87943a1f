/*
 * Plain holder for a company logo record: the company RFC, creation and update times, file name,
 * two full paths and the logo held as a string.
 */
using System;

namespace Common.src.Entidades.Catalogos
{
    public class Logos
    {
        public int IdLogo { get; set; }
        public string RFCEmpresa { get; set; }
        public DateTime FechaCreacion { get; set; }
        public DateTime FechaActualizacion { get; set; }
        public string NombreLogo { get; set; }
        public string PathFullAppData { get; set; }
        public string PathFullOrigenIcon { get; set; }
        public string Logo { get; set; }
    }
}
