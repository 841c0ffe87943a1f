using System.Collections.Generic;
using System.Data;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Reporteador.src.Impl.Facade.FacadeComprobanteCFDI.Reportes_V40;
using Reporteador.src.Impl.Utils;

namespace Reporteador.src.Impl.Facade.FacadeComprobanteCFDI.Reportes_V33
{
    /// <summary>
    /// Data of the specialised complete report 1: the complete report's receipts, which its
    /// reporters lay out in their own column order.
    /// </summary>
    public class FacadeReporteCompletoV3Especializado_1 : FacadeReporteCompletoV40
    {
        /// <summary>
        /// Path of the file the report is written to.
        /// </summary>
        public string PathFull { get; }

        public FacadeReporteCompletoV3Especializado_1(IDbConnection connection, IEnumerable<ComprobanteModel> comprobantes, TipoProcedencia TipoProcedencia, int totalCFIS,
            Configuracion configuracion, ParametrosBusquedaSQL parametrosBusquedaSQL, string pathFull, IProcedenciaFactory comprobanteFactory = null)
            : base(connection, comprobantes, TipoProcedencia, totalCFIS, configuracion, parametrosBusquedaSQL, comprobanteFactory)
        {
            PathFull = pathFull;
        }
    }
}
