/*
 * Groups, under one comprobante, the per-key holder sequences plus the plain Conceptos and
 * ConceptoPadre sequences. All properties start null; even the builder's default instance has only
 * null collections, so readers must check before enumerating.
 */
using Common.src.Model;
using System.Collections.Generic;

namespace Reporteador.src.Parametros.Especializado
{
    public class ParametrosConceptosClaveFila
    {
        public ComprobanteModel Comprobante { get; set; }

        public IEnumerable<ParametrosConceptosClave90111501> ParametrosConceptosClave90111501 { get; set; }

        /// <summary>
        /// ParametrosConceptosClave90121502 sits in the enclosing Reporteador.src.Parametros
        /// namespace, which C# searches from this nested one, so no using is needed.
        /// </summary>
        public IEnumerable<ParametrosConceptosClave90121502> ParametrosConceptosClave90121502 { get; set; }

        public IEnumerable<ParametrosConceptosClave80141628> ParametrosConceptosClave80141628 { get; set; }

        public IEnumerable<ParametrosConceptosClave78111502> ParametrosConceptosClave78111502 { get; set; }

        public IEnumerable<ParametrosConceptosClaveOtros> ParametrosConceptosClaveOtros { get; set; }

        public IEnumerable<ConceptoModel> Conceptos { get; set; }
        public IEnumerable<ConceptoModel> ConceptoPadre { get; set; }
    }
}
