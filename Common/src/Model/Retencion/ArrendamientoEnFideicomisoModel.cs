/*
 * Holds the trust-lease complement of a withholding document, keyed by UUID: payments made through
 * the trustee, trust returns, deductions, total withheld and distributed amounts as doubles, plus
 * a description of other distributed concepts.
 */
using Common.src.Model;
using System;

namespace Common.src.Model.Retencion
{
    public class ArrendamientoEnFideicomisoModel
    {
        public string UUID { get; set; }
        public string Version { get; set; }
        /// <summary>
        /// IdGuiRetencion is a private auto-property, so only this class can read or set it.
        /// </summary>
        private string IdGuiRetencion{ get; set; }
        public double PagProvEfecPorFiduc { get; set; }
        public double RendimFideicom { get; set; }
        public double DeduccCorresp { get; set; }
        public double MontTotRet { get; set; }
        public double MontResFiscDistFibras { get; set; }
        public double MontOtrosConceptDistr { get; set; }
        public string DescrMontOtrosConceptDistr { get; set; } 
        public string Procedencia { get; set; }
    }
}
