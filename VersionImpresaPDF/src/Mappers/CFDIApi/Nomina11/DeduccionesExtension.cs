/*
 * Converts the version 1.1 payroll deductions group between the CFDI complement object, the stored
 * Deducciones entity and DeduccionesModel. Reading from CFDI copies two totals. The entity variant
 * also records provenance, the UUID, its own id and the id it is related to. Model-to-entity,
 * entity-to-model and entity-sequence conversions go through AutoMapper with a map built on each
 * call. The static methods keep no state. Each failure is logged and answered with a fallback
 * value rather than an exception.
 */
using AccesoDatos.Entities.Nomina.Nomina11;
using AutoMapper;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Nomina._1_1;
using System;
using System.Collections.Generic;

namespace VersionImpresaPDF.src.Mappers.CFDIApi.Nomina11
{
    public class DeduccionesExtension
    {
        /// <summary>
        /// Este metodo mapea una entidad  en un modelo para persistir la informacion en el bdd
        /// </summary>
        /// <param name="deduccionesModel"></param>
        /// <param name="TipoProcedencia"></param>
        /// <param name="uuid"></param>
        /// <param name="IdGuidRelacionadon"></param>
        /// <param name="IdGuidDeducciones"></param>
        /// <returns></returns>
        public static Deducciones MapingCFDIToModel(CFDI.src.Complementos.Nomina.Deducciones deduccionesModel, TipoProcedencia TipoProcedencia,
            String uuid, String IdGuidRelacionadon, String IdGuidDeducciones)
        {
            // If any step below throws, this object is still returned with only the properties
            // assigned before the failure; a null deduccionesModel, for example, leaves
            // IdGuidDeducciones set and everything after it at defaults.
            Deducciones deducciones = new Deducciones();

            try
            {
                // Both ids are plain strings. IdGuidDeducciones comes from its own argument, and
                // IdGuidRelacionadon goes to IdGuidNomina, so swapping the two arguments at a call
                // site compiles but stores the ids in the wrong properties.
                deducciones.IdGuidDeducciones = IdGuidDeducciones;
                deducciones.TotalGravado = deduccionesModel.getTotalOtrasDeducciones();
                deducciones.TotalExento = deduccionesModel.getTotalImpuestosRetenidos();
                // Provenance is saved as the string ParseTipoProcedencia returns for the enum
                // value, not as the enum itself.
                deducciones.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                deducciones.UUID = uuid;
                deducciones.IdGuidNomina = IdGuidRelacionadon;

            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Deduciones 1.1 | " + e.Message, TipoLog.LOG_INFO);
            }

            return deducciones;
        }

        /// <summary>
        /// este metodo se usa para mapear un complemento desde el CFDI
        /// </summary>
        /// <param name="deduccionesModel"></param>
        /// <returns></returns>
        public static DeduccionesModel MapingCFDIToModel(CFDI.src.Complementos.Nomina.Deducciones deduccionesModel)
        {
            // Only the two totals are set here. No ids, UUID or provenance are assigned, unlike
            // the five-argument overload.
            DeduccionesModel deducciones = new DeduccionesModel();
            try
            {
                deducciones.TotalGravado =  deduccionesModel.getTotalOtrasDeducciones();
                deducciones.TotalExento = deduccionesModel.getTotalImpuestosRetenidos();

            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Deduciones 1.1 | " + e.Message, TipoLog.LOG_INFO);
            }

            return deducciones;
        }

        /// <summary>
        /// Mapea un modelo a una entidad para persistir la inf en bdd
        /// </summary>
        /// <param name="deduccionesModel"></param>
        /// <returns></returns>
        public static Deducciones MapingModelToEntities (DeduccionesModel deduccionesModel)
        {
            Deducciones deducciones = new Deducciones();
            try
            {
                // AutoMapper matches members by name within this single map. The configuration is
                // rebuilt for every conversion and discarded afterwards.
                var config = new MapperConfiguration(cfg => cfg.CreateMap<DeduccionesModel, Deducciones>());
                var mapper = config.CreateMapper();
                // If this throws, the empty Deducciones created above is returned instead of a
                // mapped one.
                deducciones = mapper.Map<DeduccionesModel, Deducciones>(deduccionesModel);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Deduciones 1.1 | " + e.Message, TipoLog.LOG_INFO);
            }
            return deducciones;
        }
        /// <summary>
        /// Mapea una entidad a su modelo 
        /// </summary>
        /// <param name="deducciones"></param>
        /// <returns></returns>
        public static DeduccionesModel MapingEntitiesToModel(Deducciones deducciones)
        {
            DeduccionesModel model = new DeduccionesModel();

            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Deducciones, DeduccionesModel>());
                var mapper = config.CreateMapper();
                model = mapper.Map<Deducciones, DeduccionesModel>(deducciones);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Deduciones 1.1 | " + e.Message, TipoLog.LOG_INFO);
            }

            return model;
        }

        /// <summary>
        /// mapea una entidad a su modelo en lista 
        /// </summary>
        /// <param name="deducciones"></param>
        /// <returns></returns>
        public static IEnumerable<DeduccionesModel> MapingIEnumerableEntitiesToModel(IEnumerable<Deducciones> deducciones)
        {
            // Null is the failure result for this method. Callers must handle null as well as an
            // empty sequence.
            IEnumerable<DeduccionesModel> models = null;
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Deducciones, DeduccionesModel>());
                var mapper = config.CreateMapper();
                // AutoMapper creates the result collection itself and converts each element with
                // the Deducciones-to-DeduccionesModel map.
                models = mapper.Map<IEnumerable<DeduccionesModel>>(deducciones);

            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Deducciones 1.1 | " + e.Message, TipoLog.LOG_INFO);
            }

            return models;
        }


    }
}
