/*
 * Stores the period of a retention document. The CFDI Periodo is mapped to the Periodo entity with
 * a UUID and the origin type, then added through IPeriodoService. The sync and async methods do
 * the same work; both log a failure and swallow it, so no exception reaches the caller.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using System;
using System.Data;
using System.Threading.Tasks;
using Negocio.src.Contratos.Pagos;
using Negocio.src.Mapping.Retencion;
using Negocio.src.Contratos.Retencion;
using Negocio.src.Servicio.Retencion;
using Common.src.Entidades.Retenciones;
using CFDI;
using Common.src.Model.Retencion;

namespace Negocio.src.Agregados.Retenciones.Retencion
{
    public class LoadPeriodo
    {
        private IDbConnection _conection;
        private IPeriodoService _periodoService;


        /// <summary>
        /// The optional argument is typed as the concrete PeriodoService, not the interface. When
        /// it is null, a new PeriodoService on the same connection and configuration is used.
        /// </summary>
        public LoadPeriodo(IDbConnection connection, Configuracion configuracion, PeriodoService retencionService = null)
        {
            _conection = connection;
            _periodoService = retencionService == null ? new PeriodoService(_conection, configuracion) : retencionService;
        }

        /// <summary>
        /// Cargar en la Base de Datos la informacion del periodo
        /// </summary>
        /// <returns></returns>
        public void load(global::CFDI.Periodo periodoRet, TipoProcedencia TipoProcedencia, string uuid)
        {
            try
            {
                // Mapping happens inside the try, so any exception from the mapper is logged
                // instead of thrown.
                Common.src.Entidades.Retenciones.Periodo no_Entidad_Identificadas = PeriodoExtension.MapingCFDIToModel(periodoRet, uuid, TipoProcedencia);
                _periodoService.add(no_Entidad_Identificadas);
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError("Error en cargar los datos del periodo | " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Cargar Asyncrono en la Base de Datos la informacion del periodo
        /// </summary>
        /// <returns></returns>
        public async Task loadAsync(global::CFDI.Periodo periodoRet, TipoProcedencia TipoProcedencia, string UUID, string uuid)
        {
            try
            {
                Common.src.Entidades.Retenciones.Periodo periodo = PeriodoExtension.MapingCFDIToModel(periodoRet, UUID, TipoProcedencia);
                // The awaited insert keeps its errors inside this try. UUID, the third argument,
                // keys the row.
                await _periodoService.addAsync(periodo);
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError("Error en cargar los datos del periodo | " + ex.Message, TipoLog.LOG_INFO);
            }
        }





    }
}
