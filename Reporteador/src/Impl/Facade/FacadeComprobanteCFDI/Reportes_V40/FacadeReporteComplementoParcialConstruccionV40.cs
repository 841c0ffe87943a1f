using System.Collections.Generic;
using System.Data;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Reporteador.src.Impl.Utils;

namespace Reporteador.src.Impl.Facade.FacadeComprobanteCFDI.Reportes_V40
{
    /// <summary>
    /// Data of the construction services complement report for CFDI 4.0: the complement and the receipt fields it reads are the same as in 3.3, so the 3.3 facade does the work.
    /// </summary>
    public class FacadeReporteComplementoParcialConstruccionV40 : Reporteador.src.Impl.Facade.FacadeComprobanteCFDI.Reportes_V33.FacadeReporteComplementoParcialConstruccion
    {
        public FacadeReporteComplementoParcialConstruccionV40(IDbConnection connection, IEnumerable<ComprobanteModel> comprobantes,
            TipoProcedencia TipoProcedencia, int totalCFIS, Configuracion configuracion, ParametrosBusquedaSQL parametrosBusquedaSQL, IProcedenciaFactory comprobanteFactory = null)
            : base(connection, comprobantes, TipoProcedencia, totalCFIS, configuracion, parametrosBusquedaSQL, comprobanteFactory)
        {
        }
    }
}
