/*
 * Holds status, certifier, path, description, cancellation and processing dates, listing type and
 * movement for a comprobante.
 */
using System;

namespace Common.src.Model
{
    public class ComplementoComprobanteModel
    {
        public string Status { get; set; }
        public string PacCertificador { get; set; }
        public string PathFull { get; set; }
        public string Descripcion { get; set; }
        public DateTime FechaCancelacion { get; set; }
        public string IsTipoListado { get; set; }
        public string Movimiento { get; set; }
        /// <summary>
        /// Unlike the CFDI models, FechaProcesado has no initializer here and stays at
        /// DateTime.MinValue until set.
        /// </summary>
        public DateTime FechaProcesado { get; set; }
    }
}
