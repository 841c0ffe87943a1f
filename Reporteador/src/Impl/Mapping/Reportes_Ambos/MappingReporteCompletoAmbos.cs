using System.Collections.Generic;
using System.Data;
using System.Linq;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Reporteador.src.Impl.Facade.FacadeComprobanteCFDI.Reportes_V40;

namespace Reporteador.src.Impl.Mapping.Reportes_Ambos
{
    /// <summary>
    /// Data of the complete report over CFDIs of mixed versions (ReporteCompletoAmbos): the 4.0
    /// mapping, whose global information simply stays empty for the 3.3 receipts.
    /// </summary>
    public class MappingReporteCompletoAmbos : FacadeReporteCompletoV40
    {
        public MappingReporteCompletoAmbos(IDbConnection connection, Configuracion configuracion, IEnumerable<ComprobanteModel> comprobantes,
            TipoProcedencia tipoProcedencia, ParametrosBusquedaSQL parametrosBusquedaSQL)
            : base(connection, comprobantes, tipoProcedencia, comprobantes.Count(), configuracion, parametrosBusquedaSQL)
        {
        }
    }
}
