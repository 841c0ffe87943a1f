/*
 * One transferred tax of a related document, read by getDescripcionImpuestosDR. UUID and IdGuidDR
 * are private fields with no accessor.
 */
using System;

namespace Common.src.Model.Pago
{
    public class PagoTrasladosDRModel
    {

        private String UUID;
        private String IdGuidDR;
        public string ImpuestoDR { get; set; }
        public string TipoFactorDR { get; set; }
        public Double TasaOCuotaDR { get; set; }
        public Double ImporteDR { get; set; }
        public Double BaseDR { get; set; }
        public string Procedencia { get; set; }
    }
}
