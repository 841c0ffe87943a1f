/*
 * Computes, for a sequence of concept report parameters, the largest number of transferred tax
 * records and of withheld tax records held by any single concept, with one static method for each.
 * Both methods rank concepts with a parallel query ordered by descending count, treating a null
 * tax collection as zero. They then count the winner's collection again. A null or empty sequence
 * yields 0.
 */
using System.Collections.Generic;
using System.Linq;
using Reporteador.src.Parametros;

namespace Reporteador.src.Utils
{
    public class ReporteConceptosUtil
    {
        public static int selectMaxCountConceptosImpuestoTrasladados(IEnumerable<ParametrosReporteConceptos> lista)
        {
            int numRegistros = 0;

            if (lista != null)
            {
                //sacamos el parametro concepto que tenga mas registros hijos
                ParametrosReporteConceptos param = lista.AsParallel().OrderByDescending(x => (x.Concepto.ConceptoImpuestosTrasladados == null ? 0 : x.Concepto.ConceptoImpuestosTrasladados.Count())).FirstOrDefault();

                // Only the top item's count matters, so it makes no difference which of several
                // tied items is picked.
                if (param != null && param.Concepto.ConceptoImpuestosTrasladados != null)
                {
                    numRegistros = param.Concepto.ConceptoImpuestosTrasladados.Count();
                }
            }

            return numRegistros;
        }

        public static int selectMaxCountConceptosImpuestoRetenidos(IEnumerable<ParametrosReporteConceptos> lista)
        {
            int numRegistros = 0;

            if (lista != null)
            {
                //sacamos el parametro concepto que tenga mas registros hijos
                ParametrosReporteConceptos param = lista.AsParallel().OrderByDescending(x => (x.Concepto.ConceptoImpuestosRetenidos == null ? 0 : x.Concepto.ConceptoImpuestosRetenidos.Count())).FirstOrDefault();

                // This is null-guarded like the transferred case, so a sequence whose concepts
                // have no withheld taxes returns 0.
                if (param != null && param.Concepto.ConceptoImpuestosRetenidos != null)
                {
                    numRegistros = param.Concepto.ConceptoImpuestosRetenidos.Count();
                }
            }

            return numRegistros;
        }
    }
}
