/*
 * Groups comprobante, local tax, concept and airline models for one element of the
 * ParametrosConceptosClave44121600 list, with no validation; unset properties stay null.
 */
using Common.src.Model;
using Common.src.Model.AerolineasM;
using Common.src.Model.Impuestos_locales;

namespace Reporteador.src.Parametros.Especializado.ConceptosClaves
{
    public class ParametrosConceptosClave44121600
    {
        public ComprobanteModel Comprobante { get; set; }

        public ImpuestoLocalModel ImpuestoLocalModel { get; set; }

        public ConceptoModel Concepto { get; set; }

        public AerolineaModel AerolineaModel { get; set; }
    }
}
