/*
 * Turns the by-row third-party line-items data into column form for the whole search. The base get
 * builds the builder with one row per invoice. This get reads those rows once and fills a second
 * object with flat lists. For the four keys the rows already sort, the lists are joined across
 * rows; every other listed key is picked out of each row's 'otros' items by porClave. Every list
 * is built with ToList, so the writers get lists that are empty rather than null when nothing
 * matches. The rows are left untouched, so both forms sit on the same builder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Reporteador.src.Impl.Utils;
using Reporteador.src.Parametros;
using Reporteador.src.Parametros.Especializado;
using Reporteador.src.Parametros.Especializado.ConceptosClaves;

namespace Reporteador.src.Impl.Facade.FacadeComprobanteCFDI.Reportes_V33.Conceptos_especializado
{
    /// <summary>
    /// Data of the third-party line-items report by product key in columns: the line items that
    /// the by-row facade sorts per key (90111501, 90121502, 80141628 and 78111502) or leaves in its
    /// 'otros' list, gathered into one list per key the writers have a section for, each item with
    /// its invoice, for the whole search. The writers count every list, so none is left null.
    /// </summary>
    public class FacadeReporteConceptosTercerosClaveV3 : FacadeReporteConceptosTercerosClaveFilaV3, IMappingReporte
    {
        /// <summary>
        /// Passes everything unchanged to the by-row facade; the column form is built only when get
        /// runs.
        /// </summary>
        public FacadeReporteConceptosTercerosClaveV3(IDbConnection connection, IEnumerable<ComprobanteModel> comprobantes, TipoProcedencia TipoProcedencia, int totalCFDIS,
            Configuracion configuracion, ParametrosBusquedaSQL parametrosBusquedaSQL, IProcedenciaFactory comprobanteFactory = null)
            : base(connection, comprobantes, TipoProcedencia, totalCFDIS, configuracion, parametrosBusquedaSQL, comprobanteFactory)
        {
        }

        /// <summary>
        /// Declared with new, so it hides rather than overrides the base get: a call through a
        /// reference typed as the by-row facade runs only the base version and gets no column
        /// lists.
        /// </summary>
        public new ParametrosReporteBuilder get()
        {
            var parametrosReporte = base.get();
            // When the base yields no builder, null is passed through and no column lists are
            // made.
            if (parametrosReporte != null)
            {
                // Materialised once because every list below walks the rows again; without it each
                // SelectMany and porClave call would enumerate the source sequence anew.
                var filas = parametrosReporte.ParametrosReporteConceptosTerceroFilaClaveEspecializados.ToList();
                // Each row adds its invoice to ListaComprobantes, in row order, one entry per row.
                // For the four pre-sorted keys, a row's null list counts as empty, so a row
                // without items of that key adds nothing instead of throwing.
                parametrosReporte.ParametrosReporteConceptosTerceroClaveEspecializados = new ParametrosReporteConceptosTerceroClaveEspecializado
                {
                    ListaComprobantes = filas.Select(f => f.Comprobante).ToList(),
                    ParametrosConceptosClave90111501 = filas.SelectMany(f => f.ParametrosConceptosClave90111501 ?? Enumerable.Empty<Parametros.Especializado.ParametrosConceptosClave90111501>()).ToList(),
                    ParametrosConceptosClave90121502 = filas.SelectMany(f => f.ParametrosConceptosClave90121502 ?? Enumerable.Empty<ParametrosConceptosClave90121502>()).ToList(),
                    ParametrosConceptosClave80141628 = filas.SelectMany(f => f.ParametrosConceptosClave80141628 ?? Enumerable.Empty<Parametros.Especializado.ParametrosConceptosClave80141628>()).ToList(),
                    ParametrosConceptosClave78111502 = filas.SelectMany(f => f.ParametrosConceptosClave78111502 ?? Enumerable.Empty<Parametros.Especializado.ParametrosConceptosClave78111502>()).ToList(),
                    ParametrosConceptosClave80131500 = porClave(filas, "80131500", (c, k) => new ParametrosConceptosClave80131500 { Comprobante = c, Concepto = k }),
                    ParametrosConceptosClave78111808 = porClave(filas, "78111808", (c, k) => new ParametrosConceptosClave78111808 { Comprobante = c, Concepto = k }),
                    ParametrosConceptosClave80141627 = porClave(filas, "80141627", (c, k) => new ParametrosConceptosClave80141627 { Comprobante = c, Concepto = k }),
                    ParametrosConceptosClave82101603 = porClave(filas, "82101603", (c, k) => new ParametrosConceptosClave82101603 { Comprobante = c, Concepto = k }),
                    ParametrosConceptosClave90151701 = porClave(filas, "90151701", (c, k) => new ParametrosConceptosClave90151701 { Comprobante = c, Concepto = k }),
                    ParametrosConceptosClave90151602 = porClave(filas, "90151602", (c, k) => new ParametrosConceptosClave90151602 { Comprobante = c, Concepto = k }),
                    ParametrosConceptosClave82101801 = porClave(filas, "82101801", (c, k) => new ParametrosConceptosClave82101801 { Comprobante = c, Concepto = k }),
                    ParametrosConceptosClave78111500 = porClave(filas, "78111500", (c, k) => new ParametrosConceptosClave78111500 { Comprobante = c, Concepto = k }),
                    ParametrosConceptosClave84131517 = porClave(filas, "84131517", (c, k) => new ParametrosConceptosClave84131517 { Comprobante = c, Concepto = k }),
                    ParametrosConceptosClave90121500 = porClave(filas, "90121500", (c, k) => new ParametrosConceptosClave90121500 { Comprobante = c, Concepto = k }),
                    ParametrosConceptosClave78101604 = porClave(filas, "78101604", (c, k) => new ParametrosConceptosClave78101604 { Comprobante = c, Concepto = k }),
                    ParametrosConceptosClave93151507 = porClave(filas, "93151507", (c, k) => new ParametrosConceptosClave93151507 { Comprobante = c, Concepto = k }),
                    ParametrosConceptosClave83111501 = porClave(filas, "83111501", (c, k) => new ParametrosConceptosClave83111501 { Comprobante = c, Concepto = k }),
                    ParametrosConceptosClave83111507 = porClave(filas, "83111507", (c, k) => new ParametrosConceptosClave83111507 { Comprobante = c, Concepto = k }),
                    ParametrosConceptosClave84101700 = porClave(filas, "84101700", (c, k) => new ParametrosConceptosClave84101700 { Comprobante = c, Concepto = k }),
                    ParametrosConceptosClave81112501 = porClave(filas, "81112501", (c, k) => new ParametrosConceptosClave81112501 { Comprobante = c, Concepto = k }),
                    ParametrosConceptosClave25101503 = porClave(filas, "25101503", (c, k) => new ParametrosConceptosClave25101503 { Comprobante = c, Concepto = k }),
                    ParametrosConceptosClave80141601 = porClave(filas, "80141601", (c, k) => new ParametrosConceptosClave80141601 { Comprobante = c, Concepto = k }),
                    ParametrosConceptosClave43211507 = porClave(filas, "43211507", (c, k) => new ParametrosConceptosClave43211507 { Comprobante = c, Concepto = k }),
                    ParametrosConceptosClave78111802 = porClave(filas, "78111802", (c, k) => new ParametrosConceptosClave78111802 { Comprobante = c, Concepto = k }),
                    ParametrosConceptosClave90121800 = porClave(filas, "90121800", (c, k) => new ParametrosConceptosClave90121800 { Comprobante = c, Concepto = k }),
                    ParametrosConceptosClave1010101 = porClave(filas, "01010101", (c, k) => new ParametrosConceptosClave01010101 { Comprobante = c, Concepto = k }),
                    ParametrosConceptosClave80101508 = porClave(filas, "80101508", (c, k) => new ParametrosConceptosClave80101508 { Comprobante = c, Concepto = k }),
                    ParametrosConceptosClave56101700 = porClave(filas, "56101700", (c, k) => new ParametrosConceptosClave56101700 { Comprobante = c, Concepto = k }),
                    ParametrosConceptosClave43211500 = porClave(filas, "43211500", (c, k) => new ParametrosConceptosClave43211500 { Comprobante = c, Concepto = k }),
                    ParametrosConceptosClave43231500 = porClave(filas, "43231500", (c, k) => new ParametrosConceptosClave43231500 { Comprobante = c, Concepto = k }),
                    ParametrosConceptosClave40101701 = porClave(filas, "40101701", (c, k) => new ParametrosConceptosClave40101701 { Comprobante = c, Concepto = k }),
                    ParametrosConceptosClave44121600 = porClave(filas, "44121600", (c, k) => new ParametrosConceptosClave44121600 { Comprobante = c, Concepto = k })
                };
            }
            // The same builder comes back, now holding both the row form and the column form.
            return parametrosReporte;
        }

        /// <summary>
        /// The line items of one product key that the by-row facade leaves in its 'otros' list,
        /// each with its row's invoice.
        /// </summary>
        private static List<T> porClave<T>(IEnumerable<ParametrosConceptosClaveFila> filas, string clave, Func<ComprobanteModel, ConceptoModel, T> crear)
        {
            // A null 'otros' list counts as empty. Matching uses Contains on the product code, so
            // an item lands in each list whose key its code contains, and an item whose code holds
            // no listed key reaches none of them. For example, row A has codes 80131500 and
            // 99999999 and row B has 80131500. The 80131500 list then gets two entries, paired
            // with A's and B's invoices, while 99999999 is left out of every column list.
            return filas.SelectMany(f => (f.ParametrosConceptosClaveOtros ?? Enumerable.Empty<ParametrosConceptosClaveOtros>())
                .Where(o => o.Concepto.ClaveProductoServicio.Contains(clave)).Select(o => crear(f.Comprobante, o.Concepto))).ToList();
        }
    }
}
