/*
 * Picks the payroll report mapper that matches the payroll version and returns it as
 * IMappingReporte. The connection, receipts, origin, key type, total count, configuration and
 * search parameters are passed on unchanged.
 */
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Parametros;
using Reporteador.src.Impl.Mapping.Reportes_V32;
using Reporteador.src.Impl.Utils;
using System.Collections.Generic;
using System.Data;

namespace Reporteador.src.Impl.Mapping.MappingComprobante
{
    public class MappingFactoryNomina
    {
        public IMappingReporte selectNomina(IDbConnection connection, IEnumerable<ComprobanteModel> comprobantes, TipoProcedencia tipoProcedencia, TipoVersionNomina tipoVersionNomina, TipoclaveNomina tipoclaveNomina, int totalCFDIS, Configuracion configuracion, ParametrosBusquedaSQL parametrosBusquedaSQL, string pathFull, IProcedenciaFactory comprobanteFactory = null)
        {
            IMappingReporte mappingReporte = null;
            // Versions other than Version11 and Version12 match no case, so the method returns
            // null, and callers must check for null before using the result.
            switch (tipoVersionNomina)
            {
                case TipoVersionNomina.Version11:
                    mappingReporte = new MappingReporteNomina11V2(connection, comprobantes, tipoProcedencia, tipoclaveNomina, totalCFDIS, configuracion, parametrosBusquedaSQL);
                    break;
                case TipoVersionNomina.Version12:
                    // Only the 1.2 mapper receives pathFull; the 1.1 mapper is built without it.
                    mappingReporte = new MappingReporteNomina12V2(connection, comprobantes, tipoProcedencia, tipoclaveNomina, totalCFDIS, configuracion, parametrosBusquedaSQL, pathFull);
                    break;
            }
            return mappingReporte;
        }
    }
}
