/*
 * Pairs a comprobante with one of its concepts; the explicit empty constructor leaves both null
 * until set.
 */
using Common.src.Model;
using Common.src.Model.Catalogos;

namespace Reporteador.src.Parametros
{
    public class ParametrosReporteConceptos
    {

        public ParametrosReporteConceptos()
        {
        }

        public ComprobanteModel Comprobante { get; set; }

        public ConceptoModel Concepto { get; set; }
    }
}
