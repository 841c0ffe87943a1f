using System.Collections.Generic;
using System.Data;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Reporteador.src.Impl.Utils;

namespace Reporteador.src.Impl.Mapping.Reportes_V32
{
    /// <summary>
    /// Data of the payroll 1.2 report for CFDI 3.2 receipts; the payroll 1.2 complement is stored alike for every CFDI version,
    /// so the mapping is MappingReporteNomina12V3's.
    /// </summary>
    public class MappingReporteNomina12V2 : Reporteador.src.Impl.Mapping.Reportes_V33.MappingReporteNomina12V3
    {
        public MappingReporteNomina12V2(IDbConnection connection, IEnumerable<ComprobanteModel> comprobantes, TipoProcedencia tipoProcedencia,
            TipoclaveNomina tipoclaveNomina, int totalCFDIS, Configuracion configuracion, ParametrosBusquedaSQL parametrosBusquedaSQL, string pathFull,
            IProcedenciaFactory comprobanteFactory = null)
            : base(connection, comprobantes, tipoProcedencia, tipoclaveNomina, totalCFDIS, configuracion, parametrosBusquedaSQL, pathFull, comprobanteFactory)
        {
        }
    }
}
