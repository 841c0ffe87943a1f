/*
 * Converts single payroll deduction lines between three shapes: the parsed CFDI DetalleNomina, the
 * Common DeduccionModel and the AccesoDatos Deduccion entity. The two CFDI overloads copy fields
 * by hand. Only the one with extra arguments also stamps origin, document UUID and a parent Guid.
 * The model and entity conversions use AutoMapper, which matches properties by name. Every method
 * catches any exception, logs its message and returns anyway, so a caller gets an empty or partly
 * filled object (or null from the list method) rather than an exception.
 */
using Common.src.Model.Nomina._1_1;
using CFDI.src;
using CFDI.src.Complementos.Nomina;
using Common.src.Enum;
using AutoMapper;
using Common.Loggin;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mappers.CFDIApi.Nomina11
{
    using EntidadesNomina11 = AccesoDatos.Entities.Nomina.Nomina11;
    using ModelNomina11 = Common.src.Model.Nomina._1_1;


    public static class DeduccionExtension
    {
        #region [MAPING CFDI TO MODEL]
        /// <summary>
        /// Storage overload. The five deduction values come from the DetalleNomina getters, and the
        /// caller supplies origin, UUID and a Guid. IdGuidRelacionadon lands in IdGuidDeducciones,
        /// the same field name that DeduccionesExtension fills on the grouping Deducciones entity,
        /// so passing the same value in both places gives the line and its block a shared key.
        /// </summary>
        public static EntidadesNomina11.Deduccion MapingCFDIToModel(this DetalleNomina deduccionModel, TipoProcedencia TipoProcedencia, string uuid, string IdGuidRelacionadon)
        {
            EntidadesNomina11.Deduccion Deducciones = new EntidadesNomina11.Deduccion();
            // Fields are assigned in order, so a throw midway keeps the earlier ones. For example,
            // if getConcepto throws, TipoDeduccion and Clave hold values, while the amounts,
            // Procedencia, UUID and the Guid keep their defaults.
            try
            {

                Deducciones.TipoDeduccion = deduccionModel.getTipo();
                Deducciones.Clave = deduccionModel.getClave();
                Deducciones.Concepto = deduccionModel.getConcepto();
                Deducciones.ImporteGravado = deduccionModel.getImporteGravado();
                Deducciones.ImporteExento = deduccionModel.getImporteExento();
                // Procedencia stores the string returned by
                // ParseTipoProcedencia.parceTipoProcedenciaToStringnumero, not the enum value
                // itself.
                Deducciones.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                Deducciones.UUID = uuid;
                Deducciones.IdGuidDeducciones = IdGuidRelacionadon;


            }
            catch (Exception e)
            {
                LoggerService.LogError($"Error en mapear Deducion 1.1 | {e.Message}", TipoLog.LOG_INFO);
            }
            return Deducciones;
        }

        /// <summary>
        /// Copies the same five values as the overload above, but into the model, with no origin,
        /// UUID or Guid.
        /// </summary>
        public static ModelNomina11.DeduccionModel MapingCFDIToModel(this DetalleNomina deduccionModel)
        {
            ModelNomina11.DeduccionModel Deducciones = new ModelNomina11.DeduccionModel();
            try
            {

                Deducciones.TipoDeduccion = deduccionModel.getTipo();
                Deducciones.Clave = deduccionModel.getClave();
                Deducciones.Concepto = deduccionModel.getConcepto();
                Deducciones.ImporteGravado = deduccionModel.getImporteGravado();
                Deducciones.ImporteExento = deduccionModel.getImporteExento();
            }
            catch (Exception e)
            {
                LoggerService.LogError($"Error en mapear Deducion 1.1 | {e.Message}", TipoLog.LOG_INFO);
            }
            return Deducciones;
        }
        #endregion

        #region [MAPING MODEL TO ENTITIES]
        /// <summary>
        /// AutoMapper copies each property whose name matches in DeduccionModel and Deduccion.
        /// Entity properties with no same-named counterpart in the model keep their defaults.
        /// </summary>
        public static EntidadesNomina11.Deduccion MapingModelToEntities(this ModelNomina11.DeduccionModel deduccionesModel)
        {
            EntidadesNomina11.Deduccion DeduccionesEntidadModel = new EntidadesNomina11.Deduccion();
            try
            {
                // A new configuration that holds only this one type pair is built on every call,
                // so the result does not depend on any other AutoMapper setup.
                var config = new MapperConfiguration(cfg => cfg.CreateMap<ModelNomina11.DeduccionModel, EntidadesNomina11.Deduccion>());
                IMapper iMapper = config.CreateMapper();
                DeduccionesEntidadModel = iMapper.Map<ModelNomina11.DeduccionModel, EntidadesNomina11.Deduccion>(deduccionesModel);
            }
            catch (Exception e)
            {
                // On failure the empty entity created before the try is returned, so a failed map
                // looks like an empty source.
                LoggerService.LogError($"Error en mapear Deducion 1.1 | { e.Message }", TipoLog.LOG_INFO);

            }

            return DeduccionesEntidadModel;
        }
        #endregion

        #region [MAPING ENTITY TO MODEL]
        /// <summary>
        /// Reverse of MapingModelToEntities, using the same match-by-name rule; model properties
        /// with no counterpart stay at their defaults.
        /// </summary>
        public static ModelNomina11.DeduccionModel MapingEntitiesToModel(this EntidadesNomina11.Deduccion deduccion)
        {
            ModelNomina11.DeduccionModel DeduccionesCFDIModel = new ModelNomina11.DeduccionModel();
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<EntidadesNomina11.Deduccion, ModelNomina11.DeduccionModel>());
                IMapper iMapper = config.CreateMapper();
                DeduccionesCFDIModel = iMapper.Map<EntidadesNomina11.Deduccion, ModelNomina11.DeduccionModel>(deduccion);
            }
            catch (Exception e)
            {
                LoggerService.LogError($"Error en mapear Deducion 1.1 | { e.Message }", TipoLog.LOG_INFO);

            }

            return DeduccionesCFDIModel;
        }

        /// <summary>
        /// Maps a whole sequence with one mapper. AutoMapper builds the result collection from the
        /// element map registered in this configuration.
        /// </summary>
        public static IEnumerable<ModelNomina11.DeduccionModel> MapingIEnumerableEntitiesToModel(this IEnumerable<EntidadesNomina11.Deduccion> deduccion)
        {
            // Starts as null and stays null if configuration or mapping throws, unlike the
            // single-item methods, which return a new object.
            IEnumerable<ModelNomina11.DeduccionModel> DeduccionesCFDIModel = null;
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<EntidadesNomina11.Deduccion, ModelNomina11.DeduccionModel>());
                IMapper iMapper = config.CreateMapper();
                DeduccionesCFDIModel = iMapper.Map<IEnumerable<ModelNomina11.DeduccionModel>>(deduccion);
            }
            catch (Exception e)
            {
                LoggerService.LogError($"Error en mapear Deduccion 1.1 | { e.Message }", TipoLog.LOG_INFO);

            }

            return DeduccionesCFDIModel;
        }
        #endregion
    }
}
