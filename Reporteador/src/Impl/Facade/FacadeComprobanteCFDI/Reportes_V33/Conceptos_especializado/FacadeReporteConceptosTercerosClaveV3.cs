using System.Collections.Generic;
using System.Data;
using System.Linq;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Reporteador.src.Impl.Utils;
using Reporteador.src.Parametros;

namespace Reporteador.src.Impl.Facade.FacadeComprobanteCFDI.Reportes_V33.Conceptos_especializado
{
    /// <summary>
    /// Data of the third-party line-items report by product key in columns (claves 90111501,
    /// 90121502, 80141628 and 78111502): the line items that the by-row facade sorts per key,
    /// gathered into one list per key for the whole search.
    /// </summary>
    public class FacadeReporteConceptosTercerosClaveV3 : FacadeReporteConceptosTercerosClaveFilaV3, IMappingReporte
    {
        public FacadeReporteConceptosTercerosClaveV3(IDbConnection connection, IEnumerable<ComprobanteModel> comprobantes, TipoProcedencia TipoProcedencia, int totalCFDIS,
            Configuracion configuracion, ParametrosBusquedaSQL parametrosBusquedaSQL, IProcedenciaFactory comprobanteFactory = null)
            : base(connection, comprobantes, TipoProcedencia, totalCFDIS, configuracion, parametrosBusquedaSQL, comprobanteFactory)
        {
        }

        /// <summary>
        /// Hides the by-row get; reached through IMappingReporte because this class re-lists that
        /// interface.
        /// </summary>
        public new ParametrosReporteBuilder get()
        {
            var parametrosReporte = base.get();
            if (parametrosReporte != null)
            {
                // Materialised once, since the rows are read five times below.
                var filas = parametrosReporte.ParametrosReporteConceptosTerceroFilaClaveEspecializados.ToList();
                // Flattens the per-row lists into one list per key for the whole search; a row
                // without a list for a key adds nothing. Example: rows holding 2 and 3 line items
                // of key 90111501 give one list of 5. ListaComprobantes keeps one receipt per row,
                // in row order.
                parametrosReporte.ParametrosReporteConceptosTerceroClaveEspecializados = new ParametrosReporteConceptosTerceroClaveEspecializado
                {
                    ListaComprobantes = filas.Select(f => f.Comprobante).ToList(),
                    ParametrosConceptosClave90111501 = filas.SelectMany(f => f.ParametrosConceptosClave90111501 ?? Enumerable.Empty<Parametros.Especializado.ParametrosConceptosClave90111501>()).ToList(),
                    ParametrosConceptosClave90121502 = filas.SelectMany(f => f.ParametrosConceptosClave90121502 ?? Enumerable.Empty<ParametrosConceptosClave90121502>()).ToList(),
                    ParametrosConceptosClave80141628 = filas.SelectMany(f => f.ParametrosConceptosClave80141628 ?? Enumerable.Empty<Parametros.Especializado.ParametrosConceptosClave80141628>()).ToList(),
                    ParametrosConceptosClave78111502 = filas.SelectMany(f => f.ParametrosConceptosClave78111502 ?? Enumerable.Empty<Parametros.Especializado.ParametrosConceptosClave78111502>()).ToList()
                };
            }
            return parametrosReporte;
        }
    }
}
