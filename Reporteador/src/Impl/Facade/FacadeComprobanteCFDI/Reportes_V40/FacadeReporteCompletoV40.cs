/*
 * Adds the global information of CFDI 4.0 to each receipt of the complete report data produced by
 * MappingReporteCompletoV3. get runs the base mapping, loads the global-information records
 * through the adapter once and then looks each receipt up by UUID. Dispose releases the adapter
 * before the base.
 */
using System.Collections.Generic;
using System.Data;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Reporteador.src.Impl.Adaptadores.InformacionGlobal;
using Reporteador.src.Impl.Utils;
using Reporteador.src.Parametros;

namespace Reporteador.src.Impl.Facade.FacadeComprobanteCFDI.Reportes_V40
{
    /// <summary>
    /// Data of the complete CFDI 4.0 report: the same comprobante, issuer, receiver, stamp and
    /// fiscal legends as the 3.3 mapping, plus the global information (InformacionGlobal) that
    /// only 4.0 carries.
    /// </summary>
    public class FacadeReporteCompletoV40 : MappingReporteCompletoV3, IMappingReporte
    {
        private readonly InformacionGlobalAdapter _informacionGlobal;

        public FacadeReporteCompletoV40(IDbConnection connection, IEnumerable<ComprobanteModel> comprobantes, TipoProcedencia TipoProcedencia, int totalCFIS,
            Configuracion configuracion,
            ParametrosBusquedaSQL parametrosBusquedaSQL,
            IProcedenciaFactory comprobanteFactory = null)
            : base(connection, comprobantes, TipoProcedencia, totalCFIS, configuracion, parametrosBusquedaSQL, comprobanteFactory)
        {
            _informacionGlobal = new InformacionGlobalAdapter(connection, configuracion, TipoProcedencia, parametrosBusquedaSQL);
        }

        public new ParametrosReporteBuilder get()
        {
            var parametrosReporte = base.get();
            if (parametrosReporte != null)
            {
                // Loaded once per get call, so each lookup below reads data already held by the
                // adapter.
                _informacionGlobal.loadAll();
                foreach (var parametrosReporteCompleto in parametrosReporte.ParametrosReporteCompleto)
                {
                    var comprobante = parametrosReporteCompleto.Comprobante;
                    var informacionGlobal = _informacionGlobal.extraerQuick(comprobante.UUID);
                    // A receipt with no record keeps the InformacionGlobal it already had.
                    if (informacionGlobal != null)
                    {
                        comprobante.InformacionGlobal = informacionGlobal;
                    }
                }
            }
            return parametrosReporte;
        }

        /// <summary>
        /// Hides rather than overrides: a call through a variable typed as MappingReporteCompletoV3
        /// runs only the base Dispose and skips the adapter's.
        /// </summary>
        public new void Dispose()
        {
            _informacionGlobal.Dispose();
            base.Dispose();
        }
    }
}
