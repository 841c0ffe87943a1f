/*
 * Stores the EnajenaciondeAcciones complement of a CFDI in the database as an Enajenacion entity.
 * The constructor uses an injected IEnajenacionService, or builds an EnajenacionService over the
 * connection and configuracion. Each load method maps the complement with
 * EnajenacionExtension.MapingCFDIToModel, tagging it with the given identifier and
 * TipoProcedencia, and then calls add or addAsync. Any exception is logged by message and
 * swallowed, so callers cannot tell whether the row was written.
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
    public class LoadEnajenacion
    {
        private IDbConnection _conection;
        private IEnajenacionService _enajenacionService;
        

        /// <summary>
        /// Contructor
        /// </summary>
        public LoadEnajenacion(IDbConnection connection, Configuracion configuracion
            , IEnajenacionService enajenacionService = null)
        {
            _conection = connection;

            // An EnajenacionService is built here only when no service is injected.
            _enajenacionService = enajenacionService ?? new EnajenacionService(_conection, configuracion);
        }

        /// <summary>
        /// Para agregar en la base
        /// </summary>
        public void load(global::CFDI.src.Complementos.EnajenaciondeAcciones.EnajenaciondeAcciones enajenaciondeAcciones, TipoProcedencia TipoProcedencia, string uuid)
        {
            try
            {
                // A mapping failure lands in the same catch as a failed insert.
                Entidad.Enajenacion enajenacion = EnajenacionExtension.MapingCFDIToModel(enajenaciondeAcciones, uuid, TipoProcedencia);

                _enajenacionService.add(enajenacion);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en cargar los datos del enajenacion | " + ex.Message);
            }
        }

        /// <summary>
        /// Para agregar en la base
        /// </summary>
        public async Task loadAsync(global::CFDI.src.Complementos.EnajenaciondeAcciones.EnajenaciondeAcciones enajenaciondeAcciones, TipoProcedencia TipoProcedencia, string UUID, string uuid)
        {
            try
            {
                // UUID, not uuid, is the identifier passed to the mapper in this overload.
                Entidad.Enajenacion enajenacion = EnajenacionExtension.MapingCFDIToModel(enajenaciondeAcciones, UUID, TipoProcedencia);

                // Awaited inside the try, so an asynchronous insert failure is caught and logged.
                await _enajenacionService.addAsync(enajenacion);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en cargar los datos del enajenacion | " + ex.Message);
            }
        }
    }
}
