/*
 * Pairs one concept with its comprobante, a ConceptoPadre sequence of further concepts, and
 * airline data. Unlike the four-model holders it carries no local tax model.
 */
using Common.src.Model;
using Common.src.Model.AerolineasM;
using Common.src.Model.Impuestos_locales;
using System.Collections.Generic;

namespace Reporteador.src.Parametros.Especializado
{
    public class ParametrosConceptosClave78111502
    {
        public ComprobanteModel Comprobante { get; set; }

        public ConceptoModel Concepto { get; set; }
        public IEnumerable<ConceptoModel> ConceptoPadre { get; set; }

        public Common.src.Model.AerolineasM.AerolineaModel AerolineaModel { get; set; }
    }
}
