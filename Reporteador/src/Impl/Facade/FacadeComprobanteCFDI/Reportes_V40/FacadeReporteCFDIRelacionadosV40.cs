/*
 * Turns the complete 4.0 report data into one row per related-CFDI node of each receipt. get runs
 * the inherited complete mapping to get the receipts and loads the related-CFDI nodes for the
 * given receipts once. For each node it has the adapter extract the related UUIDs, then adds a row
 * that pairs the node with its receipt.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Negocio.Servicio;
using Reporteador.src.Impl.Adaptadores.CFDIRelacionados;
using Reporteador.src.Impl.Utils;
using Reporteador.src.Parametros;

namespace Reporteador.src.Impl.Facade.FacadeComprobanteCFDI.Reportes_V40
{
    /// <summary>
    /// Data of the related-CFDI report: one row per CfdiRelacionados node of each receipt, with
    /// the receipt (as the complete report maps it) and the related UUIDs of that node.
    /// </summary>
    public class FacadeReporteCFDIRelacionadosV40 : FacadeReporteCompletoV40, IMappingReporte
    {
        private readonly List<ComprobanteModel> _comprobantesRelacionados;
        private readonly TipoProcedencia _tipoProcedencia;
        private readonly CFDIRelacionadosService _cfdiRelacionadosService;
        private readonly CFDIRelacionadoAdapter _cfdiRelacionadoAdapter;

        public FacadeReporteCFDIRelacionadosV40(IDbConnection connection, IEnumerable<ComprobanteModel> comprobantes, TipoProcedencia TipoProcedencia, int totalCFIS,
            Configuracion configuracion, ParametrosBusquedaSQL parametrosBusquedaSQL, IProcedenciaFactory comprobanteFactory = null)
            : base(connection, comprobantes, TipoProcedencia, totalCFIS, configuracion, parametrosBusquedaSQL, comprobanteFactory)
        {
            _comprobantesRelacionados = comprobantes.ToList();
            _tipoProcedencia = TipoProcedencia;
            _cfdiRelacionadosService = new CFDIRelacionadosService(connection, configuracion);
            _cfdiRelacionadoAdapter = new CFDIRelacionadoAdapter(connection, TipoProcedencia, configuracion);
        }

        /// <summary>
        /// The returned builder is new and holds only the related-CFDI rows; the complete rows are
        /// read for their receipts and then dropped. A receipt with no node gives no row, and a
        /// receipt with two nodes gives two rows sharing the same Comprobante.
        /// </summary>
        public new ParametrosReporteBuilder get()
        {
            var completo = base.get();
            if (completo == null)
            {
                // Null from the complete mapping is passed on as null, not as an empty builder.
                return null;
            }
            var parametrosReporte = new ParametrosReporteBuilder();
            var relacionados = _cfdiRelacionadosService.getAllWhereListUUIDAndTipoProcedencia(_comprobantesRelacionados, _tipoProcedencia).ToList();
            foreach (var parametrosReporteCompleto in completo.ParametrosReporteCompleto)
            {
                var comprobante = parametrosReporteCompleto.Comprobante;
                foreach (var cfdiRelacionados in relacionados.Where(r => r.UUID == comprobante.UUID))
                {
                    // A null from the adapter becomes an empty list, so CFDIRelacionado is never
                    // null on a node that made a row.
                    cfdiRelacionados.CFDIRelacionado = (_cfdiRelacionadoAdapter.extraer(cfdiRelacionados.IdGuidRelacionados, comprobante.UUID)
                        ?? Enumerable.Empty<CFDIRelacionadoModel>()).ToList();
                    parametrosReporte.ParametrosReporteCFDIRelacionados.Add(new ParametrosReporteCFDIRelacionados
                    {
                        Comprobante = comprobante,
                        CFDIRelacionados = cfdiRelacionados
                    });
                }
            }
            return parametrosReporte;
        }
    }
}
