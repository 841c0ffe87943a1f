/*
 * Holds one row of CFDI metadata: UUID, emission and certification dates, issuer and receiver RFC
 * and names, certifier, status, total, and several type fields. FechaCancelacion is text, unlike
 * the two DateTime fields, so a missing cancellation can stay empty or null.
 */
using System;

namespace Common.src.Model
{
    public class MetadataCSRV2Model
    {
        public string UUID { get; set; }

        public DateTime FechaEmision { get; set; }

        public DateTime FechaCertificacion { get; set; }

        public string RFCEmisor { get; set; }

        public string RazonSocialEmisor { get; set; }

        public string RFCReceptor { get; set; }

        public string RazonSocialReceptor { get; set; }

        public string PACCertificador { get; set; }

        public string Status { get; set; }

        public double Total { get; set; }

        public string Tipo { get; set; }

        public string NombreXML { get; set; }

        public string Movimiento { get; set; }

        public string FechaCancelacion { get; set; }

        public string TipoCFDI { get; set; }

        public string TipoDescarga { get; set; }

    }
}
