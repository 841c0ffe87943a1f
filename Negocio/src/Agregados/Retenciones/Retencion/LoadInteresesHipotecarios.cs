/*
 * Stores the InteresesHipotecarios complement of a CFDI in the database as an InteresesHipotecario
 * entity. The constructor uses an injected IInteresesHipotecariosService, or builds an
 * InteresesHipotecariosService over the connection and configuracion. Each load method maps the
 * complement with InteresesHipotecariosExtension.MapingCFDIToModel, tagging it with the given
 * identifier and TipoProcedencia, and then calls add or addAsync. Exceptions are logged by message
 * only, and the methods return normally.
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
    public class LoadInteresesHipotecarios
    {
        private IDbConnection _conection;

        private IInteresesHipotecariosService _interesService;

        public LoadInteresesHipotecarios(IDbConnection connection, Configuracion configuracion
            , IInteresesHipotecariosService interesService = null)
        {
            _conection = connection;

            // An InteresesHipotecariosService is created only when none is injected.
            _interesService = interesService ?? new InteresesHipotecariosService(_conection, configuracion);
        }

        /// <summary>
        /// Para agregar en la base
        /// </summary>
        public void load(global::CFDI.src.Complementos.InteresesHipotecarios.InteresesHipotecarios intereses,
            TipoProcedencia TipoProcedencia, string uuid)
        {
            try
            {
                // A mapper failure falls into the same catch as a failed insert.
                Entidad.InteresesHipotecario interes = InteresesHipotecariosExtension.MapingCFDIToModel(intereses, uuid, TipoProcedencia);

                _interesService.add(interes);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en cargar los datos de los Intereses Hipotecarios | " + ex.Message);
            }
        }

        /// <summary>
        /// Para agregar en la base
        /// </summary>
        public async Task loadAsync(global::CFDI.src.Complementos.InteresesHipotecarios.InteresesHipotecarios intereses,
            TipoProcedencia TipoProcedencia, string UUID, string uuid)
        {
            try
            {
                // UUID, not uuid, is the identifier handed to the mapper in this overload.
                Entidad.InteresesHipotecario dividendo = InteresesHipotecariosExtension.MapingCFDIToModel(intereses, UUID, TipoProcedencia);

                // Awaited inside the try, so an asynchronous failure is logged rather than
                // faulting the returned task.
                await _interesService.addAsync(dividendo);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en cargar los datos de los InteresesHipotecarios | " + ex.Message);
            }
        }
    }
}
