/*
 * Persists the detalle mercancia entries of one Mercancia. Each CFDI element is mapped to a
 * MercanciaDetalleMercancia model with its own new GUID and added through the detalle service,
 * with no deeper levels. LoadMercanciasMercancia.LoadAsync calls LoadAsync, passing the parent
 * entry's GUID as IdGuidComercioExterior. Exceptions are logged and not rethrown in either method.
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
    public class LoadMercanciasMercanciaDetalleMercancia
    {
        private IDbConnection _conection;
        private readonly Configuracion _configuracion;
        private ICartaPorteMercanciasMercanciaDetalleService _mercanciasDetalleService;
        public LoadMercanciasMercanciaDetalleMercancia(IDbConnection connection, Configuracion configuracion, ICartaPorteMercanciasMercanciaDetalleService mercanciaService = null)
        {
            this._conection = connection;
            this._configuracion = configuracion;
            // When no service is supplied, a default detalle service is built over the same
            // connection. The parent loader passes only the connection and configuration, so it
            // always gets this default.
            this._mercanciasDetalleService = mercanciaService ?? new CartaPorteMercanciasMercanciaDetalleService(connection, configuracion); 
        }
        /// <summary>
        /// Elements are processed in order. A failure stops the remaining ones and keeps rows
        /// already added, and a null list is caught and logged.
        /// </summary>
        public void Load(List<global::CFDI.src.Complementos.Carta_Porte.CartaPorteMercanciaDetalleMercanciaCFDI> ListaMercanciaPedimentosCFDI, string IdGuidComercioExterior, TipoProcedencia TipoProcedencia, string UUID)
        {
            string idGuidComercioEmisor = "";
            try
            {
                foreach (var ubicacionCFDI in ListaMercanciaPedimentosCFDI)
                {
                    // Each detail row gets a distinct GUID. For example, two details under one
                    // Mercancia get two GUIDs that share the same IdGuidComercioExterior.
                    idGuidComercioEmisor = Guid.NewGuid().ToString();

                    MercanciaDetalleMercancia ubicacion = CartaPorteMercanciasMercanciaDetalleExtension.MapingCFDIToModel(ubicacionCFDI, TipoProcedencia, UUID, IdGuidComercioExterior, idGuidComercioEmisor);

                    // Each row is added synchronously before the next element is mapped.
                    this._mercanciasDetalleService.add(ubicacion);
                }
            }
            catch (Exception ex)
            {
                // Logs the failure and returns normally, so the caller sees no exception.
                LogError("Error en cargar los datos de la carta porte| Mercancias | Mercancia | Pedimentos | " + ex.Message);
            }
        }
        public async Task LoadAsync(List<global::CFDI.src.Complementos.Carta_Porte.CartaPorteMercanciaDetalleMercanciaCFDI> mercanciasCFDI, string IdGuidComercioExterior, TipoProcedencia TipoProcedencia, string UUID)
        {
            string idGuidComercioEmisor = "";
            try
            {
                foreach (var mercancias in mercanciasCFDI)
                {
                    idGuidComercioEmisor = Guid.NewGuid().ToString();

                    // Mapping uses the same arguments as Load, so both paths build equal models
                    // apart from the GUID.
                    MercanciaDetalleMercancia mercancia = CartaPorteMercanciasMercanciaDetalleExtension.MapingCFDIToModel(mercancias, TipoProcedencia, UUID, IdGuidComercioExterior, idGuidComercioEmisor);

                    // Each add is awaited before the next element is mapped, so rows are written
                    // one at a time.
                    await this._mercanciasDetalleService.addAsync(mercancia);
                }
            }
            catch (Exception ex)
            {
                // Swallowing the exception here lets LoadMercanciasMercancia go on to the cantidad
                // transporta list and the next entry.
                LogError("Error en cargar los datos de la carta porte | Mercancias | Mercancia | Pedimentos | " + ex.Message);
            }
        }
    }
}
