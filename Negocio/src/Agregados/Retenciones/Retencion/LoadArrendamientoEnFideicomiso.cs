/*
 * Stores the ArrendamientoEnFideicomiso complement of a CFDI in the database. The constructor
 * keeps the connection and uses an injected IArrendamientoEnFideicomisoService, or builds an
 * ArrendamientoEnFideicomisoService from the connection and configuracion. Each load method maps
 * the complement to the retenciones entity with
 * ArrendamientoEnFideicomisoExtension.MapingCFDIToModel, tagging it with the given identifier and
 * TipoProcedencia. It then passes the entity to the service's add or addAsync. Errors are caught
 * and only their message is logged, so callers get neither an exception nor a result.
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
    public class LoadArrendamientoEnFideicomiso
    {
        private IDbConnection _conection;
        private IArrendamientoEnFideicomisoService _arrendamientoEnFideicomisoService;

        public LoadArrendamientoEnFideicomiso(IDbConnection connection, Configuracion configuracion, IArrendamientoEnFideicomisoService arrendamientoEnFideicomisoService = null)
        {
            _conection = connection;
            // The default service is built only when none is injected, over the same connection
            // kept in _conection.
            _arrendamientoEnFideicomisoService = arrendamientoEnFideicomisoService ?? new ArrendamientoEnFideicomisoService(_conection, configuracion);
        }

        /// <summary>
        /// Para agregar en la base
        /// </summary>
        public void load(global::CFDI.src.Complementos.ArrendamientoEnFideicomiso.ArrendamientoEnFideicomiso arrendamientoEnFideicomiso, TipoProcedencia TipoProcedencia, string uuid)
        {
            try
            {
                // Mapping runs inside the try, so a mapper failure is logged the same way as a
                // failed insert.
                Entidad.ArrendamientoEnFideicomiso arrendamientoEnFideicomisoModel = ArrendamientoEnFideicomisoExtension.MapingCFDIToModel(arrendamientoEnFideicomiso, uuid, TipoProcedencia);

                _arrendamientoEnFideicomisoService.add(arrendamientoEnFideicomisoModel);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en cargar los datos de los Intereses | " + ex.Message);
            }
        }

        /// <summary>
        /// Para agregar en la base
        /// </summary>
        public async Task loadAsync(global::CFDI.src.Complementos.ArrendamientoEnFideicomiso.ArrendamientoEnFideicomiso arrendamientoEnFideicomiso, TipoProcedencia TipoProcedencia, string UUID, string uuid)
        {
            try
            {
                // Of the two identifier parameters, UUID is the one passed to the mapper here.
                Entidad.ArrendamientoEnFideicomiso dividendo = ArrendamientoEnFideicomisoExtension.MapingCFDIToModel(arrendamientoEnFideicomiso, UUID, TipoProcedencia);

                // Awaited inside the try, so an asynchronous failure is caught and logged instead
                // of faulting the task.
                await _arrendamientoEnFideicomisoService.addAsync(dividendo);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en cargar los datos de los ArrendamientoEnFideicomiso | " + ex.Message);
            }
        }
    }
}
