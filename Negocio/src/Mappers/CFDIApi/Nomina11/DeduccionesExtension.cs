/*
 * Maps the Deducciones block of a payroll complement, which holds the totals that group the single
 * Deduccion lines. It converts between the parsed CFDI Deducciones, DeduccionesModel and the
 * Deducciones entity. The hand-written CFDI overloads read two totals, and the storage overload
 * also stamps origin, UUID, the block's own Guid and the Guid of its owning payroll record. The
 * model and entity methods delegate to AutoMapper by property name. Every method logs and swallows
 * exceptions, returning an empty or partial object, or null for the sequence version.
 */
using AutoMapper;
using CFDI.src;
using CFDI.src.Complementos.Nomina;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Nomina._1_1;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mappers.CFDIApi.Nomina11
{
    using EntidadesNomina11 = AccesoDatos.Entities.Nomina.Nomina11;
    using ModelNomina11 = Common.src.Model.Nomina._1_1;

    public static class DeduccionesExtension
    {

        #region [MAPING CFDI TO MODEL]
          /// <summary>
          /// IdGuidDeducciones is the block's own key, and IdGuidRelacionadon becomes IdGuidNomina,
          /// the link to the owning record. A caller can pass the same IdGuidDeducciones as the
          /// IdGuidRelacionadon argument of DeduccionExtension.MapingCFDIToModel so each line
          /// carries its block's key.
          /// </summary>
          public static EntidadesNomina11.Deducciones MapingCFDIToModel(this Deducciones deduccionesModel ,  TipoProcedencia TipoProcedencia, string uuid,string IdGuidRelacionadon, string IdGuidDeducciones)
          {
            EntidadesNomina11.Deducciones Deducciones = new EntidadesNomina11.Deducciones();
            try
            {
                // The key is set before any getter runs, so it survives a failure below. For
                // example, if the first getter throws, IdGuidDeducciones is filled but the totals,
                // Procedencia, UUID and IdGuidNomina stay at their defaults.
                Deducciones.IdGuidDeducciones = IdGuidDeducciones;
                Deducciones.TotalGravado = deduccionesModel.getTotalOtrasDeducciones();
                Deducciones.TotalExento = deduccionesModel.getTotalImpuestosRetenidos();
                // Uses the same enum-to-string conversion as the other mappers, so Procedencia
                // values are stored in one format.
                Deducciones.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                Deducciones.UUID = uuid;
                Deducciones.IdGuidNomina = IdGuidRelacionadon;
            }
            catch (Exception e)
            {
                LoggerService.LogError($"Error en mapear Deduciones 1.1 | {e.Message}", TipoLog.LOG_INFO);

            }
            return Deducciones;
          }

        /// <summary>
        /// Model overload: only the two totals are copied, with no keys or origin.
        /// </summary>
        public static ModelNomina11.DeduccionesModel MapingCFDIToModel(this Deducciones deduccionesModel)
        {
            ModelNomina11.DeduccionesModel Deducciones = new ModelNomina11.DeduccionesModel();
            try
            {
                Deducciones.TotalGravado = deduccionesModel.getTotalOtrasDeducciones();
                Deducciones.TotalExento = deduccionesModel.getTotalImpuestosRetenidos();
            }
            catch (Exception e)
            {
                LoggerService.LogError($"Error en mapear Deduciones 1.1 | {e.Message}", TipoLog.LOG_INFO);

            }
            return Deducciones;
        }
        #endregion


        #region [MAPING Model To Entities]
        /// <summary>
        /// AutoMapper copies properties whose names match in DeduccionesModel and Deducciones, and
        /// anything without a counterpart keeps its default. A new configuration is built on each
        /// call.
        /// </summary>
        public static EntidadesNomina11.Deducciones MapingModelToEntities(this ModelNomina11.DeduccionesModel deduccionesModel)
        {
            EntidadesNomina11.Deducciones DeduccionesEntidadModel = new EntidadesNomina11.Deducciones();
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<ModelNomina11.DeduccionesModel, EntidadesNomina11.Deducciones>());
                IMapper iMapper = config.CreateMapper();
                DeduccionesEntidadModel = iMapper.Map<ModelNomina11.DeduccionesModel, EntidadesNomina11.Deducciones>(deduccionesModel);
            }
            catch (Exception e)
            {
                // The empty entity created before the try is what the caller receives after a
                // logged failure.
                LoggerService.LogError($"Error en mapear Deduciones 1.1 | {e.Message}", TipoLog.LOG_INFO);

            }

            return DeduccionesEntidadModel;
        }
        #endregion


        #region [MAPING ENTITY TO MODEL]
        /// <summary>
        /// Reverse direction, using the same match-by-name rule and the same per-call
        /// configuration.
        /// </summary>
        public static ModelNomina11.DeduccionesModel MapingEntitiesToModel(this EntidadesNomina11.Deducciones deducciones)
        {
            ModelNomina11.DeduccionesModel DeduccionesCFDIModel = new ModelNomina11.DeduccionesModel();
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<EntidadesNomina11.Deducciones, ModelNomina11.DeduccionesModel>());
                IMapper iMapper = config.CreateMapper();
                DeduccionesCFDIModel = iMapper.Map<EntidadesNomina11.Deducciones, ModelNomina11.DeduccionesModel>(deducciones);
            }
            catch (Exception e)
            {
                LoggerService.LogError($"Error en mapear Deduciones 1.1 | {e.Message}", TipoLog.LOG_INFO);

            }

            return DeduccionesCFDIModel;
        }

        /// <summary>
        /// Sequence version: one mapper converts every element through the single registered
        /// element map.
        /// </summary>
        public static IEnumerable<ModelNomina11.DeduccionesModel> MapingIEnumerableEntitiesToModel(this IEnumerable<EntidadesNomina11.Deducciones> deducciones)
        {
            // Null is returned when anything in the try throws, so callers must allow for a null
            // sequence.
            IEnumerable<ModelNomina11.DeduccionesModel> DeduccionesCFDIModel = null;
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<EntidadesNomina11.Deducciones, ModelNomina11.DeduccionesModel>());
                IMapper iMapper = config.CreateMapper();
                DeduccionesCFDIModel = iMapper.Map<IEnumerable<ModelNomina11.DeduccionesModel>>(deducciones);
            }
            catch (Exception e)
            {
                LoggerService.LogError($"Error en mapear Deducciones 1.1 | {e.Message}", TipoLog.LOG_INFO);

            }

            return DeduccionesCFDIModel;
        }
        #endregion
    }
}
