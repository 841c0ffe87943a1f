/*
 * Plain data holder for one contract record: identifiers for the contract, service, product and
 * payment, the registration and end-of-validity dates, and status, type, transaction and license
 * values kept as strings.
 */
using System;


namespace DrariVex
{
    public class Contratacion
    {
        public string idContratacion { get; set; }
        public string idServicio { get; set; }
        public string idProductoCS { get; set; }
        public string IdPago { get; set; }
        public DateTime FechaRegistro { get; set; }
        public DateTime FechaVigenciaFinal { get; set; }
        public string Tipo { get; set; }
        public string Estatus { get; set; }
        public string Transacciones { get; set; }
        public string EstatusPago { get; set; }
        public string Licencias { get; set; }
        public string TransaccionesTicket { get; set; }
    }
}
