/*
 * Fallback holder with comprobante, local tax, concept and airline models, used for the
 * ParametrosConceptosClaveOtros sequences; every property starts null.
 */
using Common.src.Model;
using Common.src.Model.AerolineasM;
using Common.src.Model.Impuestos_locales;

namespace Reporteador.src.Parametros.Especializado
{
    public class ParametrosConceptosClaveOtros
    {
        public ComprobanteModel Comprobante { get; set; }

        public Common.src.Model.Impuestos_locales.ImpuestoLocalModel ImpuestoLocalModel { get; set; }

        public ConceptoModel Concepto { get; set; }
        public Common.src.Model.AerolineasM.AerolineaModel AerolineaModel { get; set; }

    }
}
