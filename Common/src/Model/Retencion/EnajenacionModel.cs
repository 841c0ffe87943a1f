/*
 * Holds the sale complement of a withholding document, keyed by UUID: the intermediation contract
 * value, and gain and loss as doubles.
 */
using Common.src.Model;
using System;

namespace Common.src.Model.Retencion
{
    public class EnajenacionModel
    {
        public string UUID { get; set; }
        public string Version { get; set; }
        public string IdGuiRetencion { get; set; }
        public string ContratoIntermediacion { get; set; }
        public double Ganancia { get; set; }
        public double Perdida { get; set; }
        public string Procedencia { get; set; }
    }
}
