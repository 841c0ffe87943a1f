/*
 * Stores the Intereses complement of a CFDI in the database as an Interes entity. The constructor
 * uses an injected IInteresService, or builds an InteresService over the connection and
 * configuracion. Both load methods map the complement with InteresesExtension.MapingCFDIToModel,
 * using the given identifier and TipoProcedencia, and then call add or addAsync. Errors are logged
 * by message and not rethrown.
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
    public class LoadIntereses
    {
        private IDbConnection _conection;
        
        private IInteresService _interesService;

        public LoadIntereses(IDbConnection connection, Configuracion configuracion
            , IInteresService interesService = null)
        {
            _conection = connection;

            // The default InteresService is built only when the caller passes no service.
            _interesService = interesService ?? new InteresService(_conection, configuracion);
        }

        /// <summary>
        /// Para agregar en la base
        /// </summary>
        public void load(global::CFDI.src.Complementos.Intereses.Intereses intereses, 
            TipoProcedencia TipoProcedencia, string uuid)
        {
            try
            {
                // Mapping is inside the try, so its failures are logged like insert failures.
                Entidad.Interes interes = InteresesExtension.MapingCFDIToModel(intereses, uuid, TipoProcedencia);

                _interesService.add(interes);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en cargar los datos de los Intereses | " + ex.Message);
            }
        }

        /// <summary>
        /// Para agregar en la base
        /// </summary>
        public async Task loadAsync(global::CFDI.src.Complementos.Intereses.Intereses intereses, 
            TipoProcedencia TipoProcedencia, string UUID, string uuid)
        {
            try
            {
                // Of the two identifier parameters, UUID is the one passed to the mapper here.
                Entidad.Interes dividendo = InteresesExtension.MapingCFDIToModel(intereses, UUID, TipoProcedencia);

                // Awaited inside the try, so a failure is logged instead of faulting the task.
                await _interesService.addAsync(dividendo);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en cargar los datos de los Intereses | " + ex.Message);
            }
        }
    }
}
