/*
 * Carries the inputs and results of one download request. The inputs are the date range, the
 * request type, the issuer and receiver RFCs, the certificate path and its password. The results
 * are the status, the ZIP path and the CFDI count.
 */
using Common.src.Model.Configuraciones;
using System;
using System.Collections.Generic;

namespace Common.src.Model.Certificados
{
    public class ConsultaWSSATModel
    {
        public string UUID { get; set; }
        public string RFCSolicitante { get; set; }
        public DateTime FechaInicio { get; set; }
        public DateTime FechaFinal { get; set; }
        public string TipoSolicitud { get; set; }
        public string Tipo { get; set; }
        public string RFCEmisor { get; set; }
        public string RFCReceptor { get; set; }
        /// <summary>
        /// Starts as an empty list, so several receivers can be added without a null check,
        /// alongside the single RFCReceptor value.
        /// </summary>
        public List<string> RFCReceptores { get; set; } = new List<string>();

        public string IsDescargaZIP { get; set; } = "2";
        public string Estatus { get; set; }
        public string Descripcion { get; set; }
        public string PathPfxFull { get; set; }
        public string Password { get; set; }
        public string PathZIP { get; set; }
        public int TotalCFDIS { get; set; } = 0;
        public string EstadoComprobante { get; set; }
        /// <summary>
        /// Defaults to the local time at construction, so it holds the creation time unless it is
        /// assigned.
        /// </summary>
        public DateTime FechaProcesado { get; set; } = DateTime.Now;
        public string UUIDBusqueda { get; set; }
        public string Complemento { get; set; }
        public string RfcACuentaTerceros { get; set; }
        public string TipoComprobante { get; set; }
        public Configuracion Configuracion { get; set; }
        public string TipoConsulta { get; set; }
    }
}
