/*
 * Converts individual goods items of a Carta Porte between the parsed CFDI node, the
 * CartaPorteMercanciasMercancia entity and its model. The CFDI-to-entity path reads sixteen values
 * through the node's getters in a fixed order, converting the kilogram weight to text, and then
 * records the origin type, UUID and two GUID keys passed in. The entity and model paths use
 * AutoMapper maps built inside each call. Every method catches exceptions, logs them and returns
 * its current result, so a failure shows up as missing fields or a null collection instead of an
 * error.
 */
using AutoMapper;
using CFDI.src.Complementos.Carta_Porte;
using Common.Loggin;
using Common.src.Entidades.Carta_Porte.Mercancias.Mercancia;
using Common.src.Enum;
using Common.src.Model.Carta_Porte;
using System;
using System.Collections.Generic;


namespace Negocio.src.Mapping.CFDIApi.Carta_Porte.Mercancias
{
    public static class CartaPorteMercanciasMercanciaExtension
    {
        /// <summary>
        /// Metodo para mapear Modelo CFDI a CartaPorte
        /// </summary>
        /// <param name="cfdi"></param>
        /// <returns></returns>
        public static CartaPorteMercanciasMercancia MapingCFDIToModel(this CartaPorteMercanciasMercanciaCFDI cartaPorteMercanciasCFDI, TipoProcedencia TipoProcedencia, string uuid, string IdGuidComprobante, string IdGuidCartaPorteMercancias)
        {
            // Created before the try so the fields set before any failure survive in the returned
            // entity.
            CartaPorteMercanciasMercancia MapComprobanteCFDI = new CartaPorteMercanciasMercancia();
            try
            {
                // Order matters because one try covers all assignments: if getDimensiones()
                // throws, the six fields above it are set and everything from MaterialPeligroso to
                // the GUID keys is left unset.
                MapComprobanteCFDI.BienesTransp = cartaPorteMercanciasCFDI.getBienesTransp();
                MapComprobanteCFDI.ClaveSTCC = cartaPorteMercanciasCFDI.getClaveSTCC();
                MapComprobanteCFDI.Descripcion = cartaPorteMercanciasCFDI.getDescripcion();
                MapComprobanteCFDI.Cantidad = cartaPorteMercanciasCFDI.getCantidad();
                MapComprobanteCFDI.ClaveUnidad = cartaPorteMercanciasCFDI.getClaveUnidad();
                MapComprobanteCFDI.Unidad = cartaPorteMercanciasCFDI.getUnidad();
                MapComprobanteCFDI.Dimensiones = cartaPorteMercanciasCFDI.getDimensiones();
                MapComprobanteCFDI.MaterialPeligroso = cartaPorteMercanciasCFDI.getMaterialPeligroso();
                MapComprobanteCFDI.CveMaterialPeligroso = cartaPorteMercanciasCFDI.getCveMaterialPeligroso();
                MapComprobanteCFDI.Embalaje = cartaPorteMercanciasCFDI.getEmbalaje();
                MapComprobanteCFDI.DescripEmbalaje = cartaPorteMercanciasCFDI.getDescripEmbalaje();
                // The entity holds this weight as text, so the getter's value is converted with
                // its own ToString(). A null reference here would throw and leave every later
                // field unset.
                MapComprobanteCFDI.PesoEnKg = cartaPorteMercanciasCFDI.getPesoEnKg().ToString();
                MapComprobanteCFDI.ValorMercancia = cartaPorteMercanciasCFDI.getValorMercancia();
                MapComprobanteCFDI.Moneda = cartaPorteMercanciasCFDI.getMoneda();
                MapComprobanteCFDI.FraccionArancelaria = cartaPorteMercanciasCFDI.getFraccionArancelaria();
                MapComprobanteCFDI.UUIDComercioExt = cartaPorteMercanciasCFDI.getUUIDComercioExt();
                MapComprobanteCFDI.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                MapComprobanteCFDI.UUID = uuid;
                // The fourth argument, named IdGuidComprobante, is stored as
                // IdGuidCartaPorteMercancias and the fifth as IdGuidCartaPorteMercanciasMercancia,
                // so the caller must pass the keys in that order.
                MapComprobanteCFDI.IdGuidCartaPorteMercancias = IdGuidComprobante;
                MapComprobanteCFDI.IdGuidCartaPorteMercanciasMercancia = IdGuidCartaPorteMercancias;
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Carta Porte Mercancias | " + ex.Message, TipoLog.LOG_INFO);
            }

            return MapComprobanteCFDI;
        }
        /// <summary>
        /// Metodo para mapear entidades CartaPorte Model
        /// </summary>
        /// <param name="cfdi"></param>
        /// <returns></returns>
        public static CartaPorteMercanciasMercanciaModel MapingEntitiesToModel(this CartaPorteMercanciasMercancia cartaPorteMercancia)
        {
            CartaPorteMercanciasMercanciaModel MapComprobanteModel = new CartaPorteMercanciasMercanciaModel();
            try
            {
                // Properties are matched by name only. The same map is repeated in
                // MapingIEnumerableEntitiesToModel, so changes to it must be made in both places.
                var config = new MapperConfiguration(cfg => cfg.CreateMap<CartaPorteMercanciasMercancia, CartaPorteMercanciasMercanciaModel>());
                var mapper = config.CreateMapper();
                // The new model from Map replaces the empty one above, which survives only when
                // mapping throws.
                MapComprobanteModel = mapper.Map<CartaPorteMercanciasMercancia, CartaPorteMercanciasMercanciaModel>(cartaPorteMercancia);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Carta Porte Mercancia | " + ex.Message, TipoLog.LOG_INFO);
            }
            return MapComprobanteModel;
        }
        /// <summary>
        /// Metodo para mapear Model CartaPorte Model
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static CartaPorteMercanciasMercancia MapingModelToEntities(this CartaPorteMercanciasMercanciaModel model)
        {
            CartaPorteMercanciasMercancia MapComprobante = new CartaPorteMercanciasMercancia();
            try
            {
                // A model member whose name differs from the entity's is not copied and leaves
                // that entity field at its default, because the configuration is not validated.
                var config = new MapperConfiguration(cfg => cfg.CreateMap<CartaPorteMercanciasMercanciaModel, CartaPorteMercanciasMercancia>());
                var mapper = config.CreateMapper();
                MapComprobante = mapper.Map<CartaPorteMercanciasMercanciaModel, CartaPorteMercanciasMercancia>(model);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Carta Porte | " + ex.Message, TipoLog.LOG_INFO);
            }
            return MapComprobante;
        }
        /// <summary>
        /// Metodo para mapear IEnumerable Model src.CartaPorte.src.Model
        /// </summary>
        /// <param name="entidad"></param>
        /// <returns></returns>
        public static IEnumerable<CartaPorteMercanciasMercanciaModel> MapingIEnumerableEntitiesToModel(this IEnumerable<CartaPorteMercanciasMercancia> entidad)
        {
            // Null is returned when configuration or mapping fails, after the error is logged.
            IEnumerable<CartaPorteMercanciasMercanciaModel> CartaPorteModel = null;
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<CartaPorteMercanciasMercancia, CartaPorteMercanciasMercanciaModel>());
                var mapper = config.CreateMapper();
                // Only the element map is declared, and AutoMapper maps the sequence by applying
                // it to each item.
                CartaPorteModel = mapper.Map<IEnumerable<CartaPorteMercanciasMercanciaModel>>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Carta Porte Mercancia | " + ex.Message, TipoLog.LOG_INFO);
            }
            return CartaPorteModel;
        }
    }
}
