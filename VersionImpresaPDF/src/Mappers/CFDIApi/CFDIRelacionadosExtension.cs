/*
 * Converts CFDIRelacionados groups, a relation type together with its related documents, between
 * the parsed CFDI API node, the PDF model and the persistence entity. The API mappers read the
 * relation type through a getter. The V40 variant also takes the group UUID from the first related
 * item and hands the child list to CFDIRelacionadoExtension.MapingIEnumerableCFDIToModel. The
 * model, entity and list conversions rebuild an AutoMapper configuration on each call and copy
 * same-named properties. Every method logs and swallows exceptions and returns what was filled
 * before the failure, or null for the list mapper.
 */
using Common.src.Model;
using Common.src.Entidades;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VersionImpresaPDF.src.Mappers.CFDIApi
{
    public class CFDIRelacionadosExtension
    {
        /// <summary>
        /// convirte el objetos CFDIRelacionados de api a entidad
        /// </summary>
        /// <param name="cfdiRelacionadosCFDI"></param>
        /// <returns></returns>
        public static CFDIRelacionados MapingCFDIToModel(CFDI.src.CFDIRelacionados cfdiRelacionadosCFDI, string IdGuidRelacionados, Common.src.Enum.TipoProcedencia TipoProcedencia, string uuid)
        {
            // Returns the entity despite the method's name. TipoRelacion is read first, so a null
            // node leaves all four fields unset and the empty entity is returned.
            CFDIRelacionados relacionados = new CFDIRelacionados();
            try
            {
                relacionados.TipoRelacion = cfdiRelacionadosCFDI.getTipoRelacion();
                relacionados.IdGuidRelacionados = IdGuidRelacionados;
                relacionados.Procedencia = Common.src.Enum.ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                relacionados.UUID = uuid;
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear CFDIRelacionados | " + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return relacionados;
        }

        /// <summary>
        /// convirte el objetos CFDIRelacionados de api a model
        /// </summary>
        /// <param name="cfdiRelacionadosCFDI"></param>
        /// <returns></returns>
        public static CFDIRelacionadosModel MapingCFDIToModel(CFDI.src.CFDIRelacionados cfdiRelacionadosCFDI)
        {
            CFDIRelacionadosModel relacionados = new CFDIRelacionadosModel();
            try
            {
                // Copies only the relation type. The group UUID and child list stay empty, which
                // separates this overload from the V40 variant below.
                relacionados.TipoRelacion = cfdiRelacionadosCFDI.getTipoRelacion();
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear CFDIRelacionados | " + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return relacionados;
        }

        /// <summary>
        /// convirte el objetos CFDIRelacionados de api a model
        /// </summary>
        /// <param name="cfdiRelacionadosCFDI"></param>
        /// <returns></returns>
        public static CFDIRelacionadosModel MapingCFDIToModelV40(CFDI.src.CFDIRelacionados cfdiRelacionadosCFDI)
        {
            CFDIRelacionadosModel relacionados = new CFDIRelacionadosModel();
            try
            {
                // The list is only dereferenced in Any(), so a null list fails after TipoRelacion
                // has been copied. In that case UUID and the children stay unset.
                var lista = cfdiRelacionadosCFDI.getCFDIRelacionado();
                relacionados.TipoRelacion = cfdiRelacionadosCFDI.getTipoRelacion();
                // An empty list leaves UUID unset; TipoRelacion and children are still mapped.
                if (lista.Any())
                {
                    // The group UUID is the related UUID of the first item only. For a group with
                    // three related documents, UUID holds the first one's value and the other two
                    // add nothing.
                    var uuid = lista[0].getUUIDRelacionado();
                    relacionados.UUID = uuid.getUUIDMayusculas();
                }
                // Children come from the listCFDIRelacionado member, not from the list read above.
                // The child mapper returns null when it fails, so CFDIRelacionado can be null even
                // when TipoRelacion and UUID mapped.
                relacionados.CFDIRelacionado = CFDIRelacionadoExtension.MapingIEnumerableCFDIToModel(cfdiRelacionadosCFDI.listCFDIRelacionado);

            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear CFDIRelacionados | " + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return relacionados;
        }

        /// <summary>
        /// convirte el objetos CFDIRelacionados de model a entidad
        /// </summary>
        /// <param name="cfdiRelacionadosModel"></param>
        /// <returns></returns>
        public static CFDIRelacionados MapingModelToEntities(CFDIRelacionadosModel cfdiRelacionadosModel)
        {
            CFDIRelacionados DatosComprobante = new CFDIRelacionados();
            try
            {
                // Same-named properties are copied from model to entity with a configuration built
                // per call. On failure the new empty entity is returned.
                var config = new AutoMapper.MapperConfiguration(cfg => cfg.CreateMap<CFDIRelacionadosModel, CFDIRelacionados>());
                var mapper = config.CreateMapper();
                DatosComprobante = mapper.Map<CFDIRelacionadosModel, CFDIRelacionados>(cfdiRelacionadosModel);
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear CFDIRelacionados | " + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return DatosComprobante;
        }

        /// <summary>
        /// convirte el objetos CFDIRelacionados de entidad a model
        /// </summary>
        /// <param name="cfdiRelacionados"></param>
        /// <returns></returns>
        public static CFDIRelacionadosModel MapingEntitiesToModel(CFDIRelacionados cfdiRelacionados)
        {
            CFDIRelacionadosModel DatosComprobante = new CFDIRelacionadosModel();
            try
            {
                // Copies in the reverse direction, entity to model. A failure yields an empty
                // model rather than null.
                var config = new AutoMapper.MapperConfiguration(cfg => cfg.CreateMap<CFDIRelacionados, CFDIRelacionadosModel>());
                var mapper = config.CreateMapper();
                DatosComprobante = mapper.Map<CFDIRelacionados, CFDIRelacionadosModel>(cfdiRelacionados);
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear CFDIRelacionados | " + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return DatosComprobante;
        }
        /// <summary>
        /// Maps a sequence of group entities to models element by element. Because the result
        /// starts as null, a failure returns null, unlike the single-item mappers.
        /// </summary>
        public static IEnumerable<CFDIRelacionadosModel> MapingIEnumerableEntitiesToModel(IEnumerable<CFDIRelacionados> cfdiRelacionados)
        {
            IEnumerable<CFDIRelacionadosModel> DatosComprobante = null;
            try
            {
                var config = new AutoMapper.MapperConfiguration(cfg => cfg.CreateMap<CFDIRelacionados, CFDIRelacionadosModel>());
                var mapper = config.CreateMapper();
                DatosComprobante = mapper.Map<IEnumerable<CFDIRelacionadosModel>>(cfdiRelacionados);
            }
            catch (Exception e)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear CFDIRelacionados | " + e.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return DatosComprobante;
        }
    }
}
