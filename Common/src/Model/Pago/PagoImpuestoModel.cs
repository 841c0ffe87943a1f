/*
 * Groups a payment's tax totals with lists of withheld and transferred tax lines, linked to the
 * payment by IdGuidPago.
 */
using System;
using System.Collections.Generic;

namespace Common.src.Model.Pago
{
    public class PagoImpuestoModel
    {
        public String UUID { get; set; }
        public double TotalImpuestoTrasladados { get; set; }
        public double TotalImpuestoRetenidos { get; set; }
        /// <summary>
        /// Both lists start empty rather than null, so they can be enumerated or added to at once.
        /// </summary>
        public List<PagoImpuestoRetenidoModel> PagoImpuestosRetenidos { get; set; } = new List<PagoImpuestoRetenidoModel>();
        public List<PagoImpuestoTrasladadoModel> PagoImpuestosTrasladados { get; set; } = new List<PagoImpuestoTrasladadoModel>();
        public string Procedencia { get; set; }
        public String IdGuidPagoImpuesto { get; set; }
        public String IdGuidPago { get; set; }
    }
}
