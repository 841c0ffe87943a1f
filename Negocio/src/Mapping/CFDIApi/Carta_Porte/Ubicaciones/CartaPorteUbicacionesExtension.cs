/*
 * Converts a Carta Porte location, meaning an origin or destination point with its station, timing
 * and distance data, between the parsed CFDI node, its entity and its model. The CFDI method
 * copies each value through its getter and adds the origin value, the invoice UUID, the parent
 * Carta Porte identifier and the location's own identifier. That last identifier is what the
 * address mapper stores to join an address to its location. The remaining methods copy by property
 * name with an AutoMapper map built per call. Exceptions are logged rather than rethrown.
 */
using System.Collections.Generic;
using AutoMapper;
using Common.Loggin;
using Common.src.Entidades.Carta_Porte.Ubicaciones;
using Common.src.Enum;
using Common.src.Model.Carta_Porte;

namespace Negocio.src.Mapping.CFDIApi.Carta_Porte.Ubicaciones
{
    public static class CartaPorteUbicacionesExtension
    {
        /// <summary>
        /// Twelve getters run in sequence before the identifiers are set. For example, if
        /// getFechaHoraSalidaLlegada throws, the fields from TipoUbicacion through
        /// NavegacionTrafico are filled, while TipoEstacion, DistanciaRecorrida, Procedencia and
        /// both identifiers stay at their defaults.
        /// </summary>
        public static CartaPorteUbicacion MapingCFDIToModel(this CFDI.src.Complementos.Carta_Porte.CartaPorteUbicacionCFDI cartaPorteUbicacionCFDI, TipoProcedencia TipoProcedencia, string uuid, string IdGuidCartaPorte, string IdGuidCartaPorteUbicacion)
        {
            CartaPorteUbicacion cartaPorteUbicacion = new CartaPorteUbicacion();
            try
            {
                cartaPorteUbicacion.TipoUbicacion = cartaPorteUbicacionCFDI.getTipoUbicacion();
                cartaPorteUbicacion.IDUbicacion = cartaPorteUbicacionCFDI.getIDUbicacion();
                cartaPorteUbicacion.RFCRemitenteDestinatario = cartaPorteUbicacionCFDI.getRFCRemitenteDestinatario();
                cartaPorteUbicacion.NombreRemitenteDestinatario = cartaPorteUbicacionCFDI.getNombreRemitenteDestinatario();
                cartaPorteUbicacion.NumRegIdTrib = cartaPorteUbicacionCFDI.getNumRegIdTrib();
                cartaPorteUbicacion.ResidenciaFiscal = cartaPorteUbicacionCFDI.getResidenciaFiscal();
                cartaPorteUbicacion.NumEstacion = cartaPorteUbicacionCFDI.getNumEstacion();
                cartaPorteUbicacion.NombreEstacion = cartaPorteUbicacionCFDI.getNombreEstacion();
                cartaPorteUbicacion.NavegacionTrafico = cartaPorteUbicacionCFDI.getNavegacionTrafico();
                cartaPorteUbicacion.FechaHoraSalidaLlegada = cartaPorteUbicacionCFDI.getFechaHoraSalidaLlegada();
                cartaPorteUbicacion.TipoEstacion = cartaPorteUbicacionCFDI.getTipoEstacion();
                cartaPorteUbicacion.DistanciaRecorrida = cartaPorteUbicacionCFDI.getDistanciaRecorrida();
                cartaPorteUbicacion.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                cartaPorteUbicacion.UUID = uuid;
                // IdGuidCartaPorte ties the location to its parent Carta Porte, and
                // IdGuidCartaPorteUbicacion identifies this location for the records that point to
                // it.
                cartaPorteUbicacion.IdGuidCartaPorte = IdGuidCartaPorte;
                cartaPorteUbicacion.IdGuidCartaPorteUbicacion = IdGuidCartaPorteUbicacion;
            }
            catch (System.Exception ex)
            {
                // The catch returns the partly built entity, so callers cannot tell a failure from
                // a location whose fields were empty.
                LoggerService.LogError($"Error en mapear Carta Porte Ubicaciones | {ex.Message}");
            }
            return cartaPorteUbicacion;
        }
        public static CartaPorteUbicacionModel MapingEntitiesToModel(this CartaPorteUbicacion cartaPorteMercancia)
        {
            CartaPorteUbicacionModel c = new CartaPorteUbicacionModel();
            try
            {
                // The mapping configuration is rebuilt on every call, and only properties with
                // matching names are copied. Nothing validates the map, so renamed or missing
                // members are skipped without notice.
                var config = new MapperConfiguration(cfg => cfg.CreateMap<CartaPorteUbicacion, CartaPorteUbicacionModel>());
                var mapper = config.CreateMapper();
                // The result replaces the default instance; that default is returned only when Map
                // throws.
                c = mapper.Map<CartaPorteUbicacion, CartaPorteUbicacionModel>(cartaPorteMercancia);
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError($"Error en mapear Carta Porte Ubicaciones | {ex.Message}");
            }
            return c;
        }
        public static CartaPorteUbicacion MapingModelToEntities(this CartaPorteUbicacionModel model)
        {
            CartaPorteUbicacion c = new CartaPorteUbicacion();
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<CartaPorteUbicacionModel, CartaPorteUbicacion>());
                var mapper = config.CreateMapper();
                // The model-to-entity direction works the same way with its own per-call map.
                c = mapper.Map<CartaPorteUbicacionModel, CartaPorteUbicacion>(model);
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError($"Error en mapear Carta Porte Ubicaciones| {ex.Message}");
            }
            return c;
        }
        public static IEnumerable<CartaPorteUbicacionModel> MapingIEnumerableEntitiesToModel(this IEnumerable<CartaPorteUbicacion> entidad)
        {
            // This is null until Map succeeds, so a mapping failure in any element returns null
            // for the whole sequence.
            IEnumerable<CartaPorteUbicacionModel> lista = null;
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<CartaPorteUbicacion, CartaPorteUbicacionModel>());
                var mapper = config.CreateMapper();
                lista = mapper.Map<IEnumerable<CartaPorteUbicacionModel>>(entidad);
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError($"Error en mapear Carta Porte Ubicaciones | {ex.Message}");
            }
            return lista;
        }
    }
}
