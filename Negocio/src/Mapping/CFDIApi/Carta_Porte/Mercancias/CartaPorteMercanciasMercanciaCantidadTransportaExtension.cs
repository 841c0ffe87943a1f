/*
 * Converts the Cantidad Transporta entries of a Carta Porte goods item between the parsed CFDI
 * node, the MercanciaCantidadTransporta entity and its model. The CFDI-to-entity path copies the
 * quantity, transport keys and origin and destination IDs by hand, then sets the origin type, UUID
 * and two GUID keys from its arguments. The other paths rely on AutoMapper, with a private
 * configuration built in each call. Failures never propagate: each method logs the exception and
 * returns what it had built, or null for the collection method.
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
   public static class CartaPorteMercanciasMercanciaCantidadTransportaExtension
    {
        /// <summary>
        /// The fourth argument is written to IdGuidMercanciasMercancia and the fifth, named
        /// IdGuidCartaPorteMercancias, to IdGuidMercanciaCantidadTransporta, so argument order, not
        /// parameter names, decides which stored key each value lands in.
        /// </summary>
        public static MercanciaCantidadTransporta MapingCFDIToModel(this CartaPorteMercanciaCantidadTransportaCFDI cartaPorteMercanciasCFDI, TipoProcedencia TipoProcedencia, string uuid, string IdGuidComprobante, string IdGuidCartaPorteMercancias)
        {
            MercanciaCantidadTransporta MapComprobanteCFDI = new MercanciaCantidadTransporta();
            try
            {
                // A getter that throws stops the rest: if getCvesTransporte() fails, only Cantidad
                // is set and the returned entity has no origin type, UUID or keys.
                MapComprobanteCFDI.Cantidad = cartaPorteMercanciasCFDI.getCantidad();
                MapComprobanteCFDI.CvesTransporte = cartaPorteMercanciasCFDI.getCvesTransporte();
                MapComprobanteCFDI.IDDestino = cartaPorteMercanciasCFDI.getIDDestino();
                MapComprobanteCFDI.IDOrigen = cartaPorteMercanciasCFDI.getIDOrigen();
                //Guids
                MapComprobanteCFDI.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                MapComprobanteCFDI.UUID = uuid;
                MapComprobanteCFDI.IdGuidMercanciasMercancia = IdGuidComprobante;
                MapComprobanteCFDI.IdGuidMercanciaCantidadTransporta = IdGuidCartaPorteMercancias;
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Carta Porte | Mercancias | Mercancia | Cantidad Transporta| " + ex.Message, TipoLog.LOG_INFO);
            }
            return MapComprobanteCFDI;
        }
        /// <summary>
        /// Metodo para mapear entidades CartaPorte Model
        /// </summary>
        /// <param name="cfdi"></param>
        /// <returns></returns>
        public static MercanciaCantidadTransportaModel MapingEntitiesToModel(this MercanciaCantidadTransporta cartaPorteMercancia)
        {
            MercanciaCantidadTransportaModel MapComprobanteModel = new MercanciaCantidadTransportaModel();
            try
            {
                // Same-named properties are copied. This map is declared again in
                // MapingIEnumerableEntitiesToModel, so any custom member rule must be added in
                // both.
                var config = new MapperConfiguration(cfg => cfg.CreateMap<MercanciaCantidadTransporta, MercanciaCantidadTransportaModel>());
                var mapper = config.CreateMapper();
                // The mapped result replaces the empty model created above, which is returned only
                // if mapping throws.
                MapComprobanteModel = mapper.Map<MercanciaCantidadTransporta, MercanciaCantidadTransportaModel>(cartaPorteMercancia);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Carta Porte | Mercancias | Mercancia | Cantidad Transporta | " + ex.Message, TipoLog.LOG_INFO);
            }
            return MapComprobanteModel;
        }
        /// <summary>
        /// Metodo para mapear Model CartaPorte Model
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static MercanciaCantidadTransporta MapingModelToEntities(this MercanciaCantidadTransportaModel model)
        {
            MercanciaCantidadTransporta MapComprobante = new MercanciaCantidadTransporta();
            try
            {
                // The reverse map copies the UUID and GUID keys back only where the model exposes
                // properties with the same names.
                var config = new MapperConfiguration(cfg => cfg.CreateMap<MercanciaCantidadTransportaModel, MercanciaCantidadTransporta >());
                var mapper = config.CreateMapper();
                MapComprobante = mapper.Map<MercanciaCantidadTransportaModel, MercanciaCantidadTransporta>(model);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Carta Porte | Mercancias | Mercancia | Cantidad Transporta | " + ex.Message, TipoLog.LOG_INFO);
            }
            return MapComprobante;
        }
        /// <summary>
        /// Metodo para mapear IEnumerable Model src.CartaPorte.src.Model
        /// </summary>
        /// <param name="entidad"></param>
        /// <returns></returns>
        public static IEnumerable<MercanciaCantidadTransportaModel> MapingIEnumerableEntitiesToModel(this IEnumerable<MercanciaCantidadTransporta> entidad)
        {
            // A null return means configuration or mapping failed and the error was logged.
            IEnumerable<MercanciaCantidadTransportaModel> CartaPorteModel = null;
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<MercanciaCantidadTransporta, MercanciaCantidadTransportaModel>());
                var mapper = config.CreateMapper();
                CartaPorteModel = mapper.Map<IEnumerable<MercanciaCantidadTransportaModel>>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Carta Porte | Mercancias | Mercancia | Cantidad Transporta | " + ex.Message, TipoLog.LOG_INFO);
            }
            return CartaPorteModel;
        }
    }
}
