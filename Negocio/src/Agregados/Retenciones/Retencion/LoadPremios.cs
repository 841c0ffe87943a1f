/*
 * Maps a prizes retention complement to a single Premio entity, tagged with a UUID and the origin
 * type, and stores it through IPremioService. load and loadAsync differ only in that loadAsync
 * awaits the insert. Both log any exception with a fixed prefix and its message and return without
 * rethrowing, so a missing row shows up only in the log.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using System;
using System.Data;
using System.Threading.Tasks;
using Negocio.src.Contratos.Pagos;
using CFDI.src.Complementos.Premios;
using Negocio.src.Mapping.Retencion;
using Negocio.src.Contratos.Retencion;
using Negocio.src.Servicio.Retencion;
using Common.src.Entidades.Retenciones;
using Common.src.Model.Retencion;

namespace Negocio.src.Agregados.Retenciones.Retencion
{
    public class LoadPremios
    {
        private IDbConnection _conection;
        private IPremioService _premioService;
        public LoadPremios(IDbConnection connection, Configuracion configuracion, IPremioService premioService = null)
        {
            _conection = connection;
            // An injected prize service replaces the default PremioService built on the shared
            // connection and configuration.
            _premioService = premioService ?? new PremioService(_conection, configuracion);
        }
        /// <summary>
        /// Cargar en la Base de Datos la informacion de los Premios
        /// </summary>
        /// <returns></returns>
        public void load(global::CFDI.src.Complementos.Premios.Premios premios, TipoProcedencia TipoProcedencia, string uuid)
        {
            try
            {
                // Errors from the mapper or from the insert both land in the catch below.
                Premio dividendo = PremiosExtension.MapingCFDIToModel(premios, uuid, TipoProcedencia);
                _premioService.add(dividendo);
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError("Error en cargar los datos dde los Premios | " + ex.Message, TipoLog.LOG_INFO);
            }
        }
        /// <summary>
        /// Cargar Asyncrono en la Base de Datos la informacion del Premios
        /// </summary>
        /// <returns></returns>
        public async Task loadAsync(global::CFDI.src.Complementos.Premios.Premios premios, TipoProcedencia TipoProcedencia, string UUID, string uuid)
        {
            try
            {
                // The row is keyed by UUID, the third argument, and the insert is awaited so that
                // a failure is caught here.
                Premio dividendo = PremiosExtension.MapingCFDIToModel(premios, UUID, TipoProcedencia);
                await _premioService.addAsync(dividendo);
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError("Error en cargar los datos de los Premios | " + ex.Message, TipoLog.LOG_INFO);
            }
        }
    }
}
