/*
 * Stores the address entries of a Carta Porte transport figure, one row per entry. Each row gets a
 * new GUID string, and IdGuidComercioExterior is the key shared by the list, which
 * LoadFiguraTransporteTiposFigura fills with the figure's GUID. The blocking and async paths do
 * the same mapping and add. They differ only in awaiting. Failures are logged and not rethrown.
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
    public class LoadFiguraTransporteTiposFiguraDomicilio
    {
        private IDbConnection _conection;
        private readonly Configuracion _configuracion;
        private ICartaPorteFiguraTransporteTiposFiguraDomicilioService _ubicacionDomicilioService;

        public LoadFiguraTransporteTiposFiguraDomicilio(IDbConnection connection, Configuracion configuracion,
            ICartaPorteFiguraTransporteTiposFiguraDomicilioService ubicacionService = null)
        {
            _conection = connection;
            _configuracion = configuracion;
            // When no service is injected, a default one is built on the given connection and
            // configuration.
            _ubicacionDomicilioService = ubicacionService ?? new CartaPorteFiguraTransporteTiposFiguraDomicilioService(connection, configuracion);
        }

        /// <summary>
        /// Adds entries in list order. An empty list adds nothing, and a null list throws inside
        /// the try, so it is only logged.
        /// </summary>
        public void Load(List<CartaPorteFiguraTransporteTiposFiguraDomicilioCFDI> ListaUbicacionCFDI,
    String IdGuidComercioExterior, TipoProcedencia TipoProcedencia,
    String UUID)
        {
            var idGuidComercioEmisor = "";
            try
            {
                foreach (var ubicacionCFDI in ListaUbicacionCFDI)
                {
                    // Each address gets its own GUID, so entries with identical data still get
                    // distinct keys.
                    idGuidComercioEmisor = Guid.NewGuid().ToString();
                    var ubicacion = CartaPorteFiguraTransporteTiposFiguraDomicilioExtension.MapingCFDIToModel(ubicacionCFDI, TipoProcedencia, UUID,
                            IdGuidComercioExterior, idGuidComercioEmisor);
                    _ubicacionDomicilioService.add(ubicacion);
                }
            }
            catch (Exception ex)
            {
                // Because the exception is not rethrown, entries added before the failure stay
                // stored, entries after it are skipped, and the caller continues.
                LoggerService.LogError("Error en cargar los datos de la carta porte | Tipos Figura | Domicilio | "
                                            + ex.Message);
            }
        }

        /// <summary>
        /// Each add is awaited before the next entry is mapped, so rows are written one at a time
        /// in list order.
        /// </summary>
        public async Task LoadAsync(List<CartaPorteFiguraTransporteTiposFiguraDomicilioCFDI> ListaUbicacionCFDI,
 String IdGuidComercioExterior, TipoProcedencia TipoProcedencia,
 String UUID)
        {
            var idGuidComercioEmisor = "";
            try
            {
                foreach (var ubicacionCFDI in ListaUbicacionCFDI)
                {
                    idGuidComercioEmisor = Guid.NewGuid().ToString();
                    var ubicacion = CartaPorteFiguraTransporteTiposFiguraDomicilioExtension.MapingCFDIToModel(ubicacionCFDI, TipoProcedencia, UUID,
                            IdGuidComercioExterior, idGuidComercioEmisor);
                    await _ubicacionDomicilioService.addAsync(ubicacion);
                }
            }
            catch (Exception ex)
            {
                // The caller's await completes normally even after a failure here, so the parent
                // figure loader goes on to partes transporte.
                LoggerService.LogError("Error en cargar los datos de la carta porte | Tipos Figura | Domicilio | "
                                            + ex.Message);
            }
        }
    }
}
