/*
 * Converts invoice records between the CFDI_SAT entity, the CFDISatModel model and the
 * ComprobanteModel model through AutoMapper extension methods. Each method builds its own
 * MapperConfiguration on every call. It maps explicitly the members whose names differ between the
 * types and lets AutoMapper copy the remaining same-named members by convention. The
 * entity-to-model and model-to-entity conversions mirror each other, and the
 * CFDISatModel-to-ComprobanteModel rules appear in both a single and a collection form. No state
 * is shared between calls; an exception is caught, its message logged, and a fallback value
 * returned instead of rethrowing.
 */
using AutoMapper;
using Common.Loggin;
using Common.src.Constants;
using Common.src.Entidades;
using Common.src.Enum;
using Common.src.Model;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mappers
{
    /// <summary>
    /// Stateless extension holder; callers invoke the methods directly on instances, for example
    /// entity.MapingEntitiesToModel(), with no setup or call order required.
    /// </summary>
    public static class CFDI_SATExtension
    {
        /// <summary>
        /// Mapea las propiedades de una Entidad de tipo CFDI_SAT al modelo CFDISatModel
        /// </summary>
        /// <param name="cfdiLocal"></param>
        /// <returns>Objeto CFDI SatModel</returns>
        public static CFDISatModel MapingEntitiesToModel(this CFDI_SAT cfdiLocal)
        {
            // Stays null when configuration or mapping throws, so callers must check for null
            // before using the result.
            CFDISatModel cfdisatmodel = null;
            try
            {
                // Only the two RFC members need explicit rules because their names differ by an
                // underscore; for example an entity with RFC_Emisor "ABC" and RFC_Receptor "XYZ"
                // yields a model with RFCEmisor "ABC" and RFCReceptor "XYZ", while members named
                // alike on both types are copied as they are.
                var config = new MapperConfiguration(cfg =>
                                          cfg.CreateMap<CFDI_SAT, CFDISatModel>().
                                          ForMember(rfcEmisor => rfcEmisor.RFCEmisor, opts =>
                                                        opts.MapFrom(rfc_emisor => rfc_emisor.RFC_Emisor)).
                                          ForMember(rfcReceptor => rfcReceptor.RFCReceptor, opts =>
                                                        opts.MapFrom(rfc_receptor => rfc_receptor.RFC_Receptor)));
                IMapper mapper = config.CreateMapper();
                cfdisatmodel = mapper.Map<CFDI_SAT, CFDISatModel>(cfdiLocal);
            }
        
            catch (Exception ex)
            {
                // Only the exception message is written; the stack trace is not logged and
                // execution continues to the return with a null result.
                LoggerService.LogError("Error en mapear CFDI_SATExtension | " + ex.Message, TipoLog.LOG_INFO);
            }
            return cfdisatmodel;
        }

        /// <summary>
        /// Mapea las propiedades de CFDISatModel a la entidad CFDI_SAT
        /// </summary>
        /// <param name="comprobanModel"></param>
        /// <returns></returns>
        public static CFDI_SAT MapingModelToEntities(this CFDISatModel comprobanModel)
        {
            // Unlike the entity-to-model method, this starts from an empty entity, so a failed map
            // returns a default-constructed CFDI_SAT rather than null.
            CFDI_SAT cfdiSat = new CFDI_SAT();

            try
            {
                // Mirror of the entity-to-model configuration: RFCEmisor and RFCReceptor are
                // routed back to RFC_Emisor and RFC_Receptor, so both maps must be kept in step
                // when a property is added or renamed.
                var config = new MapperConfiguration(cfg =>
                                            cfg.CreateMap<CFDISatModel, CFDI_SAT>().
                                            ForMember(rfcEmisor => rfcEmisor.RFC_Emisor, opts =>
                                                            opts.MapFrom(rfc_emisor => rfc_emisor.RFCEmisor)).
                                            ForMember(rfcReceptor => rfcReceptor.RFC_Receptor, opts =>
                                                            opts.MapFrom(rfc_receptor => rfc_receptor.RFCReceptor)));
                IMapper mapper = config.CreateMapper();
                // Replaces the pre-created entity with the instance AutoMapper produces; the
                // initial object is returned only if this call throws.
                cfdiSat = mapper.Map<CFDISatModel, CFDI_SAT>(comprobanModel);
            }

            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear CFDI_SATExtension | " + ex.Message, TipoLog.LOG_INFO);
            }
            return cfdiSat;
        }


        /// <summary>
        /// Devuelve una entidad CFDI_SAT nueva para un objeto Comprobante; no copia ninguna propiedad
        /// </summary>
        /// <param name="comprobantecfdi"></param>
        /// <returns></returns>
        public static CFDI_SAT Maping(this CFDI.src.Comprobante comprobantecfdi)
        {
            CFDI_SAT cfdiSat = new CFDI_SAT();

            try
            {
            }

            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear CFDI_SATExtension | " + ex.Message, TipoLog.LOG_INFO);
            }
            return cfdiSat;
        }

        /// <summary>
        /// Obtiene un IEnumerable de tipo CFDISatModel a partir de un IEnumerable de entidades cfdi_sat
        /// </summary>
        /// <param name="cfdiSat"></param>
        /// <returns></returns>
        public static IEnumerable<CFDISatModel> MapingIEnumerableEntitiesToModel(this IEnumerable<CFDI_SAT> cfdiSat)
        {
            // Null is the failure result here; on success the map yields one model per entity, in
            // source order.
            IEnumerable<CFDISatModel> cfdisatmodel = null;
            try
            {
                // Same rules as MapingEntitiesToModel; AutoMapper applies this element map to each
                // item when the collection type is requested.
                var config = new MapperConfiguration(cfg =>
                                   cfg.CreateMap<CFDI_SAT, CFDISatModel>().
                                  ForMember(rfcEmisor => rfcEmisor.RFCEmisor, opts =>
                                                opts.MapFrom(rfc_emisor => rfc_emisor.RFC_Emisor)).
                                  ForMember(rfcReceptor => rfcReceptor.RFCReceptor, opts =>
                                                opts.MapFrom(rfc_receptor => rfc_receptor.RFC_Receptor)));
                IMapper mapper = config.CreateMapper();
                cfdisatmodel = mapper.Map<IEnumerable<CFDISatModel>>(cfdiSat);
                // Clears only the local parameter reference; the caller's sequence is untouched.
                cfdiSat = null;
            }

            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear MapingIEnumerableEntitiesToModel | " + ex.Message, TipoLog.LOG_INFO);
            }
            return cfdisatmodel;
        }

        /// <summary>
        /// Recibe una lista de atributos del SAT y los mapea a una lista de la entidad ComprobanteModel para el objeto Razonador
        /// </summary>
        /// <param name="cfdiSatModel"></param>
        /// <returns></returns>
        public static IEnumerable<ComprobanteModel> MapingIEnumerableSatModelToComprobanteModel(this IEnumerable<CFDISatModel> cfdiSatModel)
        {
            IEnumerable<ComprobanteModel> cfdisatmodel = null;
            try
            {
                // ForPath writes into nested destination members: RFCEmisor and RazonSocialEmisor
                // go to Emisor.RFC and Emisor.Nombre, and the receptor pair goes to Receptor.RFC
                // and Receptor.Nombre. FechaCertificacion and TipoComprobante need explicit rules
                // because the destination names are FechaCertificado and Tipo, while
                // FechaCancelacion, PacCertificador and Status share names on both sides.
                var config = new MapperConfiguration(cfg =>
                                   cfg.CreateMap<CFDISatModel, ComprobanteModel>().
                                   ForPath(dest => dest.Emisor.RFC, opt => opt.MapFrom(source => source.RFCEmisor)).
                                   ForPath(dest => dest.Emisor.Nombre, opt => opt.MapFrom(source => source.RazonSocialEmisor)).
                                   ForPath(dest => dest.Receptor.RFC, opt => opt.MapFrom(source => source.RFCReceptor)).
                                   ForPath(dest => dest.Receptor.Nombre, opt => opt.MapFrom(source => source.RazonSocialReceptor)).
                                   ForPath(dest => dest.FechaCancelacion, opt => opt.MapFrom(source => source.FechaCancelacion)).
                                   ForPath(dest => dest.PacCertificador, opt => opt.MapFrom(source => source.PacCertificador)).
                                   ForPath(dest => dest.Status, opt => opt.MapFrom(source => source.Status)).
                                   ForPath(dest => dest.FechaCertificado, opt => opt.MapFrom(source => source.FechaCertificacion)).
                                   ForPath(dest => dest.Tipo, opt => opt.MapFrom(source => source.TipoComprobante))
                                   );
                IMapper mapper = config.CreateMapper();
                // Each CFDISatModel becomes one ComprobanteModel; for example a model with
                // RFCEmisor "ABC" and RazonSocialEmisor "Uno" gives an item whose Emisor.RFC is
                // "ABC" and Emisor.Nombre is "Uno".
                cfdisatmodel = mapper.Map<IEnumerable<ComprobanteModel>>(cfdiSatModel);
            }

            catch (Exception ex)
            {
                // On failure the result stays null rather than becoming a partially filled
                // sequence.
                LoggerService.LogError("Error en mapear IEnumerable<ComprobanteModel> del Reporteador | " + ex.Message, TipoLog.LOG_INFO);
            }
            return cfdisatmodel;
        }

        /// <summary>
        /// Recibe un modelo de tipo CFDiSatModel y lo mapea a Model de tipo Comprobante
        /// </summary>
        /// <param name="cfdiSatModel"></param>
        /// <returns></returns>
        public static ComprobanteModel MapingSatModelToComprobanteModel(this CFDISatModel cfdiSatModel)
        {
            ComprobanteModel cfdisatmodel = null;
            try
            {
                // Must stay identical to the configuration in the collection version so that
                // single and bulk conversions produce the same ComprobanteModel.
                var config = new MapperConfiguration(cfg =>
                                   cfg.CreateMap<CFDISatModel, ComprobanteModel>().
                                   ForPath(dest => dest.Emisor.RFC, opt => opt.MapFrom(source => source.RFCEmisor)).
                                   ForPath(dest => dest.Emisor.Nombre, opt => opt.MapFrom(source => source.RazonSocialEmisor)).
                                   ForPath(dest => dest.Receptor.RFC, opt => opt.MapFrom(source => source.RFCReceptor)).
                                   ForPath(dest => dest.Receptor.Nombre, opt => opt.MapFrom(source => source.RazonSocialReceptor)).
                                   ForPath(dest => dest.FechaCancelacion, opt => opt.MapFrom(source => source.FechaCancelacion)).
                                   ForPath(dest => dest.PacCertificador, opt => opt.MapFrom(source => source.PacCertificador)).
                                   ForPath(dest => dest.Status, opt => opt.MapFrom(source => source.Status)).
                                   ForPath(dest => dest.FechaCertificado, opt => opt.MapFrom(source => source.FechaCertificacion)).
                                   ForPath(dest => dest.Tipo, opt => opt.MapFrom(source => source.TipoComprobante))                                   
                                   );
                IMapper mapper = config.CreateMapper();
                // Maps one object with the same rules; if configuration or mapping throws, null is
                // returned.
                cfdisatmodel = mapper.Map<ComprobanteModel>(cfdiSatModel);
            }

            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear ComprobanteModel del Reporteador | " + ex.Message, TipoLog.LOG_INFO);
            }
            // Callers get null on failure, matching the collection variant.
            return cfdisatmodel;
        }
    }
}
