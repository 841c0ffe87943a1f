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
    /// Data of the payroll 1.2 report over receipts of all versions; the payroll 1.2 complement is stored alike for every CFDI version,
    /// so the mapping is MappingReporteNomina12V3's.
    /// </summary>
    public class FacadeReporteNomina12Todos : Reporteador.src.Impl.Mapping.Reportes_V33.MappingReporteNomina12V3
    {
        public FacadeReporteNomina12Todos(IDbConnection connection, IEnumerable<ComprobanteModel> comprobantes, TipoProcedencia tipoProcedencia,
            TipoclaveNomina tipoclaveNomina, int totalCFDIS, Configuracion configuracion, ParametrosBusquedaSQL parametrosBusquedaSQL, string pathFull,
            IProcedenciaFactory comprobanteFactory = null)
            : base(connection, comprobantes, tipoProcedencia, tipoclaveNomina, totalCFDIS, configuracion, parametrosBusquedaSQL, pathFull, comprobanteFactory)
        {
        }
    }
}
