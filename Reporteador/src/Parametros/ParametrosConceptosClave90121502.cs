/*
 * Holds comprobante, concept and airline models for one element; it has no local tax property and
 * lives outside the Especializado namespace.
 */
using Common.src.Model;

namespace Reporteador.src.Parametros
{
    public class ParametrosConceptosClave90121502
    {
        public ComprobanteModel Comprobante { get; set; }

        public ConceptoModel Concepto { get; set; }

        public Common.src.Model.AerolineasM.AerolineaModel AerolineaModel { get; set; }
    }
}
