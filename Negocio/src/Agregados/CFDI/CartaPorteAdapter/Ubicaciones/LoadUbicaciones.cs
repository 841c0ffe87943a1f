/*
 * Persists the Ubicaciones of a carta porte complement. Each location is mapped with a new GUID
 * and added through the ubicaciones service; when a domicilio list is present, it is passed to
 * LoadUbicacionDomicilio with that GUID as the parent id. Load and LoadAsync differ in error
 * handling: Load logs and rethrows, so the caller learns of a failure, while LoadAsync logs and
 * returns normally. In both methods, rows added before a failure remain and the rest of the list
 * is skipped.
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
    public class LoadUbicaciones
    {
        private IDbConnection _conection;
        private readonly Configuracion _configuracion;
        private ICartaPorteUbicacionesService _ubicacionesService;
        public LoadUbicaciones(IDbConnection connection, Configuracion configuracion, ICartaPorteUbicacionesService ubicacionService = null)
        {
            this._conection = connection;
            this._configuracion = configuracion;
            // When no service is injected, a default ubicaciones service is built over the same
            // connection and configuration.
            this._ubicacionesService = ubicacionService ?? new CartaPorteUbicacionesService(connection, configuracion); 
        }
        /// <summary>
        /// ListaUbicacionCFDI must be non-null: a null list throws in the foreach, and that
        /// exception is logged and rethrown by this method.
        /// </summary>
        public void Load(List<global::CFDI.src.Complementos.Carta_Porte.CartaPorteUbicacionCFDI> ListaUbicacionCFDI, String IdGuidComercioExterior, TipoProcedencia TipoProcedencia, string UUID)
        {
            string idGuidComercioEmisor = "";
            try
            {
                foreach (var ubicacionCFDI in ListaUbicacionCFDI)
                {
                    // A new GUID for each location. With two locations, each domicilio row
                    // receives its own location's GUID as its parent id, not
                    // IdGuidComercioExterior.
                    idGuidComercioEmisor = Guid.NewGuid().ToString();

                    CartaPorteUbicacion ubicacion = CartaPorteUbicacionesExtension.MapingCFDIToModel(ubicacionCFDI, TipoProcedencia, UUID, IdGuidComercioExterior, idGuidComercioEmisor);

                    // The location row is added before the domicilio loader runs, so address rows
                    // are written after the location they reference.
                    this._ubicacionesService.add(ubicacion);


                    // getDomicilio() is read twice, once for this test and once for the argument
                    // below.
                    if (ubicacionCFDI.getDomicilio() != null)
                    {
                        var loadUbicacionDomicilio = new LoadUbicacionDomicilio(this._conection, this._configuracion);
                        // The domicilio loader catches its own errors, so a failed address does
                        // not reach the catch below and the next location still loads.
                        loadUbicacionDomicilio.Load(ubicacionCFDI.getDomicilio(), idGuidComercioEmisor, TipoProcedencia, UUID);
                        
                    }

                }

            }
            catch (Exception ex)
            {
                // Only a failure in this loop lands here. It stops the remaining locations and is
                // rethrown to the caller.
                LogError("Error en cargar los datos de la carta porte| Ubicaciones | Ubicacion | " + ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Same mapping, GUID and domicilio flow as Load, but any failure is only logged.
        /// </summary>
        public async Task LoadAsync(List<global::CFDI.src.Complementos.Carta_Porte.CartaPorteUbicacionCFDI> ListaUbicacionCFDI, String IdGuidComercioExterior, TipoProcedencia TipoProcedencia, string UUID)
        {
            string idGuidComercioEmisor = "";
            try
            {
                foreach (var ubicacionCFDI in ListaUbicacionCFDI)
                {
                    idGuidComercioEmisor = Guid.NewGuid().ToString();

                    CartaPorteUbicacion ubicacion = CartaPorteUbicacionesExtension.MapingCFDIToModel(ubicacionCFDI, TipoProcedencia, UUID, IdGuidComercioExterior, idGuidComercioEmisor);

                    // This add is awaited before the domicilio loader starts, so address rows are
                    // written after their location.
                    await this._ubicacionesService.addAsync(ubicacion);


                    if (ubicacionCFDI.getDomicilio() != null)
                    {
                        var loadUbicacionDomicilio = new LoadUbicacionDomicilio(this._conection, this._configuracion);
                        // The domicilio loader's task completes normally even when an address
                        // fails, so the loop continues with the next location.
                        await loadUbicacionDomicilio.LoadAsync(ubicacionCFDI.getDomicilio(), idGuidComercioEmisor, TipoProcedencia, UUID);

                    }

                }

            }
            catch (Exception ex)
            {
                // Unlike Load, there is no rethrow: the returned task completes normally even when
                // a location failed, and the remaining locations are skipped.
                LogError("Error en cargar los datos de la carta porte | Ubicaciones | Ubicacion | " + ex.Message);
            }
        }
    }
}
