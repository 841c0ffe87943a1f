/*
 * Carries the amounts of one mortgage interest complement. RetencionModel holds it in
 * InteresesHipotecarios, which stays null until a complement is assigned.
 */
using Common.src.Model;
using System;

namespace Common.src.Model.Retencion
{
    /// <summary>
    /// Mortgage interest complement, linked to its certificate through IdGuiRetencion.
    /// </summary>
    public class InteresesHipotecariosModel
    {
        public string UUID { get; set; }
        public string Version { get; set; }
        public string IdGuiRetencion { get; set; }
        public string CreditoDeInstFinanc { get; set; }
        /// <summary>
        /// The amounts are doubles, so decimal values read as text may not round-trip exactly.
        /// </summary>
        public double SaldoInsoluto { get; set; }
        public double PropDeducDelCredit { get; set; }
        public double MontTotIntNominalesDev { get; set; }
        public double MontTotIntNominalesDevYPag { get; set; }
        public double MontTotIntRealPagDeduc { get; set; }
        /// <summary>
        /// The contract number stays text, so any leading zeros are kept.
        /// </summary>
        public string NumContrato { get; set; }
        public string Procedencia { get; set; }
    }
}
