/*
 * Holds two shapes of invoice metadata: MetadatoSAT keeps every field as raw text, while
 * MetadatosModel carries typed dates and a numeric total, plus processing fields such as
 * Cancelable, EstatusCancelacion and Procedencia.
 */
using System;

namespace Common.src.Model.Metadata
{
    /// <summary>
    /// Its member names are the same as the headers MetadataFIELMap reads, such as Uuid, RfcPac,
    /// Monto and EfectoComprobante.
    /// </summary>
    public class MetadatoSAT
    {
        public string Uuid { get; set; }
        public string RfcEmisor { get; set; }
        public string NombreEmisor { get; set; }
        public string RfcReceptor { get; set; }
        public string NombreReceptor { get; set; }
        public string RfcPac { get; set; }
        public string FechaEmision { get; set; }
        public string FechaCertificacionSat { get; set; }
        public string Monto { get; set; }
        public string EfectoComprobante { get; set; }
        public string Estatus { get; set; }
        public string FechaCancelacion { get; set; }
        public string Motivo { get; set; }
        public string UuidSustitucion { get; set; }
    }

    public class MetadatosModel
    {
        public string UUID { get; set; }

        // el rfc del emisor
        public string RFCEmisor { get; set; }
        public string RazonSocialEmisor { get; set; }
        public string RFCReceptor { get; set; }
        public string RazonSocialReceptor { get; set; }
        /// <summary>
        /// Not nullable, so an unset emission date is DateTime.MinValue, while certification and
        /// cancellation dates can stay null.
        /// </summary>
        public DateTime FechaEmision { get; set; }
        public DateTime? FechaCertificacion { get; set; }
        public string PACCertificador { get; set; }
        public double Total { get; set; }
        public string Tipo { get; set; }
        public string Status { get; set; }
        public DateTime? FechaCancelacion { get; set; }
        /// <summary>
        /// Kept as a string, unlike the other dates.
        /// </summary>
        public string FechaProcesado { get; set; }
        public string Motivo { get; set; }
        public string UUIDSutitucion { get; set; }
        public string Cancelable { get; set; }
        public string EstatusCancelacion { get; set; }
        public string Procedencia { get; set; }        
    }
}
