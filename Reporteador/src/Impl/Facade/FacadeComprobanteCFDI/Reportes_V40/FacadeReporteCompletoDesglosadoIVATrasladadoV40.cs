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
    /// Data of the complete report with the transferred VAT broken down, for CFDI 4.0: the all-versions facade over the 4.0 receipts it is given.
    /// </summary>
    internal class FacadeReporteCompletoDesglosadoIVATrasladadoV40 : Reporteador.src.Impl.Facade.FacadeComprobanteCFDI.Reportes_Ambos.FacadeReporteCompletoDesglosadoIVATrasladadoTodas
    {
        public FacadeReporteCompletoDesglosadoIVATrasladadoV40(IDbConnection connection, IEnumerable<ComprobanteModel> comprobantes,
            TipoProcedencia TipoProcedencia, int totalCFIS, Configuracion configuracion, ParametrosBusquedaSQL parametrosBusquedaSQL, IProcedenciaFactory comprobanteFactory = null)
            : base(connection, comprobantes, TipoProcedencia, totalCFIS, configuracion, parametrosBusquedaSQL, comprobanteFactory)
        {
        }
    }
}
