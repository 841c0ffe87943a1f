/*
 * Bundles four models for one row (comprobante, local tax, concept and airline) as settable
 * properties with no logic, each null until assigned.
 */
using Common.src.Model;
using Common.src.Model.AerolineasM;
using Common.src.Model.Impuestos_locales;

namespace Reporteador.src.Parametros.Especializado.ConceptosClaves
{
    public class ParametrosConceptosClave01010101
    {
        public ComprobanteModel Comprobante { get; set; }

        public ImpuestoLocalModel ImpuestoLocalModel { get; set; }

        public ConceptoModel Concepto { get; set; }

        public AerolineaModel AerolineaModel { get; set; }
    }
}
