/*
 * Stores the pedimento entries of a Carta Porte merchandise item, one row per entry. Each entry
 * gets a new GUID string, and all entries share the parent key given as IdGuidComercioExterior.
 * The blocking Load and async LoadAsync do the same mapping and add, the second awaiting each add.
 * Errors are logged with a Pedimentos label and are not rethrown.
 */
using CFDI.src.Complementos.Carta_Porte;
using Common.Loggin;
using Common.src.Entidades.Carta_Porte.Mercancias.Mercancia;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Negocio.src.Contratos.Carta_Porte;
using Negocio.src.Mapping.CFDIApi.Carta_Porte.Mercancias;
using Negocio.src.Servicio.CFDI.Carta_Porte.Mercancias;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

namespace Negocio.src.Agregados.CFDI.CartaPorteAdapter.Mercancias
{
    public class LoadMercanciasMercanciaPedimentos
    {
        private IDbConnection _conection;
        private readonly Configuracion _configuracion;
        private ICartaPorteMercanciasMercanciaPedimentosService _mercanciasPedimentosService;

        public LoadMercanciasMercanciaPedimentos(IDbConnection connection, Configuracion configuracion,
            ICartaPorteMercanciasMercanciaPedimentosService mercanciaService = null)
        {
            _conection = connection;
            _configuracion = configuracion;
            // When no service is injected, a default one is built on the given connection and
            // configuration.
            _mercanciasPedimentosService = mercanciaService ?? new CartaPorteMercanciasMercanciaPedimentosService(connection, configuracion);
        }

        /// <summary>
        /// UUID and TipoProcedencia are passed unchanged to every mapped row. An empty list adds
        /// nothing, and a null list throws inside the try, so it is only logged.
        /// </summary>
        public void Load(List<CartaPorteMercanciasMercanciaPedimentosCFDI> ListaMercanciaPedimentosCFDI, String IdGuidComercioExterior, TipoProcedencia TipoProcedencia,
            String UUID)
        {
            var idGuidComercioEmisor = "";
            try
            {
                foreach (var mercancias in ListaMercanciaPedimentosCFDI)
                {
                    // One new GUID per pedimento, so three entries in one call produce three
                    // distinct keys.
                    idGuidComercioEmisor = Guid.NewGuid().ToString();
                    var mercancia = CartaPorteMercanciasMercanciaPedimentosExtension
                        .MapingCFDIToModel(mercancias, TipoProcedencia, UUID,
                        IdGuidComercioExterior, idGuidComercioEmisor);
                    _mercanciasPedimentosService.add(mercancia);
                }
            }
            catch (Exception ex)
            {
                // Nothing is rethrown: pedimentos added before the failure remain, later ones are
                // skipped, and the caller is not told of the failure.
                LoggerService.LogError("Error en cargar los datos de la carta porte| Mercancias | Mercancia | Pedimentos | "
                                            + ex.Message);
            }
        }

        /// <summary>
        /// Awaits each add before mapping the next entry, so rows are written in list order, one at
        /// a time.
        /// </summary>
        public async Task LoadAsync(List<CartaPorteMercanciasMercanciaPedimentosCFDI> mercanciasCFDI, String IdGuidComercioExterior, TipoProcedencia TipoProcedencia,
            String UUID)
        {
            var idGuidComercioEmisor = "";
            try
            {
                foreach (var mercancias in mercanciasCFDI)
                {
                    idGuidComercioEmisor = Guid.NewGuid().ToString();
                    var mercancia = CartaPorteMercanciasMercanciaPedimentosExtension
                        .MapingCFDIToModel(mercancias, TipoProcedencia, UUID, IdGuidComercioExterior, idGuidComercioEmisor);
                    await _mercanciasPedimentosService.addAsync(mercancia);
                }
            }
            catch (Exception ex)
            {
                // As in the blocking path, the failure is logged and the method returns normally.
                LoggerService.LogError("Error en cargar los datos de la carta porte | Mercancias | Mercancia | Pedimentos | "
                                            + ex.Message);
            }
        }
    }
}
