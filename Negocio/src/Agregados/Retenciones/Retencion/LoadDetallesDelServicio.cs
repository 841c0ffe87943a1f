/*
 * Stores the DetallesDelServicio complement, from the technology-platform services complement of a
 * CFDI, in the database. The constructor uses an injected IDetallesDelServicioService, or builds a
 * DetallesDelServicioService over the connection and configuracion. load and loadAsync both map
 * the complement with DetalleDelServicioExtension.MapingCFDIToModel, tagging it with the uuid and
 * TipoProcedencia. They then hand the entity to add or addAsync. Any exception is logged by
 * message and swallowed.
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
    public class LoadDetallesDelServicio
    {
        private IDbConnection _conection;
        private IDetallesDelServicioService _detallesDelServicioService;

        /// <summary>
        /// Contructor
        /// </summary>
        public LoadDetallesDelServicio(IDbConnection connection, Configuracion configuracion
            , IDetallesDelServicioService detallesDelServicioService = null) 
        {
            _conection = connection;

            // A DetallesDelServicioService is created only when the caller passes no service.
            _detallesDelServicioService = detallesDelServicioService ?? 
                new DetallesDelServicioService(_conection, configuracion);
        }

        /// <summary>
        /// Para agregar en la base
        /// </summary>
        public void load(global::CFDI.src.Complementos.ServiciosPlataformasTecnologicas.DetallesDelServicio detalleServicio, TipoProcedencia TipoProcedencia, string uuid)
        {
            try
            {
                // The entity is tagged with the uuid and TipoProcedencia passed in; a mapping
                // failure falls into the same catch as the insert.
                Entidad.DetalleDelServicio detalles = DetalleDelServicioExtension.MapingCFDIToModel(detalleServicio, uuid, TipoProcedencia);

                _detallesDelServicioService.add(detalles);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en cargar los datos del DetallesDelServicio | " + ex.Message);
            }
        }

        /// <summary>
        /// Para agregar en la base
        /// </summary>
        public async Task loadAsync(global::CFDI.src.Complementos.ServiciosPlataformasTecnologicas.DetallesDelServicio detalleServicio, TipoProcedencia TipoProcedencia, string UUID)
        {
            try
            {
                // Same mapping as load; the insert is awaited inside the try.
                Entidad.DetalleDelServicio detalle = DetalleDelServicioExtension.MapingCFDIToModel(detalleServicio, UUID, TipoProcedencia);

                await _detallesDelServicioService.addAsync(detalle);
            }
            catch (Exception ex)
            {
                // Only the message is logged, and the returned task completes normally.
                Common.Loggin.LoggerService.LogError("Error en cargar los datos del DetallesDelServicio | " + ex.Message);
            }
        }
    }
}
