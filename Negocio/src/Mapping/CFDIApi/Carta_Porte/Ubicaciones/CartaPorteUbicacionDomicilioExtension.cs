/*
 * Moves the postal address of a Carta Porte location between the parsed CFDI address, its entity
 * and its model. The CFDI method reads street, numbers, neighbourhood, locality, reference,
 * municipality, state, country and postal code through getters, then adds the origin value, the
 * location identifier and the invoice UUID. The entity and model conversions, and the list
 * conversion, use an AutoMapper map built per call. Mapping errors are logged and swallowed, so
 * callers receive a default or partly filled object, or null for the list form.
 */
using System.Collections.Generic;
using AutoMapper;
using Common.Loggin;
using Common.src.Entidades.Carta_Porte.Ubicaciones;
using Common.src.Enum;
using Common.src.Model.Carta_Porte;

namespace Negocio.src.Mapping.CFDIApi.Carta_Porte.Ubicaciones
{
    public static class CartaPorteUbicacionDomicilioExtension
    {
        /// <summary>
        /// Values are set in order inside one try. If getColonia throws, calle, numeroExterior and
        /// numeroInterior are already filled, while localidad onward, including Procedencia,
        /// IdGuidCartaPorteUbicacion and UUID, stay at their defaults. The returned address then
        /// carries no identifier that links it back to its location.
        /// </summary>
        public static CartaPorteUbicacionDomicilio MapingCFDIToModel(this CFDI.src.Complementos.Carta_Porte.CartaPorteUbicacionDomicilioCFDI domicilio, TipoProcedencia TipoProcedencia, string uuid, string IdGuidCartaPorte, string IdGuidCartaPorteUbicacion)
        {
            CartaPorteUbicacionDomicilio cartaPorteUbicacionDomicilio = new CartaPorteUbicacionDomicilio();
            try
            {
                cartaPorteUbicacionDomicilio.calle = domicilio.getCalle();
                cartaPorteUbicacionDomicilio.numeroExterior = domicilio.getNumeroExterior();
                cartaPorteUbicacionDomicilio.numeroInterior = domicilio.getNumeroInterior();
                cartaPorteUbicacionDomicilio.colonia = domicilio.getColonia();
                cartaPorteUbicacionDomicilio.localidad = domicilio.getLocalidad();
                cartaPorteUbicacionDomicilio.referencia = domicilio.getReferencia();
                cartaPorteUbicacionDomicilio.municipio = domicilio.getMunicipio();
                cartaPorteUbicacionDomicilio.estado = domicilio.getEstado();
                cartaPorteUbicacionDomicilio.pais = domicilio.getPais();
                cartaPorteUbicacionDomicilio.codigoPostal = domicilio.getCodigoPostal();
                cartaPorteUbicacionDomicilio.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                // IdGuidCartaPorteUbicacion is the link to the location record, which stores a
                // field of the same name.
                cartaPorteUbicacionDomicilio.IdGuidCartaPorteUbicacion = IdGuidCartaPorteUbicacion;
                cartaPorteUbicacionDomicilio.UUID = uuid;
            }
            catch (System.Exception ex)
            {
                // Only ex.Message is logged, so the stack trace and which getter failed are not
                // recorded.
                LoggerService.LogError($"Error en mapear Carta Porte Ubicaciones Domicilio | {ex.Message}");
            }
            return cartaPorteUbicacionDomicilio;
        }
        public static CartaPorteUbicacionDomicilioModel MapingEntitiesToModel(this CartaPorteUbicacionDomicilio cartaPorteMercancia)
        {
            CartaPorteUbicacionDomicilioModel c = new CartaPorteUbicacionDomicilioModel();
            try
            {
                // A new configuration is created on each call. It copies properties by matching
                // name, and because the configuration is never validated, unmatched model members
                // keep their defaults.
                var config = new MapperConfiguration(cfg => cfg.CreateMap<CartaPorteUbicacionDomicilio, CartaPorteUbicacionDomicilioModel>());
                var mapper = config.CreateMapper();
                // This replaces the fresh instance from above. If Map throws, that empty model is
                // returned.
                c = mapper.Map<CartaPorteUbicacionDomicilio, CartaPorteUbicacionDomicilioModel>(cartaPorteMercancia);
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError($"Error en mapear Carta Porte Ubicaciones Domicilio | {ex.Message}");
            }
            return c;
        }
        public static CartaPorteUbicacionDomicilio MapingModelToEntities(this CartaPorteUbicacionDomicilioModel model)
        {
            CartaPorteUbicacionDomicilio c = new CartaPorteUbicacionDomicilio();
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<CartaPorteUbicacionDomicilioModel, CartaPorteUbicacionDomicilio>());
                var mapper = config.CreateMapper();
                // The same applies in reverse: members that exist only on the entity keep their
                // defaults after the copy.
                c = mapper.Map<CartaPorteUbicacionDomicilioModel, CartaPorteUbicacionDomicilio>(model);
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError($"Error en mapear Carta Porte Ubicaciones| Ubicacion | Domicilio | {ex.Message}");
            }
            return c;
        }
        public static IEnumerable<CartaPorteUbicacionDomicilioModel> MapingIEnumerableEntitiesToModel(this IEnumerable<CartaPorteUbicacionDomicilio> entidad)
        {
            // This remains null when mapping throws, so callers of the list form must handle null,
            // whereas the single-item methods never return an empty slot.
            IEnumerable<CartaPorteUbicacionDomicilioModel> lista = null;
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<CartaPorteUbicacionDomicilio, CartaPorteUbicacionDomicilioModel>());
                var mapper = config.CreateMapper();
                // Each element is mapped with the same per-call map. One failing element discards
                // the whole list, because the exception leaves the assignment unfinished.
                lista = mapper.Map<IEnumerable<CartaPorteUbicacionDomicilioModel>>(entidad);
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError($"Error en mapear Carta Porte Ubicaciones | Ubicacion | Domicilio | {ex.Message}");
            }
            return lista;
        }
    }
}
