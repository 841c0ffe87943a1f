/*
 * Converts the Detalle Mercancia part of a Carta Porte goods item, its weight figures and piece
 * count, between the parsed CFDI node, the MercanciaDetalleMercancia entity and its model. From
 * the CFDI side the values are read one by one through getters and then tagged with the origin
 * type, UUID and two GUID keys supplied by the caller. The entity-model directions use AutoMapper,
 * configured from scratch within each call. Any exception is logged under a "Detalle" path and
 * swallowed, so callers get a partly filled or empty object, or null from the collection method.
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
   public static class CartaPorteMercanciasMercanciaDetalleExtension
    {
        /// <summary>
        /// As in the other mappers here, the fourth argument fills IdGuidMercanciasMercancia and
        /// the fifth fills IdGuidMercanciaDetalle, whatever their parameter names say.
        /// </summary>
        public static MercanciaDetalleMercancia MapingCFDIToModel(this CartaPorteMercanciaDetalleMercanciaCFDI cartaPorteMercanciasCFDI, TipoProcedencia TipoProcedencia, string uuid, string IdGuidComprobante, string IdGuidCartaPorteMercancias)
        {
            MercanciaDetalleMercancia MapComprobanteCFDI = new MercanciaDetalleMercancia();
            try
            {
                // Weights are copied exactly as the getters return them, with no check that
                // PesoBruto equals PesoNeto plus PesoTara. If getPesoTara() throws, only PesoBruto
                // and PesoNeto are kept.
                MapComprobanteCFDI.PesoBruto = cartaPorteMercanciasCFDI.getPesoBruto();
                MapComprobanteCFDI.PesoNeto = cartaPorteMercanciasCFDI.getPesoNeto();
                MapComprobanteCFDI.PesoTara = cartaPorteMercanciasCFDI.getPesoTara();
                MapComprobanteCFDI.UnidadPesoMerc = cartaPorteMercanciasCFDI.getUnidadPesoMerc();
                MapComprobanteCFDI.NumPiezas = cartaPorteMercanciasCFDI.getNumPiezas();
                //Guids
                MapComprobanteCFDI.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                MapComprobanteCFDI.UUID = uuid;
                MapComprobanteCFDI.IdGuidMercanciasMercancia = IdGuidComprobante;
                MapComprobanteCFDI.IdGuidMercanciaDetalle = IdGuidCartaPorteMercancias;
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Carta Porte | Mercancias | Mercancia | Detalle Mercancia| " + ex.Message, TipoLog.LOG_INFO);
            }
            return MapComprobanteCFDI;
        }
        /// <summary>
        /// Metodo para mapear entidades CartaPorte Model
        /// </summary>
        /// <param name="cfdi"></param>
        /// <returns></returns>
        public static MercanciaDetalleMercanciaModel MapingEntitiesToModel(this MercanciaDetalleMercancia cartaPorteMercancia)
        {
            MercanciaDetalleMercanciaModel MapComprobanteModel = new MercanciaDetalleMercanciaModel();
            try
            {
                // The configuration is built per call, so a member rule added here does not reach
                // MapingIEnumerableEntitiesToModel, which declares its own copy of this map.
                var config = new MapperConfiguration(cfg => cfg.CreateMap<MercanciaDetalleMercancia, MercanciaDetalleMercanciaModel>());
                var mapper = config.CreateMapper();
                // Returns a new model from AutoMapper, and the empty instance above is returned
                // only on failure.
                MapComprobanteModel = mapper.Map<MercanciaDetalleMercancia, MercanciaDetalleMercanciaModel>(cartaPorteMercancia);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Carta Porte | Mercancias | Mercancia | Detalle | " + ex.Message, TipoLog.LOG_INFO);
            }
            return MapComprobanteModel;
        }
        /// <summary>
        /// Metodo para mapear Model CartaPorte Model
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static MercanciaDetalleMercancia MapingModelToEntities(this MercanciaDetalleMercanciaModel model)
        {
            MercanciaDetalleMercancia MapComprobante = new MercanciaDetalleMercancia();
            try
            {
                // Properties are matched by name, so entity members absent from the model keep the
                // values given by the entity's constructor.
                var config = new MapperConfiguration(cfg => cfg.CreateMap<MercanciaDetalleMercanciaModel, MercanciaDetalleMercancia>());
                var mapper = config.CreateMapper();
                MapComprobante = mapper.Map<MercanciaDetalleMercanciaModel, MercanciaDetalleMercancia>(model);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Carta Porte | Mercancias | Mercancia | Detalle | " + ex.Message, TipoLog.LOG_INFO);
            }
            return MapComprobante;
        }
        /// <summary>
        /// Metodo para mapear IEnumerable Model src.CartaPorte.src.Model
        /// </summary>
        /// <param name="entidad"></param>
        /// <returns></returns>
        public static IEnumerable<MercanciaDetalleMercanciaModel> MapingIEnumerableEntitiesToModel(this IEnumerable<MercanciaDetalleMercancia> entidad)
        {
            // Left null if mapping fails; otherwise AutoMapper applies the element map to each
            // item of the sequence.
            IEnumerable<MercanciaDetalleMercanciaModel> CartaPorteModel = null;
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<MercanciaDetalleMercancia, MercanciaDetalleMercanciaModel>());
                var mapper = config.CreateMapper();
                CartaPorteModel = mapper.Map<IEnumerable<MercanciaDetalleMercanciaModel>>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Carta Porte | Mercancias | Mercancia | Detalle | " + ex.Message, TipoLog.LOG_INFO);
            }
            return CartaPorteModel;
        }
    }
}
