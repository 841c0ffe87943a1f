/*
 * Persists the domicilio entries of one carta porte location. Each CFDI element is mapped to a
 * CartaPorteUbicacionDomicilio model with its own new GUID and added through the domicilio
 * service. LoadUbicaciones calls it with the location's GUID as IdGuidComercioExterior, and there
 * is no deeper nesting. Both methods log exceptions and return normally, so LoadUbicaciones.Load's
 * rethrow does not see a domicilio failure.
 */
using Common.src.Entidades.Carta_Porte.Ubicaciones;
using Common.src.Entidades.Carta_Porte.Ubicaciones;
using Common.src.Enum;
using Common.src.Model.Carta_Porte;
using Common.src.Model.Configuraciones;
using Negocio.src.Contratos.Carta_Porte;
using Negocio.src.Mapping.CFDIApi.Carta_Porte.Ubicaciones;
using Negocio.src.Servicio.CFDI.Carta_Porte.Ubicaciones;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using static Common.Loggin.LoggerService;

namespace Negocio.src.Agregados.CFDI.CartaPorteAdapter.Ubicaciones 
{
    public class LoadUbicacionDomicilio
    {
        private IDbConnection _conection;
        private readonly Configuracion _configuracion;
        private ICartaPorteUbicacionDomicilioService _ubicacionDomicilioService; 
        public LoadUbicacionDomicilio(IDbConnection connection, Configuracion configuracion, ICartaPorteUbicacionDomicilioService ubicacionService = null )
        {
            this._conection = connection;
            this._configuracion = configuracion; 
            // When no service is injected, a default domicilio service is built over the same
            // connection. LoadUbicaciones passes only the connection and configuration, so it
            // always gets this default.
            this._ubicacionDomicilioService = ubicacionService ?? new CartaPorteUbicacionDomicilioService(connection, configuracion); 
        }
        /// <summary>
        /// IdGuidComercioExterior is the GUID that LoadUbicaciones generated for the owning
        /// location row.
        /// </summary>
        public void Load(List<global::CFDI.src.Complementos.Carta_Porte.CartaPorteUbicacionDomicilioCFDI> ListaUbicacionCFDI, string IdGuidComercioExterior, TipoProcedencia TipoProcedencia, string UUID)
        {
            string idGuidComercioEmisor = "";
            try
            {
                foreach (var ubicacionCFDI in ListaUbicacionCFDI)
                {
                    // Each address gets a distinct GUID, which is only handed to the mapper, since
                    // nothing is nested below.
                    idGuidComercioEmisor = Guid.NewGuid().ToString();

                    CartaPorteUbicacionDomicilio ubicacion = CartaPorteUbicacionDomicilioExtension.MapingCFDIToModel(ubicacionCFDI, TipoProcedencia, UUID, IdGuidComercioExterior, idGuidComercioEmisor);

                    // Each add runs synchronously, in list order.
                    this._ubicacionDomicilioService.add(ubicacion);
                   

                }
            }
            catch (Exception ex)
            {
                // A failure stops the remaining addresses and is only logged, so the calling
                // location loop moves on to its next location.
                LogError("Error en cargar los datos de la carta porte| Ubicaciones | Ubicacion | " + ex.Message);
            }
        }

        public async Task LoadAsync(List<global::CFDI.src.Complementos.Carta_Porte.CartaPorteUbicacionDomicilioCFDI> ListaUbicacionCFDI, string IdGuidComercioExterior, TipoProcedencia TipoProcedencia, string UUID)
        {
            string idGuidComercioEmisor = "";
            try
            {
                foreach (var ubicacionCFDI in ListaUbicacionCFDI)
                {
                    idGuidComercioEmisor = Guid.NewGuid().ToString();

                    CartaPorteUbicacionDomicilio ubicacion = CartaPorteUbicacionDomicilioExtension.MapingCFDIToModel(ubicacionCFDI, TipoProcedencia, UUID, IdGuidComercioExterior, idGuidComercioEmisor);

                    // Each add is awaited before the next element is mapped.
                    await this._ubicacionDomicilioService.addAsync(ubicacion);

                }
            }
            catch (Exception ex)
            {
                // Logs the failure and returns normally, so LoadUbicaciones.LoadAsync continues
                // with the next location.
                LogError("Error en cargar los datos de la carta porte | Ubicaciones | Ubicacion | Domicilio | " + ex.Message);
            }
        }

    }
}
