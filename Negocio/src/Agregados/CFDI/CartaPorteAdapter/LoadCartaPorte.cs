/*
 * Stores a freight-transport complement of a CFDI. It maps the complement to a model with a fresh
 * Guid and adds it through the carta porte service. It then hands the goods, locations and
 * transport figures to child loaders, each given that Guid as parent key together with the UUID
 * and origin type. load and loadAsync follow the same order: the header first, then the children,
 * and every child loader is built from the connection and configuration held here. Any exception
 * is caught and its message logged, so callers get a normal return even when part of the data was
 * not stored.
 */
using CFDI.src.Complementos.Carta_Porte;
using Common.src.Entidades.Carta_Porte;
using Common.src.Enum;
using Common.src.Model.Carta_Porte;
using Common.src.Model.Configuraciones;
using Negocio.src.Agregados.CFDI.CartaPorteAdapter.Mercancias;
using Negocio.src.Contratos.Carta_Porte;
using Negocio.src.Mapping.CFDIApi.Carta_Porte;
using Negocio.src.Servicio.CFDI.Carta_Porte;
using System;
using System.Data;

namespace Negocio.src.Agregados.CFDI.CartaPorteAdapter
{
    /// <summary>
    /// Clase LoadCartaPorte que me permite gestionar los datos de la carta porte
    /// </summary>
    public class LoadCartaPorte
    {
        /// <summary>
        /// Passed on to every child loader created in load and loadAsync, and to the default
        /// service.
        /// </summary>
        private IDbConnection _conection;
        private readonly Configuracion _configuracion;
        /// <summary>
        /// Set in the constructor to the injected service, or to a CartaPorteService built from the
        /// same connection and configuration when that argument is null.
        /// </summary>
        private ICartaPorteService _cartaPorteService;
        /// <summary>
        /// Only load assigns this; loadAsync keeps its goods loader in a local variable instead.
        /// </summary>
        private LoadMercancias _loadMercancias;

        /// <summary>
        /// Constructor de la clase 
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="configuracion"></param>
        /// <param name="cartaPorteService"></param>
        public LoadCartaPorte(IDbConnection connection, Configuracion configuracion, ICartaPorteService cartaPorteService = null)
        {
            _conection = connection;
            _configuracion = configuracion;
            _cartaPorteService = cartaPorteService != null ? cartaPorteService : new CartaPorteService(connection, configuracion);
        }

        /// <summary>
        /// Metodo que me permite cargar la información de la carta Porte CFDI
        /// </summary>
        /// <param name="cartaPorte"></param>
        /// <param name="UUID"></param>
        /// <param name="TipoProcedencia"></param>
        /// <param name="idGuidComprobante"></param>
        public void load(CartaPorteCFDI cartaPorte, string UUID, TipoProcedencia TipoProcedencia, string idGuidComprobante)
        {
            // Every exception below, from the mapper, the service or a child loader, ends in this
            // catch. The message is logged, later sections are skipped, and whatever was already
            // added is not undone here.
            try
            {
                // The identifier of the freight-transport complement, which its children use as
                // their parent key.
                string idGuidCartaPorte = "";
                // A null complement does nothing: nothing is mapped, added or logged.
                if (cartaPorte != null)
                {
                    // Each call makes its own Guid, so loading the same complement twice produces
                    // two distinct identifiers.
                    Guid guid = Guid.NewGuid();
                    idGuidCartaPorte = guid.ToString();
                    CartaPorte cartaPorteModel = CartaPorteExtension.MapingCFDIToModel(cartaPorte, TipoProcedencia, UUID, idGuidComprobante, idGuidCartaPorte);
                    // Keeps a service given to the constructor.
                    this._cartaPorteService = this._cartaPorteService ?? new CartaPorteService(this._conection, this._configuracion);
                    // The header goes in first; every child loader below receives idGuidCartaPorte
                    // as its parent key.
                    _cartaPorteService.add(cartaPorteModel);


                    //Carga de mercancias
                    if (cartaPorte.getMercancias() != null)
                    {
                        // This path checks only that getMercancias() is non-null, while loadAsync
                        // checks that ListaMercancias is a non-empty list.
                        this._loadMercancias = new LoadMercancias(this._conection, this._configuracion);
                        _loadMercancias.Load(cartaPorte.getMercancias(), idGuidCartaPorte, TipoProcedencia, UUID);
                    }

                    //Carga de ubicaciones
                    if (cartaPorte.ListaUbicacion != null && cartaPorte.ListaUbicacion.Count > 0)
                    {
                        var loadUbicaciones = new Ubicaciones.LoadUbicaciones(this._conection, this._configuracion);
                        // Task.Run with GetAwaiter().GetResult() blocks this thread until the
                        // async loader finishes, so locations are stored before figures. GetResult
                        // rethrows the loader's own exception rather than an AggregateException,
                        // so the catch logs the real message.
                        System.Threading.Tasks.Task.Run(() => loadUbicaciones.LoadAsync(cartaPorte.ListaUbicacion, idGuidCartaPorte, TipoProcedencia, UUID)).GetAwaiter().GetResult();
                    }

                    //Carga de figuras de transporte
                    if (cartaPorte.ListaTiposFigura != null && cartaPorte.ListaTiposFigura.Count > 0)
                    {
                        var loadFiguras = new FiguraTransporte.LoadFiguraTransporteTiposFigura(this._conection, this._configuracion);
                        System.Threading.Tasks.Task.Run(() => loadFiguras.LoadAsync(cartaPorte.ListaTiposFigura, idGuidCartaPorte, TipoProcedencia, UUID)).GetAwaiter().GetResult();
                    }

                }
            }
            catch (Exception ex)
            {
                // Only ex.Message is logged, so the stack trace and inner exceptions are not
                // recorded.
                Common.Loggin.LoggerService.LogError("Error en cargar el  Load Carta Porte | " + ex.Message);
            }
        }


