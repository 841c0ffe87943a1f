/*
 * Maps the InformacionGlobal node of a CFDI (periodicity, months and year) into the
 * InformacionGlobal entity or the InformacionGlobalModel, and converts between entity and model
 * with AutoMapper. The entity-building overload also stamps the origin, the invoice UUID and the
 * key of the comprobante it belongs to, all passed in by the caller. Each method catches
 * exceptions, logs them and returns its current result instead of throwing. No configuration or
 * mapper is kept between calls.
 */
using AutoMapper;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Entidades;
using CFDI.src;
using System;
using System.Collections.Generic;
using Common.src.Model;
using InformacionGlobal = Common.src.Entidades.InformacionGlobal;
using InformacionGlobalCFDI = CFDI.InformacionGlobal;

namespace Negocio.src.Mapping.CFDIApi
{
    public static class InformacionGlobalExtension
    {
        /// <summary>
        /// Reads the node through null-conditional calls, so it can run when the node is null.
        /// Procedencia is the string that ParseTipoProcedencia produces for the given
        /// TipoProcedencia.
        /// </summary>
        public static InformacionGlobal MapingCFDIToModel(this InformacionGlobalCFDI globalCFDI, TipoProcedencia TipoProcedencia, string uuid, string idGuidComprobante)
        {
            InformacionGlobal informacionGlobal = new InformacionGlobal();
            try
            {
                // A null globalCFDI leaves the three period fields null; Procedencia, UUID and
                // IdGuidComprobante are still filled.
                informacionGlobal.Periodicidad = globalCFDI?.getPeriodicidad();
                informacionGlobal.Meses = globalCFDI?.getMeses();
                informacionGlobal.Ano = globalCFDI?.getAño();
                informacionGlobal.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                informacionGlobal.UUID = uuid;
                informacionGlobal.IdGuidComprobante = idGuidComprobante;
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Informacion Global | " + ex.Message);
            }
            return informacionGlobal;
        }

        /// <summary>
        /// Unlike the overload above, this reads the getters directly. A null emisorCFDI therefore
        /// throws inside the try, is logged, and an empty model is returned. No origin, UUID or
        /// comprobante key is set on the model.
        /// </summary>
        public static InformacionGlobalModel MapingCFDIToModel(this InformacionGlobalCFDI emisorCFDI)
        {
            InformacionGlobalModel informacionGlobal = new InformacionGlobalModel();
            try
            {
                informacionGlobal.Periodicidad = emisorCFDI.getPeriodicidad();
                informacionGlobal.Meses = emisorCFDI.getMeses();
                informacionGlobal.Ano = emisorCFDI.getAño();
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Informacion Global | " + ex.Message);
            }
            return informacionGlobal;
        }

        /// <summary>
        /// Starts from a new entity, so a failed mapping returns an empty entity; otherwise the
        /// AutoMapper result replaces it.
        /// </summary>
        public static InformacionGlobal MapingModelToEntities(this InformacionGlobalModel globalModel)
        {
            InformacionGlobal global = new InformacionGlobal();
            try
            {
                var config = new MapperConfiguration(cfg => {
                    cfg.CreateMap<InformacionGlobalModel, InformacionGlobal>();
                });
                IMapper mapper = config.CreateMapper();
                global = mapper.Map<InformacionGlobalModel, InformacionGlobal>(globalModel);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Informacion Global | " + ex.Message);
            }
            return global;
        }

        /// <summary>
        /// Starts from a new model, so a failure returns an empty model rather than null. The
        /// collection method below returns null in the same situation.
        /// </summary>
        public static InformacionGlobalModel MapingEntitiesToModel(this InformacionGlobal global)
        {
            InformacionGlobalModel globalModel = new InformacionGlobalModel();
            try
            {
                var config = new MapperConfiguration(cfg => {
                    cfg.CreateMap<InformacionGlobal, InformacionGlobalModel>();
                });
                IMapper mapper = config.CreateMapper();
                globalModel = mapper.Map<InformacionGlobal, InformacionGlobalModel>(global);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Emisor | " + ex.Message);
            }
            return globalModel;
        }

        /// <summary>
        /// The result starts as default, which is null for this interface type, and stays null if
        /// configuration or mapping throws.
        /// </summary>
        public static IEnumerable<InformacionGlobalModel> MapingIEnumerableEntitiesToModel (this IEnumerable<InformacionGlobal> globales)
        {
            var globalesModel = default(IEnumerable<InformacionGlobalModel>);
            try
            {
                var config = new MapperConfiguration(cfg => {
                    cfg.CreateMap<InformacionGlobal, InformacionGlobalModel>();
                });
                IMapper mapper = config.CreateMapper();
                globalesModel = mapper.Map <IEnumerable<InformacionGlobalModel>>(globales);
                if (globales != null)
                    globales = null;
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Emisor | " + ex.Message);
            }
            return globalesModel;
        }

    }
}
