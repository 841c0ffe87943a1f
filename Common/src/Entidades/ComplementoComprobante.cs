/*
 * Plain property bag for a status, a certifier, a path, a description, a listing type, a movement
 * and two dates.
 */
using System;

namespace Common.src.Entidades
{
    public class ComplementoComprobante
    {
        public string Status { get; set; }
        public string PacCertificador { get; set; }
        public string PathFull { get; set; }
        public string Descripcion { get; set; }
        /// <summary>
        /// This property is a non-nullable DateTime, so if it is never set it reads as
        /// DateTime.MinValue rather than null.
        /// </summary>
        public DateTime FechaCancelacion { get; set; }
        public string IsTipoListado { get; set; }
        public string Movimiento { get; set; }
        public DateTime FechaProcesado { get; set; }
    }
}
