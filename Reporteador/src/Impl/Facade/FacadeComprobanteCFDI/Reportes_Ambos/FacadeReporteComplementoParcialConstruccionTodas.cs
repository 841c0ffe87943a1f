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
    /// Data of the construction services complement report over all versions; same data as the 3.3 facade, which maps whatever receipts it is given.
    /// </summary>
    public class FacadeReporteComplementoParcialConstruccionTodas : Reporteador.src.Impl.Facade.FacadeComprobanteCFDI.Reportes_V33.FacadeReporteComplementoParcialConstruccion
    {
        public FacadeReporteComplementoParcialConstruccionTodas(IDbConnection connection, IEnumerable<ComprobanteModel> comprobantes,
            TipoProcedencia TipoProcedencia, int totalCFIS, Configuracion configuracion, ParametrosBusquedaSQL parametrosBusquedaSQL, IProcedenciaFactory comprobanteFactory = null)
            : base(connection, comprobantes, TipoProcedencia, totalCFIS, configuracion, parametrosBusquedaSQL, comprobanteFactory)
        {
        }
    }
}
