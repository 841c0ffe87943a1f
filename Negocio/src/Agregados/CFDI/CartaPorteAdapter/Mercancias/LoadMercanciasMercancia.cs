/*
 * Persists the Mercancia entries under one Mercancias node and follows their nested lists. Each
 * entry gets its own GUID, is mapped and added through the Mercancia service, and that GUID is
 * passed as the parent id to each child loader. Load follows only the pedimentos list. LoadAsync
 * also follows the guias de identificacion, detalle mercancia and cantidad transporta lists, in
 * that order, awaiting each one before the next. Exceptions are caught and logged at this level,
 * so a failure ends the remaining entries without reaching the caller.
 */
using Common.src.Entidades.Carta_Porte.Mercancias;
using Common.src.Entidades.Carta_Porte.Mercancias.Mercancia;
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
    public class LoadMercanciasMercancia
    {
        /// <summary>
        /// Used only to construct the child loaders, each of which builds its own default service
        /// over this connection.
        /// </summary>
        private IDbConnection _conection;
        private readonly Configuracion _configuracion;
        private ICartaPorteMercanciasMercanciaService _mercanciasService;

        public LoadMercanciasMercancia(IDbConnection connection, Configuracion configuracion, ICartaPorteMercanciasMercanciaService mercanciaService = null)
        {
            this._conection = connection;
            this._configuracion = configuracion;
            // When no service is injected, a default service is built over the same connection.
            // LoadMercancias always relies on this default, because it passes only the connection
            // and configuration.
            this._mercanciasService = mercanciaService ?? new CartaPorteMercanciasMercanciaService(connection, configuracion);
        }

        /// <summary>
        /// IdGuidComercioExterior here is the GUID that LoadMercancias generated for the parent
        /// Mercancias row.
        /// </summary>
        public void Load(List<global::CFDI.src.Complementos.Carta_Porte.CartaPorteMercanciasMercanciaCFDI> ListaMercanciaCFDI, string IdGuidComercioExterior, TipoProcedencia TipoProcedencia, string UUID)
        {
            string idGuidComercioEmisor = "";
            try {
                foreach (var mercanciaCFDI in ListaMercanciaCFDI)
                {
                    // The GUID is generated before mapping because the same value is stored on the
                    // model and passed to the pedimentos loader. For example, three entries yield
                    // three GUIDs, and each is shared only with that entry's pedimentos.
                    idGuidComercioEmisor = Guid.NewGuid().ToString();

                    CartaPorteMercanciasMercancia mercancia = CartaPorteMercanciasMercanciaExtension.MapingCFDIToModel(mercanciaCFDI, TipoProcedencia, UUID, IdGuidComercioExterior, idGuidComercioEmisor);

                    this._mercanciasService.add(mercancia);

                    // A null ListaPedimento skips the child loader entirely.
                    if (mercanciaCFDI.ListaPedimento != null)
                    {
                        var loadMercanciasMercanciaPedimentos = new LoadMercanciasMercanciaPedimentos(this._conection, this._configuracion);

                        loadMercanciasMercanciaPedimentos.Load(mercanciaCFDI.ListaPedimento, idGuidComercioEmisor, TipoProcedencia, UUID);
                    }

                }
            }
            catch (Exception ex)
            {
                // A mapping or add failure stops the remaining entries, and rows already added are
                // kept; a null list also ends up here.
                LogError("Error en cargar los datos de la carta porte| Mercancias | Mercancia | " + ex.Message);
            }
        }
        /// <summary>
        /// Follows the same mapping and GUID flow as Load, but also loads the guias, detalle and
        /// cantidad transporta children, which the synchronous path does not.
        /// </summary>
        public async Task LoadAsync(List<global::CFDI.src.Complementos.Carta_Porte.CartaPorteMercanciasMercanciaCFDI> ListaMercanciaCFDI, string IdGuidComercioExterior, TipoProcedencia TipoProcedencia, string UUID)
        {
            string idGuidComercioEmisor = "";
            try
            {
                foreach (var mercanciaCFDI in ListaMercanciaCFDI)
                {
                    idGuidComercioEmisor = Guid.NewGuid().ToString();

                    CartaPorteMercanciasMercancia mercancia = CartaPorteMercanciasMercanciaExtension.MapingCFDIToModel(mercanciaCFDI, TipoProcedencia, UUID, IdGuidComercioExterior, idGuidComercioEmisor);

                    // This add is awaited before any child loader runs, so child rows are written
                    // after this Mercancia row.
                    await this._mercanciasService.addAsync(mercancia);

                    if (mercanciaCFDI.ListaPedimento != null)
                    {
                        var mercanciaPedimentos = new LoadMercanciasMercanciaPedimentos(this._conection, this._configuracion);

                        await mercanciaPedimentos.LoadAsync(mercanciaCFDI.ListaPedimento, idGuidComercioEmisor, TipoProcedencia, UUID);
                    }

                    // Each child list is checked on its own, so a null list is skipped while the
                    // others still load. The repeated local name refers to a different loader type
                    // in each if block.
                    if (mercanciaCFDI.ListaGuiasIdentificacion != null )
                    {
                        var mercanciaPedimentos = new LoadMercanciasMercanciaGuiasIdentificacion(this._conection, this._configuracion);

                        await mercanciaPedimentos.LoadAsync(mercanciaCFDI.ListaGuiasIdentificacion, idGuidComercioEmisor, TipoProcedencia, UUID);
                    }

                    if(mercanciaCFDI.ListaDetalleMercancia != null)
                    {
                        var mercanciaPedimentos = new LoadMercanciasMercanciaDetalleMercancia(this._conection, this._configuracion);

                        await mercanciaPedimentos.LoadAsync(mercanciaCFDI.ListaDetalleMercancia, idGuidComercioEmisor, TipoProcedencia, UUID);
                    }

                    // The guias, detalle and cantidad transporta loaders catch and log their own
                    // exceptions. A failure in one of them therefore does not stop the later lists
                    // or the remaining entries.
                    if(mercanciaCFDI.ListaCantidadTransporta != null)
                    {
                        var mercanciaPedimentos = new LoadMercanciasMercanciaCantidadTransporta(this._conection, this._configuracion);

                        await mercanciaPedimentos.LoadAsync(mercanciaCFDI.ListaCantidadTransporta, idGuidComercioEmisor, TipoProcedencia, UUID);
                    }
                }
            }
            catch (Exception ex)
            {
                // Only a failure in this method's own mapping, add or pedimentos call ends the
                // loop here. Rows already written stay, and the task completes normally.
                LogError("Error en cargar los datos de la carta porte | Mercancias | Mercancia | " + ex.Message);
            }
        }
    }
}
