/*
 * Converts related-invoice records between three shapes: the parsed CFDI node, the stored entity
 * and the model. The mappers that read a parsed node take the related UUID in upper case through
 * getUUIDMayusculas, and the entity overload also records the origin code, the owning invoice UUID
 * and a group Guid. The conversions between model and entity build a new AutoMapper configuration
 * on every call and copy members that share a name. When something fails, the first overload logs
 * and rethrows, the collection mapper returns null, and the others log and return the object they
 * constructed before the try.
 */
using AutoMapper;
using Common.src.Enum;
using System;
using CFDI.src;
using Common.src.Entidades;
using System.Collections.Generic;
using Common.src.Model;
using Common.Loggin;

namespace Negocio.src.Mappers.CFDIApi
{
    /// <summary>
    /// Converts related-invoice records between the parsed CFDI, the entity and the model. Every
    /// method logs errors and still returns a non-null object, except the collection mapper and
    /// the mapper to the stored entity, which passes the error on.
    /// </summary>
    public static class CFDIRelacionadoExtension
    {
        /// <summary>
        /// Builds the stored row for one related UUID of the invoice given in uuid; TipoProcedencia
        /// is turned into its numeric string code by ParseTipoProcedencia, and IdGuidRelacionados
        /// is stored as passed, so every row the caller creates with the same value shares it.
        /// </summary>
        public static Common.src.Entidades.CFDIRelacionado MapingCFDIToModel(this CFDI.src.CFDIRelacionado cfdiRelacionadoCFDI, Common.src.Enum.TipoProcedencia TipoProcedencia, String uuid, String IdGuidRelacionados)
        {
            Common.src.Entidades.CFDIRelacionado cfdiRelacionado = new Common.src.Entidades.CFDIRelacionado();
            try
            {
                // If the parsed node is null, the error is logged and passed on to the caller, so
                // no entity without its keys is returned.
                cfdiRelacionado.UUIDRelacionado = cfdiRelacionadoCFDI.getUUIDRelacionado().getUUIDMayusculas();
                cfdiRelacionado.Procedencia = Common.src.Enum.ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                cfdiRelacionado.UUID = uuid;
                cfdiRelacionado.IdGuidRelacionados = IdGuidRelacionados;
            }
            catch (Exception ex)
            {
                // The failure is written with TipoLog.LOG_INFO even though it goes through
                // LogError.
                LoggerService.LogError("Error en mapear CFDIRelacionado | " + ex.Message, TipoLog.LOG_INFO);
                // A bare throw keeps the original stack trace, so the caller sees the real source
                // of the failure and must handle it.
                throw;
            }

            return cfdiRelacionado;
        }

        /// <summary>
        /// Model-only overload: it carries just the upper-case related UUID, and any failure, a
        /// null node included, is logged and answered with an empty model instead of an exception.
        /// </summary>
        public static CFDIRelacionadoModel MapingCFDIToModel(this CFDI.src.CFDIRelacionado cfdiRelacionadoCFDI)
        {
            CFDIRelacionadoModel cfdiRelacionado = new CFDIRelacionadoModel();
            try
            {
                cfdiRelacionado.UUIDRelacionado = cfdiRelacionadoCFDI.getUUIDRelacionado().getUUIDMayusculas();
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear CFDIRelacionado | " + ex.Message, TipoLog.LOG_INFO);
            }

            return cfdiRelacionado;
        }

        public static Common.src.Entidades.CFDIRelacionado MapingModelToEntities(this CFDIRelacionadoModel comprobanModel)
        {
            Common.src.Entidades.CFDIRelacionado cfdiRelacionado = new Common.src.Entidades.CFDIRelacionado();
            try
            {
                // Only members with matching names and compatible types are copied; any other
                // member of the entity keeps its default value.
                var config = new MapperConfiguration(cfg => cfg.CreateMap<CFDIRelacionadoModel, Common.src.Entidades.CFDIRelacionado>());

                IMapper mapper = config.CreateMapper();

                cfdiRelacionado = mapper.Map<CFDIRelacionadoModel, Common.src.Entidades.CFDIRelacionado>(comprobanModel);

            }
            catch (Exception ex)
            {
                // The exception is swallowed here, so the caller gets the empty entity created
                // above, not null.
                LoggerService.LogError("Error en mapear CFDIRelacionado | " + ex.Message, TipoLog.LOG_INFO);
            }

            return cfdiRelacionado;
        }

        public static CFDIRelacionadoModel MapingEntitiesToModel(this Common.src.Entidades.CFDIRelacionado cfdiRelacionado)
        {
            CFDIRelacionadoModel cfdiRelacionadoModel = new CFDIRelacionadoModel();
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Common.src.Entidades.CFDIRelacionado, CFDIRelacionadoModel>());

                IMapper mapper = config.CreateMapper();
                // If this call throws, the empty model constructed before the try is what the
                // method returns.
                cfdiRelacionadoModel = mapper.Map<Common.src.Entidades.CFDIRelacionado, CFDIRelacionadoModel>(cfdiRelacionado);

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear CFDIRelacionado | " + ex.Message, TipoLog.LOG_INFO);
            }

            return cfdiRelacionadoModel;
        }

        /// <summary>
        /// Maps the whole sequence in one AutoMapper call; because the result starts as null, a
        /// failure yields null rather than an empty sequence.
        /// </summary>
        public static IEnumerable<CFDIRelacionadoModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Common.src.Entidades.CFDIRelacionado> cfdiRelacionados)
        {
            IEnumerable<CFDIRelacionadoModel> cfdiRelacionadoModels = null;
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Common.src.Entidades.CFDIRelacionado, CFDIRelacionadoModel>());

                IMapper mapper = config.CreateMapper();

                cfdiRelacionadoModels = mapper.Map<IEnumerable<CFDIRelacionadoModel>>(cfdiRelacionados);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear CFDIRelacionado | " + ex.Message, TipoLog.LOG_INFO);
            }

            return cfdiRelacionadoModels;
        }
    }
}
