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
    /// Data of the complete report with the transferred VAT broken down, for CFDI 3.3: the all-versions facade over the 3.3 receipts it is given.
    /// </summary>
    internal class MappingReporteCompletoDesglosadoIVATrasladadoV3 : Reporteador.src.Impl.Facade.FacadeComprobanteCFDI.Reportes_Ambos.FacadeReporteCompletoDesglosadoIVATrasladadoTodas
    {
        public MappingReporteCompletoDesglosadoIVATrasladadoV3(IDbConnection connection, IEnumerable<ComprobanteModel> comprobantes,
            TipoProcedencia TipoProcedencia, int totalCFIS, Configuracion configuracion, ParametrosBusquedaSQL parametrosBusquedaSQL, IProcedenciaFactory comprobanteFactory = null)
            : base(connection, comprobantes, TipoProcedencia, totalCFIS, configuracion, parametrosBusquedaSQL, comprobanteFactory)
        {
        }
    }
}
