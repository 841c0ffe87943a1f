/*
 * Stores the partes transporte entries of a Carta Porte transport figure, one row per entry. Each
 * entry gets a new GUID string as its key, and IdGuidComercioExterior is the key shared by the
 * list, which the figure loader fills with the figure's GUID. The blocking and async paths do the
 * same mapping and add, apart from awaiting. Errors are logged and not rethrown.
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
    public class LoadFiguraTransporteTiposFiguraPartesTransporte
    {
        private IDbConnection _conection;
        private readonly Configuracion _configuracion;
        private ICartaPorteFiguraTransporteTiposFiguraPartesTransporteService _tiposFiguraService;

        public LoadFiguraTransporteTiposFiguraPartesTransporte(IDbConnection connection, Configuracion configuracion,
           ICartaPorteFiguraTransporteTiposFiguraPartesTransporteService tiposFigurasService = null)
        {
            _conection = connection;
            _configuracion = configuracion;
            // When no service is injected, a default one is built on the given connection and
            // configuration.
            _tiposFiguraService = tiposFigurasService ?? new CartaPorteFiguraTransporteTiposFiguraPartesTransporteService(connection, configuracion);
        }
        /// <summary>
        /// Adds one row per entry in list order. An empty list adds nothing, and a null list throws
        /// inside the try, so it is only logged.
        /// </summary>
        public void Load(List<CartaPorteFiguraTransporteTiposFiguraPartesTransporteCFDI> ListaUbicacionCFDI,
   String IdGuidComercioExterior, TipoProcedencia TipoProcedencia,
   String UUID)
        {
            var idGuidComercioEmisor = "";
            try
            {
                foreach (var figura in ListaUbicacionCFDI)
                {
                    // The value is reassigned before each mapping, so no two entries in a call
                    // share a key.
                    idGuidComercioEmisor = Guid.NewGuid().ToString();
                    var ubicacion = CartaPorteFiguraTransporteTiposFiguraPartesTransporteExtension.MapingCFDIToModel(figura, TipoProcedencia, UUID,
                             IdGuidComercioExterior, idGuidComercioEmisor);
                    _tiposFiguraService.add(ubicacion);
                }
            }
            catch (Exception ex)
            {
                // Not rethrown, so entries added before the failure stay stored and the rest of
                // the list is skipped.
                LoggerService.LogError("Error en cargar los datos de la carta porte| Ubicaciones | Ubicacion | "
                                            + ex.Message);
            }
        }

        /// <summary>
        /// Each add is awaited before the next entry is mapped, so the writes never overlap on the
        /// shared connection.
        /// </summary>
        public async Task LoadAsync(List<CartaPorteFiguraTransporteTiposFiguraPartesTransporteCFDI> ListaUbicacionCFDI,
            String IdGuidComercioExterior, TipoProcedencia TipoProcedencia,
            String UUID)
        {
            var idGuidComercioEmisor = "";
            try
            {
                foreach (var ubicacionCFDI in ListaUbicacionCFDI)
                {
                    idGuidComercioEmisor = Guid.NewGuid().ToString();
                    var ubicacion = CartaPorteFiguraTransporteTiposFiguraPartesTransporteExtension.MapingCFDIToModel(ubicacionCFDI, TipoProcedencia, UUID,
                            IdGuidComercioExterior, idGuidComercioEmisor);
                    await _tiposFiguraService.addAsync(ubicacion);
                }
            }
            catch (Exception ex)
            {
                // The exception is swallowed, so the parent figure loader's await completes
                // normally and it moves on to the next figure.
                LoggerService.LogError("Error en cargar los datos de la carta porte | Tipos Figura | Parte Transporte | "
                                            + ex.Message);
            }
        }
    }
}
