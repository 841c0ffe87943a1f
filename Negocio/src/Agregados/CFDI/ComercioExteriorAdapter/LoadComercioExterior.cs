/*
 * Stores a foreign-trade complement of a CFDI. The complement is mapped to a model with a fresh
 * Guid and added through its service. Issuer, receiver, recipients, owners and goods are then
 * passed to their own loaders, each given that Guid as parent key along with the UUID and origin
 * type. The synchronous and async paths run these sections in the same fixed order, and the async
 * one awaits each before starting the next. Child loaders are built per call from the connection
 * and configuration stored here, and errors are logged and swallowed, so callers never see an
 * exception from these methods.
 */
using CFDI.src;
using Common.src.Entidades.Comercio_Exterior;
using Common.src.Enum;
using Common.src.Model.Comercio_Exterior;
using Common.src.Model.Configuraciones;
using Negocio.src.Contratos.Comercio_Exterior;
using Negocio.src.Mapping.CFDIApi.Comercio_Exterior;
using Negocio.src.Servicio.CFDI.Comercio_Exterior;
using System;
using System.Data;
using Common.Loggin;
using CFDI.src.Complementos.Comercio_Exterior;
using System.Threading.Tasks;

namespace Negocio.src.Agregados.CFDI.ComercioExteriorAdapter
{
    /// <summary>
    /// Clase para cargar los datos del comercio exterior
    /// </summary>
    public class LoadComercioExterior
    {
        /// <summary>
        /// Passed to every child loader created below.
        /// </summary>
        private IDbConnection _conection;
        private readonly Configuracion _configuracion;
        /// <summary>
        /// Holds the injected service, or a ComercioExteriorService over the same connection and
        /// configuration when that argument is null.
        /// </summary>
        private IComercioExteriorService _comercioExteriorService;

        /// <summary>
        /// Constructor de la clase
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="configuracion"></param>
        /// <param name="comercioExteriorService"></param>
        public LoadComercioExterior(IDbConnection connection, Configuracion configuracion, IComercioExteriorService comercioExteriorService = null)
        {
            _conection = connection;
            _configuracion = configuracion;
            _comercioExteriorService = comercioExteriorService != null ? comercioExteriorService : new ComercioExteriorService(connection, configuracion);
        }

