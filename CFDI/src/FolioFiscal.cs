/*
 * Holds the folio, series and date that identify one document. The constructor turns a null or
 * empty folio or series into an empty string. Because of that, the getters, which trim the text
 * and pass it through cleanInput, can be called right after construction.
 */
using CFDI.src.Utils;

namespace CFDI.src
{
    public class FolioFiscal
    {
        private string folio;
        private string serie;
        private System.DateTime fecha;

        public FolioFiscal(string folio, string serie)
        {
            this.folio = !string.IsNullOrEmpty(folio) ? setFolio(folio) : "";
            this.serie = !string.IsNullOrEmpty(serie) ? setSerie(serie) : "";
        }

        public string setFolio(string folio)
        {
            this.folio = folio;
            return folio;
        }

        public string getFolio()
        {
            return CFDIUtils.cleanInput(this.folio.Trim());
        }

        public string setSerie(string serie)
        {
            // Unlike the constructor path, this setter runs the length check on any input,
            // including null or empty.
            CFDIUtils.isValidMenorQueVenticinco(serie);
            this.serie = serie;
            return serie;
        }

        public string getSerie()
        {
            return CFDIUtils.cleanInput(this.serie.Trim());
        }

        public System.DateTime setFecha(System.DateTime fecha)
        {
            this.fecha = fecha;
            return fecha;
        }

        public System.DateTime getFecha()
        {
            return this.fecha;
        }
    }
}
