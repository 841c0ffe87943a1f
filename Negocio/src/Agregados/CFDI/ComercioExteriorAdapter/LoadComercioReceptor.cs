/*
 * Stores the single receiver of a foreign-trade complement. It makes a new Guid, maps the receiver
 * with it and the foreign-trade parent Guid, and adds the model through the receiver service,
 * synchronously in Load or awaited in LoadAsync. Unlike the list-based loaders, there is no loop
 * and no child section.
 */
using CFDI.src.Complementos;
using Common.Loggin;
using Common.src.Entidades.Comercio_Exterior;
using Common.src.Enum;
using Common.src.Model.Comercio_Exterior;
using Common.src.Model.Configuraciones;
using Negocio.src.Contratos.Comercio_Exterior;
using Negocio.src.Mapping.CFDIApi.Comercio_Exterior;
using Negocio.src.Servicio.CFDI.Comercio_Exterior;
using System;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Agregados.CFDI.ComercioExteriorAdapter
{
    /// <summary>
    /// Called by LoadComercioExterior only when the complement has a receiver.
    /// </summary>
    public class LoadComercioReceptor
    {
        private IDbConnection _conection;
        private readonly Configuracion _configuracion;
        /// <summary>
        /// Holds the injected service, or a ComercioReceptorService over the same connection and
        /// configuration when that argument is null.
        /// </summary>
        private IComercioReceptorService _comercioReceptorService;

        public LoadComercioReceptor(IDbConnection connection, Configuracion configuracion, IComercioReceptorService comercioReceptorService = null)
        {
            _conection = connection;
            _configuracion = configuracion;
            _comercioReceptorService = comercioReceptorService != null ? comercioReceptorService : new ComercioReceptorService(connection, configuracion);
        }


        /// <summary>
        /// Metodo que me permite cargar los datos del Receptor del comercio exterior
        /// </summary>
        /// <param name="emisor"></param>
        /// <param name="IdGuidComercioExterior"></param>
        /// <param name="TipoProcedencia"></param>
        /// <param name="UUID"></param>
        public void Load(ComercioReceptor emisor, string IdGuidComercioExterior, TipoProcedencia TipoProcedencia, string UUID)
        {
            // Used only in the mapping; no other record is keyed on the receiver's id.
            string idGuidComercioReceptor = "";
            // Mapping or add failures are logged and not rethrown, so LoadComercioExterior goes on
            // to recipients, owners and goods.
            try
            {
                // Each call makes a new Guid, so loading the same receiver twice gives two
                // different ids.
                Guid guid = Guid.NewGuid();
                idGuidComercioReceptor = guid.ToString();
                ComercioReceptores comercioReceptor = emisor.MapingCFDIToModel(TipoProcedencia, UUID, IdGuidComercioExterior, idGuidComercioReceptor);
                _comercioReceptorService.add(comercioReceptor);

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en cargar los datos del Receptor comercio exterior | " + ex.Message);
            }
        }

        /// <summary>
        /// Metodo que me permite Cargar los datos del Receptor de comercio exterior de forma Async
        /// </summary>
        /// <param name="emisor"></param>
        /// <param name="IdGuidComercioExterior"></param>
        /// <param name="TipoProcedencia"></param>
        /// <param name="UUID"></param>
        public async Task LoadAsync(ComercioReceptor emisor, string IdGuidComercioExterior, TipoProcedencia TipoProcedencia, string UUID)
        {
            string idGuidComercioReceptor = "";
            try
            {
                Guid guid = Guid.NewGuid();
                idGuidComercioReceptor = guid.ToString();
                ComercioReceptores comercioReceptor = emisor.MapingCFDIToModel(TipoProcedencia, UUID, IdGuidComercioExterior, idGuidComercioReceptor);
                // Awaited so the returned task finishes only after the add completes. A failure is
                // logged below and the task still completes normally.
                await _comercioReceptorService.addAsync(comercioReceptor);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en cargar los datos del Receptor comercio exterior | " + ex.Message);
            }
        }
    }
}
