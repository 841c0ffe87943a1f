/*
 * Holds the prizes complement of a withholding document, keyed by UUID: the federal entity, and
 * the total payment with its taxed and exempt parts as doubles. The class does not check that the
 * parts add up to the total.
 */
using Common.src.Model;
using System;

namespace Common.src.Model.Retencion
{
    public class PremioModel
    {
        public string UUID { get; set; }
        public string Version { get; set; }
        public string IdGuiRetencion { get; set; }
        public string EntidadFederativa { get; set; }
        public double MontTotPago { get; set; }
        public double MontTotPagoGrav { get; set; }
        public double MontTotPagoExent { get; set; }
        public string Procedencia { get; set; }
    }
}