        /// <summary>
        /// Metodos que me permite cargar los datos del comercio exterior
        /// </summary>
        /// <param name="comercio"></param>
        /// <param name="UUID"></param>
        /// <param name="TipoProcedencia"></param>
        /// <param name="idGuidComprobante"></param>
        public void load(ComercioExteriorCFDI comercio, string UUID, TipoProcedencia TipoProcedencia, string idGuidComprobante)
        {
            // Any exception from the mapping, the header add or a child loader that rethrows lands
            // in this catch and skips every later section. For example, if the header add fails,
            // no section is loaded at all.
            try
            {
                string idGuidComercioExterior = "";
                // A null complement does nothing.
                if (comercio != null)
                {
                    Guid guid = Guid.NewGuid();
                    // Each call makes a new Guid. It becomes this record's id and the parent key
                    // passed to every section below.
                    idGuidComercioExterior = guid.ToString();
                    ComercioExterior comercioExterior = comercio.MapingCFDIToModel(TipoProcedencia, UUID, idGuidComprobante, idGuidComercioExterior);
                    // Falls back to a default service only when none is set, so an injected
                    // service is the one used for this insert.
                    this._comercioExteriorService = this._comercioExteriorService ?? new ComercioExteriorService(this._conection, this._configuracion);
                    _comercioExteriorService.add(comercioExterior);

                    //Comercio Emisor
                    if (comercio.getEmisor() != null)
                    {
                        // Issuer and receiver are single objects and are loaded only when present.
                        var loadEmisor = new LoadComercioEmisor(this._conection, this._configuracion);
                        loadEmisor.Load(comercio.getEmisor(), idGuidComercioExterior, TipoProcedencia, UUID);
                    }

                    //Comercio Receptor
                    if (comercio.getReceptor() != null)
                    {
                        var loadReceptor = new LoadComercioReceptor(this._conection, this._configuracion);
                        loadReceptor.Load(comercio.getReceptor(), idGuidComercioExterior, TipoProcedencia, UUID);
                    }

                    //comercio destinatario
                    if (comercio.getDestinatario() != null)
                    {
                        // A null recipient list skips this section; an empty one reaches the
                        // loader, whose loop adds nothing.
                        var loadDestinatario = new LoadComercioDestinatario(this._conection, this._configuracion);
                        loadDestinatario.Load(comercio.getDestinatario(), idGuidComercioExterior, TipoProcedencia, UUID);
                    }

                    //Comercio propietario

                    if (comercio.getPropietario() != null)
                    {
                        var loadPropietario = new LoadComercioPropietario(this._conection, this._configuracion);
                        loadPropietario.Load(comercio.getPropietario(), idGuidComercioExterior, TipoProcedencia, UUID);
                    }
                    //Comercio Mercancia
                    if (comercio.getMercancia().Count > 0)
                    {
                        // Only Count is tested here, so getMercancia() must return a list; a null
                        // one throws and ends in the catch below, while an empty list skips the
                        // loader.
                        var loadMercancia = new LoadComercioMercancia(this._conection, this._configuracion);
                        // LoadComercioMercancia.Load logs and rethrows, so a goods failure is
                        // logged there and again by this method's catch.
                        loadMercancia.Load(comercio.getMercancia(), idGuidComercioExterior, TipoProcedencia, UUID);
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged and the method returns normally.
                LoggerService.LogError("Error en cargar el  LoadComercioExterior | " + ex.Message);
            }
        }

        /// <summary>
        /// Async counterpart of load with the same sections in the same order. Each is awaited
        /// before the next starts, so this method never runs two inserts at once.
        /// </summary>
        public async Task loadAsync(ComercioExteriorCFDI comercio, string UUID, TipoProcedencia TipoProcedencia, string idGuidComprobante)
        {
            try
            {
                string idGuidComercioExterior = "";
                if (comercio != null)
                {
                    Guid guid = Guid.NewGuid();
                    idGuidComercioExterior = guid.ToString();
                    ComercioExterior comercioExterior = comercio.MapingCFDIToModel(TipoProcedencia, UUID, idGuidComprobante, idGuidComercioExterior);
                    // As in load, a service given to the constructor is kept.
                    this._comercioExteriorService = this._comercioExteriorService ?? new ComercioExteriorService(this._conection, this._configuracion);
                    await _comercioExteriorService.addAsync(comercioExterior);

                    //Comercio Emisor
                    if (comercio.getEmisor() != null)
                    {
                        var loadEmisor = new LoadComercioEmisor(this._conection, this._configuracion);
                        await loadEmisor.LoadAsync(comercio.getEmisor(), idGuidComercioExterior, TipoProcedencia, UUID);
                    }

                    //Comercio Receptor
                    if (comercio.getReceptor() != null)
                    {
                        var loadReceptor = new LoadComercioReceptor(this._conection, this._configuracion);
                        await loadReceptor.LoadAsync(comercio.getReceptor(), idGuidComercioExterior, TipoProcedencia, UUID);
                    }

                    //comercio destinatario
                    if (comercio.getDestinatario() != null)
                    {
                        var loadDestinatario = new LoadComercioDestinatario(this._conection, this._configuracion);
                        await loadDestinatario.LoadAsync(comercio.getDestinatario(), idGuidComercioExterior, TipoProcedencia, UUID);
                    }

                    //Comercio propietario

                    if (comercio.getPropietario() != null)
                    {
                        var loadPropietario = new LoadComercioPropietario(this._conection, this._configuracion);
                        await loadPropietario.LoadAsync(comercio.getPropietario(), idGuidComercioExterior, TipoProcedencia, UUID);
                    }
                    //Comercio Mercancia
                    if (comercio.getMercancia().Count > 0)
                    {
                        var loadMercancia = new LoadComercioMercancia(this._conection, this._configuracion);
                        // LoadComercioMercancia.LoadAsync logs without rethrowing, so a goods
                        // failure on this path is logged once and does not reach this catch.
                        await loadMercancia.LoadAsync(comercio.getMercancia(), idGuidComercioExterior, TipoProcedencia, UUID);
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en cargar el  LoadComercioExterior | " + ex.Message);
            }
        }
    }
}
