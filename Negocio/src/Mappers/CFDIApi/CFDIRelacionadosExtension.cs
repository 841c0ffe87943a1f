/*
 * Converts the related-invoices group between its model, its stored entity and the parsed CFDI
 * node. The model and entity conversions each build a new AutoMapper configuration on every call
 * and copy properties matched by name. The single-item conversions return an empty object when
 * mapping throws, while the collection conversion returns null. The parsed-node conversion reuses
 * the mapper from VersionImpresaPDF and then sets the owning invoice's identifier. No method takes
 * a this parameter, so they are called as plain static methods, not as extensions.
 */
using AutoMapper;
using Common.src.Enum;
using System;
using Common.src.Entidades;
using System.Collections.Generic;
using Common.src.Model;
using Common.Loggin;

namespace Negocio.src.Mappers.CFDIApi
{
    /// <summary>
    /// Converts the related-invoices group (type of relation and its keys) between the entity and
    /// the model; errors are logged like in CFDIRelacionadoExtension.
    /// </summary>
    public static class CFDIRelacionadosExtension
    {
        public static CFDIRelacionados MapingModelToEntities(CFDIRelacionadosModel cfdiRelacionadosModel)
        {
            // This default is returned only when mapping throws. A null model maps to null, which
            // replaces it.
            CFDIRelacionados cfdiRelacionados = new CFDIRelacionados();
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<CFDIRelacionadosModel, CFDIRelacionados>());

                IMapper mapper = config.CreateMapper();

                cfdiRelacionados = mapper.Map<CFDIRelacionadosModel, CFDIRelacionados>(cfdiRelacionadosModel);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear CFDIRelacionados | " + ex.Message, TipoLog.LOG_INFO);
            }

            return cfdiRelacionados;
        }

        public static CFDIRelacionadosModel MapingEntitiesToModel(CFDIRelacionados cfdiRelacionados)
        {
            CFDIRelacionadosModel cfdiRelacionadosModel = new CFDIRelacionadosModel();
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<CFDIRelacionados, CFDIRelacionadosModel>());

                IMapper mapper = config.CreateMapper();

                cfdiRelacionadosModel = mapper.Map<CFDIRelacionados, CFDIRelacionadosModel>(cfdiRelacionados);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear CFDIRelacionados | " + ex.Message, TipoLog.LOG_INFO);
            }

            return cfdiRelacionadosModel;
        }

        public static IEnumerable<CFDIRelacionadosModel> MapingIEnumerableEntitiesToModel(IEnumerable<CFDIRelacionados> cfdiRelacionados)
        {
            IEnumerable<CFDIRelacionadosModel> cfdiRelacionadosModels = null;
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<CFDIRelacionados, CFDIRelacionadosModel>());

                IMapper mapper = config.CreateMapper();

                // By default AutoMapper turns a null source sequence into an empty one, so a null
                // result here means the mapping threw.
                cfdiRelacionadosModels = mapper.Map<IEnumerable<CFDIRelacionadosModel>>(cfdiRelacionados);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear CFDIRelacionados | " + ex.Message, TipoLog.LOG_INFO);
            }

            return cfdiRelacionadosModels;
        }

        /// <summary>
        /// Maps the parsed CFDI node to the record the import stores; the mapping is the one written in
        /// VersionImpresaPDF (CFDIRelacionadosExtension).
        /// </summary>
        public static CFDIRelacionados MapingCFDIToModel(global::CFDI.src.CFDIRelacionados cfdiRelacionadosCFDI, string IdGuidRelacionados, TipoProcedencia TipoProcedencia, string uuid, string idGuidComprobante)
        {
            // This call has no catch, so exceptions from the delegated mapper reach the caller.
            CFDIRelacionados relacionados = VersionImpresaPDF.src.Mappers.CFDIApi.CFDIRelacionadosExtension.MapingCFDIToModel(cfdiRelacionadosCFDI, IdGuidRelacionados, TipoProcedencia, uuid);
            // Set afterwards because the delegated mapper receives no invoice identifier; this
            // links the group to its invoice.
            relacionados.IdGuidComprobante = idGuidComprobante;
            return relacionados;
        }
    }
}
