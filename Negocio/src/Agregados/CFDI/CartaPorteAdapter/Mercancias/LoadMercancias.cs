/*
 * Persists the Mercancias nodes of a carta porte complement. Each CFDI element is mapped to a
 * CartaPorteMercancias model, added through the Mercancias service, and its nested Mercancia list
 * is handed to LoadMercanciasMercancia. A new GUID is generated for every element and passed down
 * as the child loader's IdGuidComercioExterior argument, so each child row carries the id of the
 * row just written above it. Load and LoadAsync follow the same path, but LoadAsync awaits each
 * add before the children start. Exceptions are logged and not rethrown, so callers always see a
 * normal return.
 */
using Common.src.Entidades.Carta_Porte.Mercancias;
using Common.src.Entidades.Carta_Porte.Mercancias.Mercancia;
using Common.src.Entidades.Carta_Porte.Ubicaciones;
using Common.src.Enum;
using Common.src.Model.Carta_Porte;
using Common.src.Model.Configuraciones;
using Negocio.src.Contratos.Carta_Porte;
using Negocio.src.Mapping.CFDIApi.Carta_Porte.Mercancias;
using Negocio.src.Servicio.CFDI.Carta_Porte.Mercancias;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using static Common.Loggin.LoggerService;

namespace Negocio.src.Agregados.CFDI.CartaPorteAdapter.Mercancias
{
    public class LoadMercancias
    {
        /// <summary>
        /// Used only to build the child LoadMercanciasMercancia loaders; the service receives the
        /// connection once, in the constructor.
        /// </summary>
        private IDbConnection _conection;
        private readonly Configuracion _configuracion;
        private ICartaPorteMercanciasService _mercanciasService;
        public LoadMercancias(IDbConnection connection, Configuracion configuracion, ICartaPorteMercanciasService mercanciaService = null)
        {
            this._conection = connection;
            this._configuracion = configuracion;
            // With no service supplied, a CartaPorteMercanciasService is built over the same
            // connection and configuration. Child loaders created below always take this default
            // path, because they are given only the connection and configuration, never the
            // injected service.
            this._mercanciasService = mercanciaService ?? new CartaPorteMercanciasService(connection, configuracion); 
        }
        public void Load(List<global::CFDI.src.Complementos.Carta_Porte.CartaPorteMercanciasCFDI> ListaMercanciaCFDI, string IdGuidComercioExterior, TipoProcedencia TipoProcedencia, string UUID)
        {
            string idGuidComercioEmisor = "";
            try {
                foreach (var mercanciaCFDI in ListaMercanciaCFDI)
                {
                    // A fresh value is made for every element. With two Mercancias elements
                    // holding three Mercancia entries each, the two parent rows get two different
                    // GUIDs, and each group of three child rows is linked to its own parent's
                    // GUID, not to IdGuidComercioExterior.
                    idGuidComercioEmisor = Guid.NewGuid().ToString();

                    CartaPorteMercancias mercancia = CartaPorteMercanciasExtension.MapingCFDIToModel(mercanciaCFDI, TipoProcedencia, UUID, IdGuidComercioExterior, idGuidComercioEmisor);

                    // The parent row is added before its children are loaded, so nested rows are
                    // written after the row they point to.
                    this._mercanciasService.add(mercancia);

                    // The branch is entered when either ListaMercancia or getMercancia() is
                    // non-null; the value handed to the child loader is the result of
                    // getMercancia().
                    if (mercanciaCFDI.ListaMercancia != null || mercanciaCFDI.getMercancia() != null)
                    {
                        var loadMercanciasMercancia = new LoadMercanciasMercancia(this._conection, this._configuracion);

                        loadMercanciasMercancia.Load(mercanciaCFDI.getMercancia(), idGuidComercioEmisor, TipoProcedencia, UUID);
                    }
                    
                }

            }
            catch (Exception ex)
            {
                // A mapping or add failure stops the rest of the list, and rows already added are
                // kept. A null list also lands here, because the foreach throws before any row is
                // written. Exceptions inside the child loader are logged there and do not reach
                // this catch.
                LogError("Error en cargar los datos de la carta porte| Mercancias | Mercancia | " + ex.Message);

            }
        }
        public async Task LoadAsync(List<global::CFDI.src.Complementos.Carta_Porte.CartaPorteMercanciasCFDI> mercanciasCFDI, string IdGuidComercioExterior, TipoProcedencia TipoProcedencia, string UUID)
        {
            string idGuidComercioEmisor = "";
            try
            {
                foreach (var mercancias in mercanciasCFDI)
                {
                    idGuidComercioEmisor = Guid.NewGuid().ToString();

                    CartaPorteMercancias mercancia = CartaPorteMercanciasExtension.MapingCFDIToModel(mercancias, TipoProcedencia, UUID, IdGuidComercioExterior, idGuidComercioEmisor);

                    // This add is awaited before the child loader starts, so nested Mercancia rows
                    // are written only after their parent row.
                    await this._mercanciasService.addAsync(mercancia);

                    // Unlike Load, only getMercancia() is tested here.
                    if (mercancias.getMercancia() != null)
                    {
                        var loadMercanciasMercancia = new LoadMercanciasMercancia(this._conection, this._configuracion);
                        await loadMercanciasMercancia.LoadAsync(mercancias.getMercancia(), idGuidComercioEmisor, TipoProcedencia, UUID);
                    }

                }
            }
            catch (Exception ex)
            {
                // The returned task completes normally even after a failure, so an awaiting caller
                // cannot tell that part of the list was skipped.
                LogError("Error en cargar los datos de la carta porte | Mercancias | " + ex.Message);
            }
        }
    }
}
