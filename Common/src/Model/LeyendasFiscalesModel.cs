/*
 * Holds a set of fiscal legends and flattens one of their fields at a time into a single string.
 * Each concat method walks _leyendas in order and appends the chosen field followed by " - ". The
 * result keeps a trailing separator, is empty when the list is null or empty, and shows a null
 * field as nothing between separators. _leyendasFiscales, a list of this same type, plays no part
 * in those methods.
 */
using System.Collections.Generic;

namespace Common.src.Model
{
    public class LeyendasFiscalesModel
    {
        public IEnumerable<LeyendaModel> _leyendas { get; set; } = new List<LeyendaModel>();
        public List<LeyendasFiscalesModel> _leyendasFiscales { get; set; } = new List<LeyendasFiscalesModel>();


        public string UUID { get; set; }
        public string Version { get; set; }

        public string IdGuidComprobante { get; set; } = "";

        public string IdGuidLeyendasFiscales { get; set; }

        public string Procedencia { get; set; }

        /// <summary>
        /// Two legends with dispositions "A" and "B" give "A - B - "; a single legend with a null
        /// disposition gives " - ".
        /// </summary>
        public string  concatLeyendasDisposicionFiscal()
        {
            string concatLeyendasDisposicionFiscal = "";

            if (_leyendas != null)
            {
                foreach (var leyendas in _leyendas)
                {
                    concatLeyendasDisposicionFiscal = concatLeyendasDisposicionFiscal + leyendas.disposicionFiscal + " - ";
                }
            }
            return concatLeyendasDisposicionFiscal;
        }

        public string concatLeyendasNorma()
        {
            string concatLeyendasNorma= "";

            if (_leyendas != null)
            {
                foreach (var leyendas in _leyendas)
                {
                    concatLeyendasNorma = concatLeyendasNorma + leyendas.norma + " - ";
                }
            }
            return concatLeyendasNorma;

        }

        public string concatLeyendasTextoLeyend()
        {
            string concatLeyendasTextoLeyend = "";

            if (_leyendas != null)
            {
                foreach (var leyendas in _leyendas)
                {
                    concatLeyendasTextoLeyend = concatLeyendasTextoLeyend + leyendas.textoLeyenda + " - ";
                }
            }
            return concatLeyendasTextoLeyend;
        }

    }
}
