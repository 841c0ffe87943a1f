/*
 * Holds the fiscal stamp of a document: UUID, stamp version and date, certifying provider RFC,
 * legend, the document's and SAT's seals, and the SAT certificate number.
 */
using System;

namespace Common.src.Model
{
    public class TimbreFiscalModel
    {
        public string UUID { get; set; }
        public string Version { get; set; }
        public DateTime FechaTimbrado { get; set; }
        public string RFCProveedorCertificado { get; set; }
        public string Leyenda { get; set; }
        public string SelloCFD { get; set; }
        public string NumeroCertificadoSAT { get; set; }
        public string SelloSAT { get; set; }
        public string Procedencia { get; set; }
        /// <summary>
        /// IdGuidComprobante starts as an empty string, while the other text fields start null.
        /// </summary>
        public string IdGuidComprobante { get; set; } = "";
    }
}
