/*
 * Maps an API retention object to its entity and saves it through an IRetencionService, with
 * blocking and awaited variants that log errors instead of throwing.
 */
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.Contratos;
using Common.Loggin;
using Negocio.Servicio;
using Negocio.src.Contratos.Listados;
using Negocio.src.Mapping.Retencion;
using System;
using System.Data;
using System.Threading.Tasks;
using Negocio.src.Servicio.Listados;

namespace Negocio.src.Applications.CFDI.src.Agregados.Retenciones.Retencion
{
    public class LoadRetencion
    {
        private IDbConnection _conection;

        private IRetencionService _retencionService;

        public LoadRetencion(IDbConnection connection,Configuracion configuracion, RetencionService retencionService = null)
        {
            _conection = connection;
            // Without a supplied service, a RetencionService is created over the same connection
            // and configuration.
            _retencionService = retencionService == null ? new RetencionService(connection: _conection,configuracion) : retencionService;
        }
        public void load(API.CFDI.src.Retenciones.Retencion retencion, TipoProcedencia TipoProcedencia, string idGuidComprobante)
        {
            try
            {
                // MapingAPIToEntity builds the entity from retencion alone; a mapping error is
                // caught below like a save error.
                var retencionEntity = retencion.MapingAPIToEntity();
                _retencionService.add(retencionEntity);
            }
            catch (Exception ex)
            {
                // Nothing is rethrown, so the call returns normally either way and LoadRetenciones
                // goes on to its section loaders.
                LoggerService.LogError("Error en cargar los datos de retencion | " + ex.Message);
            }
        }
        public async Task loadAsync(API.CFDI.src.Retenciones.Retencion retencion, TipoProcedencia TipoProcedencia, string idGuidComprobante)
        {
            try
            {
                var retencionEntity = retencion.MapingAPIToEntity();

                // Awaiting inside the try means a failed addAsync is caught and logged here as
                // well.
                await _retencionService.addAsync(retencionEntity);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en cargar los datos de Commprobantes | " + ex.Message);
            }
        }

    }
}
