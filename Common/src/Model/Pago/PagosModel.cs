/*
 * Root of a payment complement, holding a list of payments, a single payment, shared totals and
 * the ComprobanteModel listing. IdGuidComprobante defaults to an empty string, and the other
 * references start null.
 */
using System;
using System.Collections.Generic;

namespace Common.src.Model.Pago
{
    public class PagosModel
    {
        public String UUID { get; set; }
        public String IdGuidComprobante { get; set; } = "";
        public String Version { get; set; }
        public List<PagoModel> Pagos { get; set; }
        public PagoModel Pago { get; set; }
        public TotalesModel Totales { get; set; }
        public String Procedencia { get; set; }
        public String IdGuidPagos { get; set; }
        public ComprobanteModel Listado { get; set; }
    }
}
