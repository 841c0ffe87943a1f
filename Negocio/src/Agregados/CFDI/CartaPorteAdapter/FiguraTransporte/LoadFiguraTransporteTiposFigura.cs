/*
 * Stores each transport figure of a Carta Porte complement as its own row and gives each figure a
 * new GUID string as its key. In the async path, each figure's domicilio and partes transporte
 * lists then go to child loaders, keyed by that GUID. The blocking Load stores only the figure
 * rows, not their children. Both paths log errors and do not rethrow them: the method returns
 * normally, and rows added before the failure stay stored.
 */
using AutoMapper;
using CFDI.src.Complementos.Carta_Porte;
using Common.Loggin;
using Common.src.Entidades.Carta_Porte.FiguraTransporte;
using Common.src.Enum;
using Common.src.Model.Carta_Porte;
using Common.src.Model.Configuraciones;
using Negocio.src.Contratos.Carta_Porte;
using Negocio.src.Mapping.CFDIApi.Carta_Porte.FiguraTransporte;
using Negocio.src.Servicio.CFDI;
using Negocio.src.Servicio.CFDI.Carta_Porte.FiguraTransporte;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
namespace Negocio.src.Agregados.CFDI.CartaPorteAdapter.FiguraTransporte
{
    public class LoadFiguraTransporteTiposFigura
    {
        private IDbConnection _conection;
        private readonly Configuracion _configuracion;
        private ICartaPorteFiguraTransporteTiposFiguraService _tiposFiguraService;

        public LoadFiguraTransporteTiposFigura(IDbConnection connection, Configuracion configuracion,
           ICartaPorteFiguraTransporteTiposFiguraService tiposFigurasService = null)
        {
            _conection = connection;
            _configuracion = configuracion;
            // When no service is injected, a default one is built on the given connection and
            // configuration.
            _tiposFiguraService = tiposFigurasService ?? new CartaPorteFiguraTransporteTiposFiguraService(connection, configuracion);
        }
        /// <summary>
        /// The mapper receives IdGuidComercioExterior as the key shared by all figures in the list.
        /// An empty list adds nothing, and a null list throws inside the try, so it is only logged.
        /// </summary>
        public void Load(List<CartaPorteFiguraTransporteTiposFiguraCFDI> ListaUbicacionCFDI,
   String IdGuidComercioExterior, TipoProcedencia TipoProcedencia,
   String UUID)
        {
            // The empty start value is never mapped, because each iteration assigns a new GUID
            // before the mapper reads it.
            var idGuidComercioEmisor = "";
            try
            {
                foreach (var figura in ListaUbicacionCFDI)
                {
                    // A fresh GUID per figure means two figures in one list, for example two
                    // operators, get distinct keys even if their data is the same.
                    idGuidComercioEmisor = Guid.NewGuid().ToString();
                    var ubicacion = CartaPorteFiguraTransporteTiposFiguraExtension.MapingCFDIToModel(figura, TipoProcedencia, UUID,
                             IdGuidComercioExterior, idGuidComercioEmisor);
                    _tiposFiguraService.add(ubicacion);
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en cargar los datos de la carta porte| Ubicaciones | Ubicacion | "
                                            + ex.Message);
            }
        }

        /// <summary>
        /// For each figure, the steps run in order: add the figure, then its domicilio, then its
        /// partes transporte, each awaited before the next starts.
        /// </summary>
        public async Task LoadAsync(List<CartaPorteFiguraTransporteTiposFiguraCFDI> ListaTiposFiguraCFDI,
            String IdGuidComercioExterior, TipoProcedencia TipoProcedencia,
            String UUID)
        {
            var idGuidComercioEmisor = "";
            try
            {
                foreach (var tiposFiguraCFDI in ListaTiposFiguraCFDI)
                {
                    idGuidComercioEmisor = Guid.NewGuid().ToString();
                    var ubicacion = CartaPorteFiguraTransporteTiposFiguraExtension.MapingCFDIToModel(tiposFiguraCFDI, TipoProcedencia, UUID,
                            IdGuidComercioExterior, idGuidComercioEmisor);
                    // The figure row is added before its children, so the child rows only follow a
                    // figure whose add has completed.
                    await _tiposFiguraService.addAsync(ubicacion);

                    // Both child lists are optional, and a null list skips that child loader.
                    if(tiposFiguraCFDI.getDomicilio() != null)
                    {
                        LoadFiguraTransporteTiposFiguraDomicilio loadUbicacionDomicilio = new LoadFiguraTransporteTiposFiguraDomicilio(_conection, _configuracion);
                        // The figure's identifier goes in the slot named IdGuidComercioExterior
                        // and the document UUID in the slot named UUID of the child loader.
                        await loadUbicacionDomicilio.LoadAsync(tiposFiguraCFDI.getDomicilio(), idGuidComercioEmisor,
                                TipoProcedencia, UUID);

                    }
                    // Partes transporte use the same figure GUID and document UUID as the
                    // domicilio, after the domicilio has finished.
                    if(tiposFiguraCFDI.getPartesTransporte() != null)
                    {
                        LoadFiguraTransporteTiposFiguraPartesTransporte loadUbicacionDomicilio = new LoadFiguraTransporteTiposFiguraPartesTransporte(_conection, _configuracion);
                        await loadUbicacionDomicilio.LoadAsync(tiposFiguraCFDI.getPartesTransporte(), idGuidComercioEmisor,
                                TipoProcedencia, UUID);
                    }
                }
            }
            catch (Exception ex)
            {
                // The child loaders shown catch and log their own loop errors, so an exception
                // that reaches here comes from this loop's mapping, its add, or building a child
                // loader. It stops the remaining figures.
                LoggerService.LogError("Error en cargar los datos de la carta porte | Ubicaciones | Ubicacion | "
                                            + ex.Message);
            }
        }
    }
}
