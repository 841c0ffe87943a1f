/*
 * Stores the Dividendos complement of a CFDI in the database. The constructor uses an injected
 * IDividendoService, or builds a DividendoService over the connection and configuracion. Each load
 * method maps the complement with DividendosExtension.MapingCFDIToModel, using the given
 * identifier and TipoProcedencia, then calls add or addAsync. Exceptions from mapping or insert
 * are logged by message and not rethrown.
 */
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Negocio.src.Contratos.Retencion;
using Negocio.src.Mapping.Retencion;
using Negocio.src.Servicio.Retencion;
using System;
using System.Data;
using System.Threading.Tasks;
using Entidad = Common.src.Entidades.Retenciones;

namespace Negocio.src.Agregados.Retenciones.Retencion
{
    public class LoadDividendos
    {
        private IDbConnection _conection;
        private IDividendoService _dividendoService;

        public LoadDividendos(IDbConnection connection, Configuracion configuracion
            , IDividendoService dividendoService = null)
        {
            _conection = connection;

            // The default DividendoService is created only when the caller passes no service.
            _dividendoService = dividendoService ?? new DividendoService(_conection, configuracion);
        }

        /// <summary>
        /// Para agregar en la base
        /// </summary>
        public void load(global::CFDI.src.Complementos.Dividendos.Dividendos dividendos, TipoProcedencia TipoProcedencia, string uuid)
        {
            try
            {
                // Mapping sits inside the try, so its failures are logged like insert failures.
                Entidad.Dividendo dividendo = DividendosExtension.MapingCFDIToModel(dividendos, uuid, TipoProcedencia);

                _dividendoService.add(dividendo);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en cargar los datos del Dividendo | " + ex.Message);
            }
        }

        /// <summary>
        /// Para agregar en la base
        /// </summary>
        public async Task loadAsync(global::CFDI.src.Complementos.Dividendos.Dividendos dividendos, TipoProcedencia TipoProcedencia, string UUID, string uuid)
        {
            try
            {
                // Of the two identifier parameters, UUID is the one given to the mapper here.
                Entidad.Dividendo dividendo = DividendosExtension.MapingCFDIToModel(dividendos, UUID, TipoProcedencia);

                // Awaited inside the try so an asynchronous failure is logged rather than faulting
                // the task.
                await _dividendoService.addAsync(dividendo);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en cargar los datos del Dividendo | " + ex.Message);
            }
        }
    }
}
