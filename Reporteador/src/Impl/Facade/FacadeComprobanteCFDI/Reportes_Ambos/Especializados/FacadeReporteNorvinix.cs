/*
 * Extends the complete 4.0 report data with two fields per receipt: the UUIDs of its related CFDIs
 * joined by "|", and one payment taken from its payments complement. get runs the inherited
 * complete mapping first. It then loads the payments for the given receipts and the related-CFDI
 * records once each, and matches both to each receipt by UUID in memory.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Negocio.Servicio.PagoService;
using Reporteador.src.Impl.Adaptadores.Pagos;
using Reporteador.src.Impl.Facade.FacadeComprobanteCFDI.Reportes_V40;
using Reporteador.src.Parametros;

namespace Reporteador.src.Impl.Facade.FacadeComprobanteCFDI.Reportes_Ambos.Especializados
{
    /// <summary>
    /// Data of the specialised Norvinix report: the complete report's receipts, each with the
    /// UUIDs of its related CFDIs (joined with "|") and the first payment of its payments
    /// complement.
    /// </summary>
    public class FacadeReporteNorvinix : FacadeReporteCompletoV40, IMappingReporte
    {
        /// <summary>
        /// Kept so get can create the payments service at call time.
        /// </summary>
        private readonly IDbConnection _connection;
        private readonly Configuracion _configuracion;
        private readonly List<ComprobanteModel> _comprobantesNorvinix;
        private readonly TipoProcedencia _tipoProcedencia;
        private readonly PagosAdapter _pagosAdapter;
        private readonly Negocio.src.Contratos.ICFDIRelacionadoService _cfdiRelacionadoService;

        /// <summary>
        /// comprobantes is enumerated for Count, by the base and by ToList, so a lazy sequence runs
        /// more than once; no IProcedenciaFactory is passed, so the base receives null for it.
        /// </summary>
        public FacadeReporteNorvinix(IDbConnection connection, Configuracion configuracion, IEnumerable<ComprobanteModel> comprobantes,
            TipoProcedencia tipoProcedencia, ParametrosBusquedaSQL parametrosBusquedaSQL)
            : base(connection, comprobantes, tipoProcedencia, comprobantes.Count(), configuracion, parametrosBusquedaSQL)
        {
            _connection = connection;
            _configuracion = configuracion;
            _comprobantesNorvinix = comprobantes.ToList();
            _tipoProcedencia = tipoProcedencia;
            _pagosAdapter = new PagosAdapter(connection, configuracion, tipoProcedencia);
            _cfdiRelacionadoService = new Negocio.Servicio.CFDIRelacionadoService(connection, configuracion: configuracion);
        }

        public new ParametrosReporteBuilder get()
        {
            var parametrosReporte = base.get();
            if (parametrosReporte != null)
            {
                var pagosService = new PagosService(_connection, _configuracion);
                var pagos = pagosService.getAllWhereListUUIDAndTipoProcedencia(_comprobantesNorvinix, _tipoProcedencia).ToList();
                // getAll is called with no filter argument; the per-receipt filtering is the Where
                // below.
                var relacionados = _cfdiRelacionadoService.getAll().ToList();
                foreach (var parametrosReporteCompleto in parametrosReporte.ParametrosReporteCompleto)
                {
                    var comprobante = parametrosReporteCompleto.Comprobante;
                    var uuids = relacionados.Where(r => r.UUID == comprobante.UUID).Select(r => r.UUIDRelacionado);
                    // For a receipt with related rows A and B this gives "A|B"; with none it gives
                    // an empty string.
                    comprobante.CFDIRelacionadosUUIDs = string.Join("|", uuids);
                    // Only the first payments record with the receipt's UUID is used, and only the
                    // first payment extracted from it; without a record, Pago keeps its prior
                    // value.
                    var pagosComprobante = pagos.FirstOrDefault(p => p.UUID == comprobante.UUID);
                    if (pagosComprobante != null)
                    {
                        comprobante.Pago = _pagosAdapter.extraer(pagosComprobante.IdGuidPagos, comprobante.UUID)?.FirstOrDefault();
                    }
                }
            }
            return parametrosReporte;
        }
    }
}
