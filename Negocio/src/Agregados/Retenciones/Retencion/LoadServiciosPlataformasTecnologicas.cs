/*
 * Stores a technology-platform services retention complement and then each of its service details.
 * The complement is mapped to one ServiciosPlataformasTecnologica entity and added first. Then
 * each detail from getServicios().getDetallesDelServicio() goes to a new LoadDetallesDelServicio
 * with the same uuid and origin type. Detail rows are linked to the complement only through that
 * uuid, not through a generated key. In both methods an exception thrown partway ends the work, is
 * logged with a fixed prefix and is swallowed, and rows written before it stay in place.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using CFDI.src.Complementos.ServiciosPlataformasTecnologicas;
using System;
using System.Data;
using System.Threading.Tasks;
using Negocio.src.Contratos.Pagos;
using Negocio.src.Mapping.Retencion;
using Negocio.src.Contratos.Retencion;
using Negocio.src.Servicio.Retencion;
using Common.src.Entidades.Retenciones;
using Common.src.Model.Retencion;

namespace Negocio.src.Agregados.Retenciones.Retencion
{
    public class LoadServiciosPlataformasTecnologicas
    {
        private IDbConnection _conection;
        private readonly Configuracion _configuracion;
        private IServiciosPlataformasTecnologicasService _serviciosPlataformasTecnologicasService;

        public LoadServiciosPlataformasTecnologicas(IDbConnection connection, Configuracion configuracion, IServiciosPlataformasTecnologicasService servicios = null)
        {
            _conection = connection;
            _configuracion = configuracion;
            // The connection and configuration are kept for the detail loaders. An injected
            // service replaces the default one built on them.
            _serviciosPlataformasTecnologicasService = servicios ?? new ServiciosPlataformasTecnologicasService(_conection, configuracion);
        }
        /// <summary>
        /// Cargar en la Base de Datos la informacion delServiciosPlataformasTecnologicas
        /// </summary>
        /// <returns></returns>
        public void load(global::CFDI.src.Complementos.ServiciosPlataformasTecnologicas.ServiciosPlataformasTecnologicas serviciosPlataformasTecnologicas, TipoProcedencia TipoProcedencia, string uuid)
        {
            try
            {
                ServiciosPlataformasTecnologica servicioModel = ServiciosPlataformasTecnologicasExtension.MapingCFDIToModel(serviciosPlataformasTecnologicas, uuid, TipoProcedencia);
                _serviciosPlataformasTecnologicasService.add(servicioModel);
                // If getServicios() returns null, this line throws and the catch below handles it,
                // after the parent row has already been added.
                foreach (var item in serviciosPlataformasTecnologicas.getServicios().getDetallesDelServicio())
                {
                    // A new loader is created for each detail, all on the shared connection. For
                    // example, three details create three loaders and add three detail rows after
                    // the parent.
                    LoadDetallesDelServicio load = new LoadDetallesDelServicio(_conection, _configuracion);
                    load.load(item, TipoProcedencia, uuid);
                }
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError("Error en cargar los datos del Dividendo | " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Cargar Asyncrono en la Base de Datos la informacion de ServiciosPlataformasTecnologicas
        /// </summary>
        /// <returns></returns>
        public async Task loadAsync(global::CFDI.src.Complementos.ServiciosPlataformasTecnologicas.ServiciosPlataformasTecnologicas serviciosPlataformasTecnologicas, TipoProcedencia TipoProcedencia, string UUID, string uuid)
        {
            try
            {
                var serviciosPlataforma = ServiciosPlataformasTecnologicasExtension.MapingCFDIToModel(serviciosPlataformasTecnologicas, uuid, TipoProcedencia);
                // The parent insert is awaited before the loop, so the details are written after
                // it, one at a time.
                await _serviciosPlataformasTecnologicasService.addAsync(serviciosPlataforma);
                foreach (var detalle in serviciosPlataformasTecnologicas.getServicios().getDetallesDelServicio())
                {
                    LoadDetallesDelServicio loadDetallesDelServicio = new LoadDetallesDelServicio(_conection, _configuracion);
                    await loadDetallesDelServicio.loadAsync(detalle, TipoProcedencia, uuid);
                }
            }
            catch (System.Exception ex)
            {
                // The error is logged and swallowed, as in the sync path.
                LoggerService.LogError("Error en cargar los datos del Dividendo | " + ex.Message, TipoLog.LOG_INFO);
            }
        }

    }
}
