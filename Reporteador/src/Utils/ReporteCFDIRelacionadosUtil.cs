/*
 * Returns the largest number of CFDIRelacionado child records held by any item in a list of
 * related-CFDI report parameters. A null child list counts as zero, and a null or empty list gives
 * 0.
 */
using System.Collections.Generic;
using System.Linq;
using Common.src.Model;
using Reporteador.src.Parametros;

namespace Reporteador.src.Utils
{
    public class ReporteCFDIRelacionadosUtil
    {
        public static int selectMaxCountCFDIRelacionadosCFDIRelacionado(List<ParametrosReporteCFDIRelacionados> lista)
        {
            int numRegistros = 0;

            if (lista != null)
            {
                //sacamos el parametro que tenga mas registros hijos
                ParametrosReporteCFDIRelacionados param = lista.OrderByDescending(x => (x.CFDIRelacionados.CFDIRelacionado == null ? 0 : x.CFDIRelacionados.CFDIRelacionado.Count)).FirstOrDefault();

                // The top item is null for an empty list, and its child list is null when every
                // item's list is null.
                if (param != null && param.CFDIRelacionados.CFDIRelacionado != null)
                {
                    numRegistros = param.CFDIRelacionados.CFDIRelacionado.Count();
                }
            }

            return numRegistros;
        }
    }
}
