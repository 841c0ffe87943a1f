/*
 * Exposes the related-CFDI report for 3.3 receipts by passing every constructor argument unchanged
 * to the 4.0 related-CFDI facade, adding no behaviour of its own.
 */
using System.Collections.Generic;
using System.Data;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Reporteador.src.Impl.Utils;

namespace Reporteador.src.Impl.Mapping.Reportes_V33
{
    /// <summary>
    /// Data of the related-CFDI report for CFDI 3.3; the related-CFDI nodes are stored alike for 3.3 and 4.0.
    /// </summary>
    public class MappingReporteCFDIRelacionadosV3 : Reporteador.src.Impl.Facade.FacadeComprobanteCFDI.Reportes_V40.FacadeReporteCFDIRelacionadosV40
    {
        /// <summary>
        /// comprobanteFactory may be left null; it is forwarded as given, so the base facade
        /// decides what null means.
        /// </summary>
        public MappingReporteCFDIRelacionadosV3(IDbConnection connection, IEnumerable<ComprobanteModel> comprobantes,
            TipoProcedencia TipoProcedencia, int totalCFIS, Configuracion configuracion, ParametrosBusquedaSQL parametrosBusquedaSQL, IProcedenciaFactory comprobanteFactory = null)
            : base(connection, comprobantes, TipoProcedencia, totalCFIS, configuracion, parametrosBusquedaSQL, comprobanteFactory)
        {
        }
    }
}
