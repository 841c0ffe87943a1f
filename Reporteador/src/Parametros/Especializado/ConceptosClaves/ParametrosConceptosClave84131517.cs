/*
 * Carries four settable references: comprobante, local tax, concept and airline. They start null,
 * and this class neither fills nor checks any of them.
 */
using Common.src.Model;
using Common.src.Model.AerolineasM;
using Common.src.Model.Impuestos_locales;

namespace Reporteador.src.Parametros.Especializado.ConceptosClaves
{
    public class ParametrosConceptosClave84131517
    {
        public ComprobanteModel Comprobante { get; set; }
        public ImpuestoLocalModel ImpuestoLocalModel { get; set; }
        public ConceptoModel Concepto { get; set; }
        public AerolineaModel AerolineaModel { get; set; }
    }
}
