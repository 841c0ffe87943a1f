/*
 * Holds an invoice issuer, as referenced by ComprobanteModel.Emisor: tax ID, name and tax regime.
 * IdGuidComprobante defaults to an empty string rather than null.
 */
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;

namespace Common.src.Model
{
    public class EmisorModel
    {
        public string UUID { get; set; }

        public string RFC { get; set; }

        public string Nombre { get; set; }

        public string RegimenFiscal { get; set; }

        public string FacAtrAdquirente { get; set; }

        public string Procedencia { get; set; }

        public string IdGuidComprobante { get; set; } = "";
    }
}