        /// <summary>
        /// Async counterpart of load with the same error handling. Each step is awaited, so the
        /// header is added before goods, goods before locations, and locations before figures.
        /// </summary>
        public async System.Threading.Tasks.Task loadAsync(CartaPorteCFDI cartaPorteCFDI, string UUID, TipoProcedencia TipoProcedencia, string idGuidComprobante)
        {
            try
            {
                string idGuidCartaPorte = "";
                if (cartaPorteCFDI != null)
                {
                    Guid guid = Guid.NewGuid();
                    idGuidCartaPorte = guid.ToString();
                    CartaPorte cartaPorte = CartaPorteExtension.MapingCFDIToModel(cartaPorteCFDI, TipoProcedencia, UUID, idGuidComprobante, idGuidCartaPorte);
                    this._cartaPorteService = this._cartaPorteService ?? new CartaPorteService(this._conection, this._configuracion);
                    await _cartaPorteService.addAsync(cartaPorte);

                    //Load Mercancias

                    if (cartaPorteCFDI.ListaMercancias != null && cartaPorteCFDI.ListaMercancias.Count > 0)
                    {
                        var loadMercancias = new LoadMercancias(this._conection, this._configuracion);
                        await loadMercancias.LoadAsync(cartaPorteCFDI.ListaMercancias, idGuidCartaPorte, TipoProcedencia, UUID);
                    }

                    //Load Ubicaciones
                    if (cartaPorteCFDI.ListaUbicacion != null && cartaPorteCFDI.ListaUbicacion.Count > 0)
                    {
                        var loadUbicaciones = new Ubicaciones.LoadUbicaciones(this._conection, this._configuracion);
                        await loadUbicaciones.LoadAsync(cartaPorteCFDI.ListaUbicacion, idGuidCartaPorte, TipoProcedencia, UUID);
                    }

                    //Load FigurasTransportes
                    if (cartaPorteCFDI.ListaTiposFigura != null && cartaPorteCFDI.ListaTiposFigura.Count > 0)
                    {
                        var loadFiguras = new FiguraTransporte.LoadFiguraTransporteTiposFigura(this._conection, this._configuracion);
                        await loadFiguras.LoadAsync(cartaPorteCFDI.ListaTiposFigura, idGuidCartaPorte, TipoProcedencia, UUID);
                    }
                }
            }catch(Exception ex)
            {
                // As in load, the returned task completes normally even after a step failed.
                Common.Loggin.LoggerService.LogError("Error en cargar el  Load  Carta Porte | " + ex.Message);
            }
        }
    }
}
