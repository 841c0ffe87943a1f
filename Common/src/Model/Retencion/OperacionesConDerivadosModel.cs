/*
 * Holds the derivatives complement of a withholding document, keyed by UUID: the accumulated gain
 * and the deductible loss as doubles.
 */
using System;

namespace Common.src.Model.Retencion
{
    public class OperacionesConDerivadosModel
    {
        public string UUID { get; set; }
        public string Version { get; set; }
        public string IdGuiRetencion { get; set; }
        public double MontGanAcum { get; set; }
        public double MontPerdDed { get; set; }
        public string Procedencia { get; set; }
    }
}
