/*
 * Converts employment-subsidy data between the CFDI payroll complement object, the
 * SubsidioAlEmpleoModel and the SubsidioAlEmpleo entity. The CFDI methods copy the caused subsidy
 * by hand. One of them also sets the UUID, the converted procedencia and the other-payment id that
 * the caller passes in. The entity and model conversions use AutoMapper, with a configuration
 * built on each call. Every method catches any exception, logs it and returns what it had built so
 * far, so callers never see a throw from here.
 */
using AccesoDatos.Entities.Nomina.Nomina12;
using AutoMapper;
using CFDI.src.Complementos.Nomina;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Nomina._1_2;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mappers.CFDIApi.Nomina12
{
    public static class SubsidioEmpleoExtension
    {
        #region CFDI
        /// <summary>
        /// Builds the entity straight from the CFDI complement: only the caused subsidy comes from
        /// the CFDI object, and the other three values come from the caller's arguments.
        /// </summary>
        public static SubsidioAlEmpleo MapingCFDIToModel(this SubsidioEmpleo subsidioCFDI, String UUID, TipoProcedencia TipoProcedencia, string IdGuiOtroPago)
        {
            SubsidioAlEmpleo subsidioAlEmpleo = new SubsidioAlEmpleo();
            try
            {
                // If reading the caused subsidy throws, the assignments below are skipped, so the
                // returned entity has default values for procedencia, UUID and IdGuidOtroPago.
                subsidioAlEmpleo.SubsidioCausado = subsidioCFDI.getSubsidioCausado();
                // The enum is converted by ParseTipoProcedencia before it is stored, rather than
                // assigned as is.
                subsidioAlEmpleo.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                subsidioAlEmpleo.UUID = UUID;
                subsidioAlEmpleo.IdGuidOtroPago = IdGuiOtroPago;
            }
            catch (Exception ex)
            {
                // The exception is swallowed, so a failed mapping reaches the caller as an entity
                // with default values and is visible only in the log.
                LoggerService.LogError("Error en mapear los datos de SubsidioAlEmpleo V12 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return subsidioAlEmpleo;
        }

        /// <summary>
        /// This overload takes no UUID, procedencia or payment id and fills only the caused subsidy
        /// on the model.
        /// </summary>
        public static SubsidioAlEmpleoModel MapingCFDIToModel(this SubsidioEmpleo subsidioCFDI)
        {
            SubsidioAlEmpleoModel subsidioAlEmpleo = new SubsidioAlEmpleoModel();
            try
            {
                subsidioAlEmpleo.SubsidioCausado = subsidioCFDI.getSubsidioCausado();
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear los datos de SubsidioAlEmpleo V12 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return subsidioAlEmpleo;
        }
        #endregion

        #region Entities
        public static SubsidioAlEmpleo MapingModelToEntities(this SubsidioAlEmpleoModel model)
        {
            SubsidioAlEmpleo subsidioAlEmpleo = new SubsidioAlEmpleo();
            try
            {
                // AutoMapper matches properties by name; destination members with no matching
                // source member keep their defaults.
                IMapper iMapper = new MapperConfiguration(cfg => cfg.CreateMap<SubsidioAlEmpleoModel, SubsidioAlEmpleo>()).CreateMapper();
                subsidioAlEmpleo = iMapper.Map<SubsidioAlEmpleoModel, SubsidioAlEmpleo>(model);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear SubsidioAlEmpleo | " + e.Message, TipoLog.LOG_INFO);
            }

            // If mapping threw, this is still the empty entity created at the start of the method.
            return subsidioAlEmpleo;
        }

        public static SubsidioAlEmpleoModel MapingEntitiesToModel(this SubsidioAlEmpleo entidad)
        {
            SubsidioAlEmpleoModel model = new SubsidioAlEmpleoModel();
            try
            {
                IMapper iMapper = new MapperConfiguration(cfg => cfg.CreateMap<SubsidioAlEmpleo, SubsidioAlEmpleoModel>()).CreateMapper();
                model = iMapper.Map<SubsidioAlEmpleo, SubsidioAlEmpleoModel>(entidad);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear SubsidioAlEmpleo | " + e.Message, TipoLog.LOG_INFO);
            }

            return model;
        }

        /// <summary>
        /// Maps the whole sequence with one configuration, element by element, in the same way as
        /// MapingEntitiesToModel.
        /// </summary>
        public static IEnumerable<SubsidioAlEmpleoModel> MapingIEnumerableEntitiesToModel(this IEnumerable<SubsidioAlEmpleo> entidad)
        {
            IEnumerable<SubsidioAlEmpleoModel> models = null;
            try
            {
                IMapper iMapper = new MapperConfiguration(cfg => cfg.CreateMap<SubsidioAlEmpleo, SubsidioAlEmpleoModel>()).CreateMapper();
                models = iMapper.Map<IEnumerable<SubsidioAlEmpleoModel>>(entidad);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear SubsidioAlEmpleo | " + e.Message, TipoLog.LOG_INFO);
            }

            // This is null when mapping failed, so a caller that enumerates the result must check
            // for null first.
            return models;
        }
        #endregion
    }
}
