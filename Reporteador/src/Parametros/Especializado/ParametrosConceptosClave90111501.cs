/*
 * Bundles comprobante, local tax, concept and airline models for one element of the
 * ParametrosConceptosClave90111501 lists in ParametrosConceptosClaveFila and
 * ParametrosReporteConceptosTerceroClaveEspecializado.
 */
using Common.src.Model;
using Common.src.Model.AerolineasM;
using Common.src.Model.Impuestos_locales;

namespace Reporteador.src.Parametros.Especializado
{
    public class ParametrosConceptosClave90111501
    {
        public ComprobanteModel Comprobante { get; set; }

        public Common.src.Model.Impuestos_locales.ImpuestoLocalModel ImpuestoLocalModel { get; set; }

        public ConceptoModel Concepto { get; set; }

        public Common.src.Model.AerolineasM.AerolineaModel AerolineaModel { get; set; }
    }
}
