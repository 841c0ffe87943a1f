/*
 * Describes one service row of a platform-services withholding: payment form, service type and
 * subtype, authorised third party, service date, price before VAT, the transferred-tax breakdown,
 * the contribution and the service commission.
 */
using Common.src.Model;
using System;

namespace Common.src.Model.Retencion
{
    public class DetalleDelServicioModel
    {
        /// <summary>
        /// IdDetalleServicio and UUID are plain public fields, while every other member is a
        /// property.
        /// </summary>
        public int IdDetalleServicio;
        public string UUID;
        public string FormaPagoServ { get; set; }
        public string TipoDeServ { get; set; }
        public string SubTipServ { get; set; }
        public string RFCTerceroAutorizado { get; set; }
        /// <summary>
        /// The service date is held twice, as a DateTime in FechaServ and as text in FechaServicio,
        /// and this class does not keep the two in step.
        /// </summary>
        public DateTime FechaServ { get; set; }
        public string FechaServicio { get; set; }
        public double PrecioServSinIVA { get; set; }
        public double ImpuestosTrasladadosBase { get; set; }
        public string ImpuestosTrasladadosImpuesto { get; set; }
        public string ImpuestosTrasladadosTipoFactor { get; set; }
        public double ImpuestosTrasladadosTasaCuota { get; set; }
        public double ImpuestosTrasladadosImporte { get; set; }
        public double ImpContrib { get; set; }
        public string EntidadDondePagaLaContribucion { get; set; }
        public double ComisionDelServicioBase { get; set; }
        /// <summary>
        /// The commission percentage is text, while its base and amount are doubles.
        /// </summary>
        public string ComisionDelServicioPorcentaje { get; set; }
        public double ComisionDelServicioImporte { get; set; }
        public string Procedencia { get; set; }
    }
}
