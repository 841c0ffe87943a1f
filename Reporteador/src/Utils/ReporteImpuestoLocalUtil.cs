/*
 * Builds header totals of local taxes from a sequence of full-report parameters, with one method
 * for transferred local taxes and one for withheld ones. Each method flattens every comprobante's
 * local tax records into one stream, skipping any item, comprobante or tax model that is null. It
 * then groups the records by Impuesto and returns one record per group with the summed Importe. A
 * null input yields an empty list rather than null.
 */
using System.Collections.Generic;
using System.Linq;
using Common.src.Model.Impuestos_locales;
using Reporteador.src.Impl;

namespace Reporteador.src.Utils
{
    public class ReporteImpuestoLocalUtil
    {
        public static List<ImpuestoLocalTrasladadoModel> getListEncabezadoImpuestoLocalTrasladadoModel(IEnumerable<ParametrosReporteCompleto> lista)
        {
            List<ImpuestoLocalTrasladadoModel> lValRetorno = new List<ImpuestoLocalTrasladadoModel>();

            if (lista != null)
            {
                // Example: records (ISH, 3, 100), (ISH, 3, 50) and (Otro, 2, 10) give (ISH, 3,
                // 150) and (Otro, 2, 10). Tasa comes from the first record of each group, so
                // differing rates inside one group are not kept.
                IEnumerable<ImpuestoLocalTrasladadoModel> resultado = lista
                            ?.SelectMany(x => x?.Comprobante?.ImpuestoLocalModel?.ImpuestoLocalTraslados ?? Enumerable.Empty<ImpuestoLocalTrasladadoModel>())
                            ?.GroupBy(l => l?.Impuesto)
                            ?.Select(s => new ImpuestoLocalTrasladadoModel
                            {
                                Impuesto = s.First().Impuesto,
                                Tasa = s.First().Tasa,
                                Importe = s.Sum(c => c.Importe)
                            }).ToList();

                if (resultado != null)
                {
                    foreach (var registro in resultado)
                    {
                        lValRetorno.Add(registro);
                    }
                }
            }

            return lValRetorno;
        }

        public static List<ImpuestoLocalRetenidoModel> getListEncabezadoImpuestoLocalRetenidoModelModel(IEnumerable<ParametrosReporteCompleto> lista)
        {
            List<ImpuestoLocalRetenidoModel> lValRetorno = new List<ImpuestoLocalRetenidoModel>();

            if (lista != null)
            {
                // Uses the same grouping as the transferred list. Withheld amounts are summed per
                // Impuesto, and the groups keep the order in which each Impuesto first appears.
                IEnumerable<ImpuestoLocalRetenidoModel> resultado = lista
                            ?.SelectMany(x => x?.Comprobante?.ImpuestoLocalModel?.ImpuestoLocalRetenidos ?? Enumerable.Empty<ImpuestoLocalRetenidoModel>())
                            ?.GroupBy(l => l?.Impuesto)
                            ?.Select(s => new ImpuestoLocalRetenidoModel
                            {
                                Impuesto = s.First().Impuesto,
                                Tasa = s.First().Tasa,
                                Importe = s.Sum(c => c.Importe)
                            }).ToList();

                if (resultado != null)
                {
                    foreach (var registro in resultado)
                    {
                        lValRetorno.Add(registro);
                    }
                }
            }

            return lValRetorno;
        }
    }
}
