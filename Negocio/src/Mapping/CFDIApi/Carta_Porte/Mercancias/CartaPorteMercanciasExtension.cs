/*
 * Converts the goods summary of a Carta Porte between three shapes: the parsed CFDI complement
 * object, the CartaPorteMercancias entity and CartaPorteMercanciasModel. The CFDI-to-entity path
 * copies each value through the CFDI object's getters and then stamps the caller's origin, UUID
 * and two GUID keys. The entity and model paths use AutoMapper, with a configuration built afresh
 * inside every call and shared with no other method. Each method catches any exception, logs it
 * with the "Carta Porte | Mercancias" prefix and returns anyway, so a failure yields a partly
 * filled object, or null from the collection method, rather than an exception.
 */
using AutoMapper;
using CFDI.src.Complementos.Carta_Porte;
using Common.Loggin;
using Common.src.Entidades.Carta_Porte.Mercancias;
using Common.src.Enum;
using Common.src.Model.Carta_Porte;
using System;
using System.Collections.Generic;
namespace Negocio.src.Mapping.CFDIApi.Carta_Porte.Mercancias
{
    public static class CartaPorteMercanciasExtension
    {
        /// <summary>
        /// Metodo para mapear Modelo CFDI a CartaPorte
        /// </summary>
        /// <param name="cfdi"></param>
        /// <returns></returns>
        public static CartaPorteMercancias MapingCFDIToModel(this CartaPorteMercanciasCFDI cartaPorteMercanciasCFDI, TipoProcedencia TipoProcedencia, string uuid, string IdGuidComprobante, string IdGuidCartaPorteMercancias)
        {
            // Built before the try so that, when a getter throws, the values assigned up to that
            // point are still returned.
            CartaPorteMercancias MapComprobanteCFDI = new CartaPorteMercancias();
            try
            {
                // The assignments run in this order inside one try: if getCargoPorTasacion()
                // throws, PesoBrutoTotal through NumTotalMercancias are set but Procedencia, UUID
                // and both GUID keys keep their defaults.
                MapComprobanteCFDI.PesoBrutoTotal = cartaPorteMercanciasCFDI.getPesoBrutoTotal();
                MapComprobanteCFDI.UnidadPeso = cartaPorteMercanciasCFDI.getUnidadPeso();
                MapComprobanteCFDI.PesoNetoTotal = cartaPorteMercanciasCFDI.getPesoNetoTotal();
                MapComprobanteCFDI.NumTotalMercancias = cartaPorteMercanciasCFDI.getNumTotalMercancias();
                MapComprobanteCFDI.CargoPorTasacion = cartaPorteMercanciasCFDI.getCargoPorTasacion();
                MapComprobanteCFDI.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                MapComprobanteCFDI.UUID = uuid;
                // The fifth argument becomes this record's own key and the fourth, named
                // IdGuidComprobante, is stored as IdGuidCartaPorte, so callers must pass them in
                // that order.
                MapComprobanteCFDI.IdGuidCartaPorteMercancias = IdGuidCartaPorteMercancias;
                MapComprobanteCFDI.IdGuidCartaPorte = IdGuidComprobante;
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Carta Porte | Mercancias | " + ex.Message, TipoLog.LOG_INFO);
            }

            return MapComprobanteCFDI;
        }
        /// <summary>
        /// Metodo para mapear entidades CartaPorte Model
        /// </summary>
        /// <param name="cfdi"></param>
        /// <returns></returns>
        public static CartaPorteMercanciasModel MapingEntitiesToModel(this CartaPorteMercancias cartaPorteMercancia)
        {
            CartaPorteMercanciasModel MapComprobanteModel = new CartaPorteMercanciasModel();
            try
            {
                // AutoMapper copies properties with matching names, and model members with no
                // counterpart keep their initial values because this configuration is never
                // validated. MapingIEnumerableEntitiesToModel declares the same map separately, so
                // a custom rule added here must be repeated there.
                var config = new MapperConfiguration(cfg => cfg.CreateMap<CartaPorteMercancias, CartaPorteMercanciasModel>());
                var mapper = config.CreateMapper();
                // Map creates a new model that replaces the one made above, so that earlier empty
                // instance is returned only when configuration or mapping throws.
                MapComprobanteModel = mapper.Map<CartaPorteMercancias, CartaPorteMercanciasModel>(cartaPorteMercancia);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Carta Porte | Mercancias | " + ex.Message, TipoLog.LOG_INFO);
            }
            return MapComprobanteModel;
        }
        /// <summary>
        /// Metodo para mapear Model CartaPorte Model
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static CartaPorteMercancias MapingModelToEntities(this CartaPorteMercanciasModel  model)
        {
            CartaPorteMercancias MapComprobante = new CartaPorteMercancias();
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<CartaPorteMercanciasModel,CartaPorteMercancias> ());
                var mapper = config.CreateMapper();
                MapComprobante = mapper.Map<CartaPorteMercanciasModel, CartaPorteMercancias>(model);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Carta Porte| Mercancias | " + ex.Message, TipoLog.LOG_INFO);
            }
            return MapComprobante;
        }
        /// <summary>
        /// Metodo para mapear IEnumerable Model src.CartaPorte.src.Model
        /// </summary>
        /// <param name="entidad"></param>
        /// <returns></returns>
        public static IEnumerable<CartaPorteMercanciasModel> MapingIEnumerableEntitiesToModel(this IEnumerable<CartaPorteMercancias> entidad)
        {
            // Stays null when configuration or mapping throws, so callers must handle null as well
            // as an empty sequence.
            IEnumerable<CartaPorteMercanciasModel> CartaPorteModel = null;
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<CartaPorteMercancias,	CartaPorteMercanciasModel>());
                var mapper = config.CreateMapper();
                CartaPorteModel = mapper.Map<IEnumerable<CartaPorteMercanciasModel>>(entidad);
            }
             catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Carta Porte | Mercancias | " + ex.Message, TipoLog.LOG_INFO);
            }
            return CartaPorteModel;
        }
    }
}
