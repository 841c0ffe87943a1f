using System.Collections.Generic;
using System.Data;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Reporteador.src.Impl.Facade.FacadeComprobanteCFDI.Reportes_V33;
using Reporteador.src.Impl.Utils;

namespace Reporteador.src.Impl.Facade.FacadeComprobanteCFDI.Reportes_Ambos
{
    /// <summary>
    /// Data of the complete report over all versions, with or without the local taxes complement:
    /// the same receipts and local taxes as FacadeReporteCompletoImpuestosLocales.
    /// </summary>
    public class FacadeReporteCompletoTodosImpuestosLocales : FacadeReporteCompletoImpuestosLocales
    {
        public FacadeReporteCompletoTodosImpuestosLocales(IDbConnection connection, IEnumerable<ComprobanteModel> comprobantes, TipoProcedencia TipoProcedencia, int totalCFIS,
            Configuracion configuracion, ParametrosBusquedaSQL parametrosBusquedaSQL, IProcedenciaFactory comprobanteFactory = null)
            : base(connection, comprobantes, TipoProcedencia, totalCFIS, configuracion, parametrosBusquedaSQL, comprobanteFactory)
        {
        }
    }
}
