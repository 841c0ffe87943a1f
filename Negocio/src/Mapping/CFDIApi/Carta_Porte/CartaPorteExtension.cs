/*
 * Converts a Carta Porte complement between three shapes: the parsed CFDI object, the entity under
 * Common.src.Entidades and the model under Common.src.Model. The CFDI method copies each value
 * through its getter and stamps the record with an origin value and the identifiers that tie it to
 * its invoice. The other methods hand the work to AutoMapper with a map built inside the call.
 * Errors raised while mapping are logged and not rethrown, so a caller can get back a partly
 * filled, empty or null result.
 */
using System.Collections.Generic;
using AutoMapper;
using Common.Loggin;
using Common.src.Entidades.Carta_Porte;
using Common.src.Enum;
using Common.src.Model.Carta_Porte;

namespace Negocio.src.Mapping.CFDIApi.Carta_Porte
{
    public static class CartaPorteExtension
    {
        /// <summary>
        /// Fields are assigned one by one inside a single try, so a throw stops the sequence
        /// midway. For example, if getTotalDistRec throws, Version, EntradaSalidaMerc and
        /// PaisOrigenDestino are already set, and TranspInternac through IdGuidCartaPorte keep
        /// their defaults.
        /// </summary>
        public static Common.src.Entidades.Carta_Porte.CartaPorte MapingCFDIToModel(this CFDI.src.Complementos.Carta_Porte.CartaPorteCFDI cartaPorteCFDI, TipoProcedencia TipoProcedencia, string uuid, string IdGuidComprobante, string IdGuidComercioExterior)
        {
            Common.src.Entidades.Carta_Porte.CartaPorte cartaPorte = new Common.src.Entidades.Carta_Porte.CartaPorte();
            try
            {
                cartaPorte.Version = cartaPorteCFDI.getVersion();
                cartaPorte.EntradaSalidaMerc = cartaPorteCFDI.getEntradaSalidaMerc();
                cartaPorte.PaisOrigenDestino = cartaPorteCFDI.getPaisOrigenDestino();
                cartaPorte.TotalDistRec = cartaPorteCFDI.getTotalDistRec();
                cartaPorte.TranspInternac = cartaPorteCFDI.getTranspInternac();
                cartaPorte.ViaEntradaSalida = cartaPorteCFDI.getViaEntradaSalida();
                // The enum argument is stored as whatever ParseTipoProcedencia returns for it, the
                // same conversion the other CFDI mappers use.
                cartaPorte.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                cartaPorte.UUID = uuid;
                cartaPorte.IdGuidComprobante = IdGuidComprobante;
                // The argument named IdGuidComercioExterior is the one written to
                // IdGuidCartaPorte, so its position in the call matters more than its name.
                cartaPorte.IdGuidCartaPorte = IdGuidComercioExterior;
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError($"Error en mapear Carta Porte | {ex.Message}");
            }
            return cartaPorte;
        }
        public static CartaPorteModel MapingEntitiesToModel(this Common.src.Entidades.Carta_Porte.CartaPorte cartaPorte)
        {
            CartaPorteModel c = new CartaPorteModel();
            try
            {
                // A new configuration with one default map is built on every call, so nothing is
                // shared between calls. Only properties with matching names are copied, and
                // because the configuration is never validated, destination members without a
                // match keep their defaults.
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Common.src.Entidades.Carta_Porte.CartaPorte, CartaPorteModel>());
                var mapper = config.CreateMapper();
                // This replaces the instance created above, so if Map throws, the caller gets that
                // empty instance instead.
                c = mapper.Map<Common.src.Entidades.Carta_Porte.CartaPorte, CartaPorteModel>(cartaPorte);
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError($"Error en mapear Carta Porte | {ex.Message}");
            }
            return c;
        }
        public static Common.src.Entidades.Carta_Porte.CartaPorte MapingModelToEntities(this CartaPorteModel model)
        {
            Common.src.Entidades.Carta_Porte.CartaPorte c = new Common.src.Entidades.Carta_Porte.CartaPorte();

            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<CartaPorteModel, Common.src.Entidades.Carta_Porte.CartaPorte>());
                var mapper = config.CreateMapper();
                c = mapper.Map<CartaPorteModel, Common.src.Entidades.Carta_Porte.CartaPorte>(model);
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError($"Error en mapear Carta Porte | {ex.Message}");
            }
            return c;
        }
        public static IEnumerable<CartaPorteModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Common.src.Entidades.Carta_Porte.CartaPorte> entidad)
        {
            // This starts as null and stays null if mapping throws, so a failure here returns null
            // instead of an empty object.
            IEnumerable<CartaPorteModel> lista = null;
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Common.src.Entidades.Carta_Porte.CartaPorte, CartaPorteModel>());
                var mapper = config.CreateMapper();
                lista = mapper.Map<IEnumerable<CartaPorteModel>>(entidad);
            }
            catch (System.Exception ex)
            {
                LoggerService.LogError($"Error en mapear Carta Porte | {ex.Message}");
            }
            return lista;
        }
    }
}
