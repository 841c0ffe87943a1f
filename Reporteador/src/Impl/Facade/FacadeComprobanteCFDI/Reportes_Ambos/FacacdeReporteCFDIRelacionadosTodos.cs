using System.Collections.Generic;
using System.Data;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Reporteador.src.Impl.Utils;

namespace Reporteador.src.Impl.Facade.FacadeComprobanteCFDI.Reportes_Ambos
{
    /// <summary>
    /// Data of the related-CFDI report over all versions; the rows come from the related-CFDI nodes of whatever receipts are given, as in 4.0.
    /// </summary>
    public class FacacdeReporteCFDIRelacionadosTodos : Reporteador.src.Impl.Facade.FacadeComprobanteCFDI.Reportes_V40.FacadeReporteCFDIRelacionadosV40
    {
        public FacacdeReporteCFDIRelacionadosTodos(IDbConnection connection, IEnumerable<ComprobanteModel> comprobantes,
            TipoProcedencia TipoProcedencia, int totalCFIS, Configuracion configuracion, ParametrosBusquedaSQL parametrosBusquedaSQL, IProcedenciaFactory comprobanteFactory = null)
            : base(connection, comprobantes, TipoProcedencia, totalCFIS, configuracion, parametrosBusquedaSQL, comprobanteFactory)
        {
        }
    }
}
