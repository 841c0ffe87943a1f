/*
 * Records one query, mapped to table ConsultasWSSAT: the requester, date range, issuer, receiver
 * and voucher filters, status, certificate path and password, the resulting ZIP path and the CFDI
 * count. Flags such as IsDescargaZIP are text, not bool.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Common.src.Entidades.Certificados
{
    [Table("ConsultasWSSAT")]
    public class ConsultasWSSAT
    {
        public string UUID { get; set; }
        public string RFCSolicitante { get; set; }
        public DateTime FechaInicio { get; set; }
        public DateTime FechaFinal { get; set; }
        public string TipoSolicitud { get; set; }
        public string Tipo { get; set; }
        public string RFCEmisor { get; set; }
        public string RFCReceptor { get; set; }
        public string Estatus { get; set; }
        public string Descripcion { get; set; }
        public string PathPfxFull { get; set; }
        public string Password { get; set; }
        public string PathZIP { get; set; }
        public int TotalCFDIS { get; set; }
        public string EstadoComprobante { get; set; }
        public string UUIDBusqueda { get; set; }
        public string Complemento { get; set; }
        public string RfcACuentaTerceros { get; set; }
        public string TipoComprobante { get; set; }
        public string IsDescargaZIP { get; set; }
        public string TipoConsulta { get; set; }
        /// <summary>
        /// Set from the local clock when the object is built, so it never stays at
        /// DateTime.MinValue the way an unset FechaInicio or FechaFinal would.
        /// </summary>
        public DateTime FechaProcesado { get; set; } = DateTime.Now;
    }
}
