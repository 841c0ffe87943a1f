/*
 * Adds the local taxes complement to each receipt of the complete 4.0 report data. get first calls
 * the inherited get, which fills the receipts. It then loads local taxes, transferred local taxes
 * and withheld local taxes once each for the procedencia and search parameters, and links them to
 * receipts in memory, first by UUID and then by local-tax id. Because the class lists
 * IMappingReporte again, calls through that interface reach this get instead of the hidden one.
 */
using System.Collections.Generic;
using System.Data;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Negocio.src.Contratos.Impuesto_locales;
using Negocio.src.Contratos.Impuesto_locales2;
using Negocio.src.Servicio.Impuestos_locales;
using Reporteador.src.Impl.Facade.FacadeComprobanteCFDI.Reportes_V40;
using Reporteador.src.Impl.Utils;
using Reporteador.src.Parametros;

namespace Reporteador.src.Impl.Facade.FacadeComprobanteCFDI.Reportes_V33
{
    /// <summary>
    /// Data of the complete report with the local taxes complement (implocal): the complete
    /// report's receipts, each with its ImpuestoLocalModel and that complement's transferred and
    /// withheld local taxes.
    /// </summary>
    public class FacadeReporteCompletoImpuestosLocales : FacadeReporteCompletoV40, IMappingReporte
    {
        private readonly IImpuestoLocalService _impuestoLocalService;
        private readonly IImpuestoLocalTrasladadoService _trasladadoService;
        private readonly IImpuestoLocalRetenidoService _retenidoService;
        /// <summary>
        /// Procedencia in the string form the services filter on, converted once in the
        /// constructor.
        /// </summary>
        private readonly string _tipoProcedencia;
        private readonly ParametrosBusquedaSQL _parametrosBusquedaSQL;

        public FacadeReporteCompletoImpuestosLocales(IDbConnection connection, IEnumerable<ComprobanteModel> comprobantes, TipoProcedencia TipoProcedencia, int totalCFIS,
            Configuracion configuracion, ParametrosBusquedaSQL parametrosBusquedaSQL, IProcedenciaFactory comprobanteFactory = null)
            : base(connection, comprobantes, TipoProcedencia, totalCFIS, configuracion, parametrosBusquedaSQL, comprobanteFactory)
        {
            _tipoProcedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
            _parametrosBusquedaSQL = parametrosBusquedaSQL;
            _impuestoLocalService = new ImpuestoLocalService(connection, configuracion);
            _trasladadoService = new ImpuestoLocalTrasladadoService(connection, configuracion);
            _retenidoService = new ImpuestoLocalRetenidoService(connection, configuracion);
        }

        public new ParametrosReporteBuilder get()
        {
            var parametrosReporte = base.get();
            if (parametrosReporte != null)
            {
                // These three loads depend only on procedencia and search parameters and are not
                // limited to the receipts passed in; the UUID matching below picks out the rows
                // needed.
                var impuestosLocales = _impuestoLocalService.getAllProcedenciaCFDIFull(_tipoProcedencia, _parametrosBusquedaSQL);
                var trasladados = _trasladadoService.getAllProcedenciaCFDIFull(_tipoProcedencia, _parametrosBusquedaSQL);
                var retenidos = _retenidoService.getAllProcedenciaCFDIFull(_tipoProcedencia, _parametrosBusquedaSQL);
                foreach (var parametrosReporteCompleto in parametrosReporte.ParametrosReporteCompleto)
                {
                    var comprobante = parametrosReporteCompleto.Comprobante;
                    // A receipt with no local-tax record keeps its ImpuestoLocalModel unchanged.
                    var impuestoLocal = _impuestoLocalService.getListWhereFirstOrDefault(impuestosLocales, comprobante.UUID, _tipoProcedencia);
                    if (impuestoLocal != null)
                    {
                        // Transferred and withheld rows must match both the receipt's UUID and
                        // this record's IdGuidImpuestoLocal, so rows of another local-tax record
                        // of the same receipt are not attached.
                        impuestoLocal.ImpuestoLocalTraslados = _trasladadoService.getListWhereUUIDAndIdGuidImpuestosLocalAndTipoProcedencia(trasladados, comprobante.UUID, impuestoLocal.IdGuidImpuestoLocal, _tipoProcedencia);
                        impuestoLocal.ImpuestoLocalRetenidos = _retenidoService.getListWhereUUIDAndIdGuidImpuestosLocalAndTipoProcedencia(retenidos, comprobante.UUID, impuestoLocal.IdGuidImpuestoLocal, _tipoProcedencia);
                        comprobante.ImpuestoLocalModel = impuestoLocal;
                    }
                }
            }
            return parametrosReporte;
        }
    }
}
