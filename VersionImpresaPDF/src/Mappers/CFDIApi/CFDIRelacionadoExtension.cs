/*
 * Converts related-CFDI items between three shapes: the parsed CFDI API node, the PDF-layer model
 * and the persistence entity. The API-node mappers read the related UUID through getters. The
 * model, entity and list conversions build an AutoMapper configuration on each call and copy
 * properties with matching names. Failures are logged. Only the overload that stamps origin, uuid
 * and group id rethrows; the others return a fresh empty object, or null for the list mappers.
 * CFDIRelacionadosExtension.MapingCFDIToModelV40 uses the list mapper from API nodes to fill a
 * group's children.
 */
using Common.src.Entidades;
using Common.src.Model;
using AutoMapper;
using System;
using System.Collections.Generic;

namespace VersionImpresaPDF.src.Mappers.CFDIApi
{
    public class CFDIRelacionadoExtension
    {
        /// <summary>
        /// Builds the entity for one related document and tags it with the owning document's uuid,
        /// the group id IdGuidRelacionados and the origin converted from TipoProcedencia. The
        /// parameter order differs from CFDIRelacionadosExtension.MapingCFDIToModel, which takes
        /// the group id before the origin.
        /// </summary>
        public static CFDIRelacionado MapingCFDIToModel(CFDI.src.CFDIRelacionado cfdiRelacionadoCFDI, Common.src.Enum.TipoProcedencia TipoProcedencia, string uuid, string IdGuidRelacionados)
        {
            CFDIRelacionado relacionado = new CFDIRelacionado();
            try
            {
                // If the related UUID node is missing, this throws; the error is logged and passed
                // on to the caller.
                relacionado.UUIDRelacionado = cfdiRelacionadoCFDI.getUUIDRelacionado().getUUIDMayusculas();
                relacionado.Procedencia = Common.src.Enum.ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                relacionado.UUID = uuid;
                relacionado.IdGuidRelacionados = IdGuidRelacionados;
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear CFDIRelacionado | " + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
                // Rethrows with the original stack trace, so the caller sees the failure instead
                // of receiving a half-filled entity.
                throw;
            }
            return relacionado;
        }

        /// <summary>
        /// convirte el objetos CFDIRelacionado de api a Model
        /// </summary>
        /// <param name="cfdiRelacionadoCFDI"></param>
        /// <returns></returns>
        public static CFDIRelacionadoModel MapingCFDIToModel(CFDI.src.CFDIRelacionado cfdiRelacionadoCFDI)
        {
            CFDIRelacionadoModel relacionado = new CFDIRelacionadoModel();
            try
            {
                // Only the related UUID is copied. Unlike the overload above, a failure here is
                // logged and swallowed, leaving UUIDRelacionado at its default.
                relacionado.UUIDRelacionado = cfdiRelacionadoCFDI.getUUIDRelacionado().getUUIDMayusculas();
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear CFDIRelacionado | " + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return relacionado;
        }

        /// <summary>
        /// convirte el objetos CFDIRelacionado de model a entidad
        /// </summary>
        /// <param name="comprobanModel"></param>
        /// <returns></returns>
        public static CFDIRelacionado MapingModelToEntities(CFDIRelacionadoModel comprobanModel)
        {
            CFDIRelacionado DatosComprobante = new CFDIRelacionado();
            try
            {
                // A new configuration and mapper are built on every call, and properties are
                // copied by matching name from model to entity. If mapping throws, the empty
                // entity created above is returned.
                var config = new AutoMapper.MapperConfiguration(cfg => cfg.CreateMap<CFDIRelacionadoModel, CFDIRelacionado>());
                var mapper = config.CreateMapper();
                DatosComprobante = mapper.Map<CFDIRelacionadoModel, CFDIRelacionado>(comprobanModel);
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear CFDIRelacionado | " + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return DatosComprobante;
        }

        /// <summary>
        /// convirte el objetos CFDIRelacionado de entidad a model
        /// </summary>
        /// <param name="cfdiRelacionado"></param>
        /// <returns></returns>
        public static CFDIRelacionadoModel MapingEntitiesToModel(CFDIRelacionado cfdiRelacionado)
        {
            CFDIRelacionadoModel DatosComprobante = new CFDIRelacionadoModel();
            try
            {
                // The same name-matching copy runs in the reverse direction. On failure the caller
                // gets an empty model, not null.
                var config = new AutoMapper.MapperConfiguration(cfg => cfg.CreateMap<CFDIRelacionado, CFDIRelacionadoModel>());
                var mapper = config.CreateMapper();
                DatosComprobante = mapper.Map<CFDIRelacionado, CFDIRelacionadoModel>(cfdiRelacionado);
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear CFDIRelacionado | " + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return DatosComprobante;
        }

        /// <summary>
        /// convirte el objetos CFDIRelacionado de entidad a model
        /// </summary>
        /// <param name="cfdiRelacionados"></param>
        /// <returns></returns>
        public static IEnumerable<CFDIRelacionadoModel> MapingIEnumerableEntitiesToModel(IEnumerable<CFDIRelacionado> cfdiRelacionados)
        {
            // Starts as null, so a failed mapping returns null rather than an empty sequence.
            IEnumerable<CFDIRelacionadoModel> DatosComprobante = null;
            try
            {
                var config = new AutoMapper.MapperConfiguration(cfg => cfg.CreateMap<CFDIRelacionado, CFDIRelacionadoModel>());
                var mapper = config.CreateMapper();
                DatosComprobante = mapper.Map<IEnumerable<CFDIRelacionadoModel>>(cfdiRelacionados);
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear CFDIRelacionado | " + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return DatosComprobante;
        }

        /// <summary>
        /// convirte el objetos CFDIRelacionado de IEnumerable api a Model
        /// </summary>
        /// <param name="cfdiRelacionados"></param>
        /// <returns></returns>
        public static List<CFDIRelacionadoModel> MapingIEnumerableCFDIToModel(IEnumerable<CFDI.src.CFDIRelacionado> cfdiRelacionados)
        {
            List<CFDIRelacionadoModel> relacionado = null;
            try
            {
                MapperConfiguration config = new AutoMapper.MapperConfiguration(cfg =>
                {
                    // UUID comes from getUUID() and UUIDRelacionado from the related node's
                    // getValor(), not from the getUUIDMayusculas() form that the single-item
                    // mappers use.
                    cfg.CreateMap<CFDI.src.CFDIRelacionado, CFDIRelacionadoModel>()
                    .ForPath(dest => dest.UUID, opt => opt.MapFrom(source => source.getUUID()))
                    .ForPath(dest => dest.UUIDRelacionado, opt => opt.MapFrom(
                        source =>source.getUUIDRelacionado().getValor())
                    );
                });
                var mapper = config.CreateMapper();
                // Produces a List that the group mapper assigns directly to its CFDIRelacionado
                // property. A failure leaves the result null.
                relacionado = mapper.Map<List<CFDIRelacionadoModel>>(cfdiRelacionados);
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear CFDIRelacionado | " + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return relacionado;
        }
    }
}
