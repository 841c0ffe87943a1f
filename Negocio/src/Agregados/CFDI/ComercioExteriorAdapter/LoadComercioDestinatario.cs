/*
 * Stores the recipients of a foreign-trade complement. For each recipient in the list it makes a
 * new Guid, maps the recipient with that Guid and the foreign-trade parent Guid, and adds it
 * through the recipient service. It then passes the recipient's address list, keyed by the same
 * Guid, to an address loader. Load and LoadAsync take the same steps; the second awaits each add
 * and address load in turn. Failures are logged and not rethrown.
 */
using CFDI.src.Complementos.Comercio_Exterior;
using Common.Loggin;
using Common.src.Entidades.Comercio_Exterior;
using Common.src.Enum;
using Common.src.Model.Comercio_Exterior;
using Common.src.Model.Configuraciones;
using Negocio.src.Contratos.Comercio_Exterior;
using Negocio.src.Mapping.CFDIApi.Comercio_Exterior;
using Negocio.src.Servicio.CFDI.Comercio_Exterior;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Agregados.CFDI.ComercioExteriorAdapter
{
    /// <summary>
    /// Clase que me permite gestionar los datos del Destinatarios del cfd de los complementos del comercio exterior
    /// </summary>
    public class LoadComercioDestinatario
    {
        /// <summary>
        /// Used here only to build the address loader for each recipient.
        /// </summary>
        private IDbConnection _conection;
        private readonly Configuracion _configuracion;
        /// <summary>
        /// Holds the injected service, or a ComercioDestinatarioService over the same connection
        /// and configuration when that argument is null.
        /// </summary>
        private IComercioDestinatarioService _destinatarioService;


        /// <summary>
        /// Constructor de la clase 
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="configuracion"></param>
        /// <param name="destinatarioService"></param>
        public LoadComercioDestinatario(IDbConnection connection, Configuracion configuracion, IComercioDestinatarioService destinatarioService = null)
        {
            _conection = connection;
            _configuracion = configuracion;
            _destinatarioService = destinatarioService != null ? destinatarioService : new ComercioDestinatarioService(connection, configuracion);
        }

        /// <summary>
        /// Metodo que me permite cargar los datos del Destinatario del CFD 
        /// </summary>
        /// <param name="destinatarios"></param>
        /// <param name="IdGuidComercioExterior"></param>
        /// <param name="TipoProcedencia"></param>
        /// <param name="UUID"></param>
        public void Load(List<Destinatario> destinatarios, string IdGuidComercioExterior, TipoProcedencia TipoProcedencia, string UUID)
        {
            // Holds the Guid of the recipient being processed and is reassigned on every pass.
            string idGuidDestinatario = "";
            // A null list throws at the foreach and is logged below. If the second of three
            // recipients fails, the first stays added with its addresses, the third is never
            // processed, and the method still returns normally.
            try
            {
                foreach (Destinatario destinatario in destinatarios)
                {
                    // Each recipient gets its own Guid, which becomes both its id in the model and
                    // the parent key of its addresses.
                    Guid guid = Guid.NewGuid();
                    idGuidDestinatario = guid.ToString();
                    ComercioDestinatarios comercioDestinatario = destinatario.MapingCFDIToModel(TipoProcedencia, UUID, IdGuidComercioExterior, idGuidDestinatario);
                    _destinatarioService.add(comercioDestinatario);

                    // A recipient without an address list is saved without addresses.
                    if (destinatario.getDomicilio() != null && destinatario.getDomicilio().Count > 0)
                    {
                        var domicilio = new LoadComercioDestinatarioDomicilio(this._conection, this._configuracion);
                        // guid.ToString() is the same value as idGuidDestinatario, so the
                        // addresses point at the recipient just added.
                        domicilio.Load(destinatario.getDomicilio(), guid.ToString(), TipoProcedencia, UUID); 
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged; the calling LoadComercioExterior sees no exception
                // and goes on to owners and goods.
                LoggerService.LogError("Error en cargar los datos del destinatario comercio exterior| " + ex.Message);

            }
        }

        /// <summary>
        /// Metodo que me permite cargar los datos del Destinatario del CFD  de forma Async
        /// </summary>
        /// <param name="destinatarios"></param>
        /// <param name="IdGuidComercioExterior"></param>
        /// <param name="TipoProcedencia"></param>
        /// <param name="UUID"></param>
        public async Task LoadAsync(List<Destinatario> destinatarios, string IdGuidComercioExterior, TipoProcedencia TipoProcedencia, string UUID)
        {
            string idGuidDestinatario = "";
            try
            {
                foreach (Destinatario destinatario in destinatarios)
                {
                    Guid guid = Guid.NewGuid();
                    idGuidDestinatario = guid.ToString();
                    ComercioDestinatarios comercioDestinatario = destinatario.MapingCFDIToModel(TipoProcedencia, UUID, IdGuidComercioExterior, idGuidDestinatario);
                    // Awaited before the address load, so a recipient is added before its
                    // addresses, matching Load.
                    await _destinatarioService.addAsync(comercioDestinatario);
                    if (destinatario.getDomicilio() != null && destinatario.getDomicilio().Count > 0)
                    {
                        var domicilio = new LoadComercioDestinatarioDomicilio(this._conection, this._configuracion);
                        await domicilio.LoadAsync(destinatario.getDomicilio(), guid.ToString(), TipoProcedencia, UUID);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en cargar los datos del destinatario comercio exterior| " + ex.Message);

            }

        }
    }
}
