/*
 * Converts the SNCF entity node of a 1.2 payroll between the CFDI Entidad object, EntidadSNCFModel
 * and the EntidadSNCF database entity. The node holds the resource origin and the own-resource
 * amount, and the amount is stored as text in both target types. The CFDI-to-entity overload also
 * sets the caller's UUID, origin code and employer id. Model and entity conversions use a per-call
 * AutoMapper map, and every method returns a value or null instead of propagating an exception.
 */
using System;
using System.Collections.Generic;

namespace VersionImpresaPDF.src.Mappers.CFDIApi.Nomina12
{
    /// <summary>
    /// Stateless holder of static conversions.
    /// </summary>
    public class EntidadSNCFExtension
    {
        /// <summary>
        /// Mapea una clase externa de tipo Entidad de la api al modelo para guardar en base de datos
        /// </summary>
        /// <param name="entidadCFDI"></param>
        /// <returns></returns>
        public static AccesoDatos.Entities.Nomina.Nomina12.EntidadSNCF MapingCFDIToModel(CFDI.src.Complementos.Nomina.Entidad entidadCFDI,
            String uuid, Common.src.Enum.TipoProcedencia TipoProcedencia, String IdGuidPatron)
        {
            // Created outside the try so it is always returned. A failure after the first
            // assignment leaves OrigenRecurso set and the rest at their defaults.
            AccesoDatos.Entities.Nomina.Nomina12.EntidadSNCF entidadSNCF = new AccesoDatos.Entities.Nomina.Nomina12.EntidadSNCF();
            try
            {
                entidadSNCF.OrigenRecurso = entidadCFDI.getOrigenRecurso();
                // MontoRecursoPropio is a text field, so the amount is passed through
                // Convert.ToString before it is stored.
                entidadSNCF.MontoRecursoPropio = Convert.ToString(entidadCFDI.getMontoRecursoPropio());
                // The origin, UUID and IdGuidPatron come from the caller, not the CFDI.
                // IdGuidPatron is the only link id this entity receives.
                entidadSNCF.Procedencia = Common.src.Enum.ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                entidadSNCF.UUID = uuid;
                entidadSNCF.IdGuidPatron = IdGuidPatron;
            }
            catch (Exception ex)
            {
                // Logs the message and falls through, returning whatever was assigned.
                Common.Loggin.LoggerService.LogError("Error en mapear los datos de EntidadSNCF V12 | " + ex.Message);
            }
            return entidadSNCF;
        }

        /// <summary>
        /// Mapea un CFDI e un Model
        /// </summary>
        /// <param name="entidadCFDI"></param>
        /// <returns></returns>
        public static Common.src.Model.Nomina._1_2.EntidadSNCFModel MapingCFDIToModel(CFDI.src.Complementos.Nomina.Entidad entidadCFDI)
        {
            // Model version: it sets only the two CFDI fields, converting the amount to text the
            // same way.
            Common.src.Model.Nomina._1_2.EntidadSNCFModel entidadSNCF = new Common.src.Model.Nomina._1_2.EntidadSNCFModel();
            try
            {
                entidadSNCF.OrigenRecurso = entidadCFDI.getOrigenRecurso();
                entidadSNCF.MontoRecursoPropio = Convert.ToString(entidadCFDI.getMontoRecursoPropio());
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear los datos de EntidadSNCF V12 | " + ex.Message);
            }
            return entidadSNCF;
        }


        /// <summary>
        /// Mapea un model V12 a una entidad de accesoDatos Entities.Nomina.Nomina12
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static AccesoDatos.Entities.Nomina.Nomina12.EntidadSNCF MapingModelToEntities(Common.src.Model.Nomina._1_2.EntidadSNCFModel model)
        {
            // Discarded when mapping succeeds. It is returned only if AutoMapper throws.
            AccesoDatos.Entities.Nomina.Nomina12.EntidadSNCF entidadSNCF = new AccesoDatos.Entities.Nomina.Nomina12.EntidadSNCF();
            try
            {
                // The configuration is built on each call and matches properties by name.
                // Entity-only fields such as UUID and IdGuidPatron have no source here and stay at
                // their defaults.
                var config = new AutoMapper.MapperConfiguration(cfg => cfg.CreateMap<Common.src.Model.Nomina._1_2.EntidadSNCFModel, AccesoDatos.Entities.Nomina.Nomina12.EntidadSNCF>());
                var mapper = config.CreateMapper();
                entidadSNCF = mapper.Map<Common.src.Model.Nomina._1_2.EntidadSNCFModel, AccesoDatos.Entities.Nomina.Nomina12.EntidadSNCF>(model);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear EntidadSNCF | " + ex.Message);
            }
            return entidadSNCF;
        }

        /// <summary>
        /// Mapear entity a objeto modelclass
        /// </summary>
        /// <param name="entidad"></param>
        /// <returns></returns>
        public static Common.src.Model.Nomina._1_2.EntidadSNCFModel MapingEntitiesToModel(AccesoDatos.Entities.Nomina.Nomina12.EntidadSNCF entidad)
        {
            // Survives only when the mapping below throws.
            Common.src.Model.Nomina._1_2.EntidadSNCFModel entidadSNCFModel = new Common.src.Model.Nomina._1_2.EntidadSNCFModel();
            try
            {
                var config = new AutoMapper.MapperConfiguration(cfg => cfg.CreateMap<AccesoDatos.Entities.Nomina.Nomina12.EntidadSNCF, Common.src.Model.Nomina._1_2.EntidadSNCFModel>());
                var mapper = config.CreateMapper();
                entidadSNCFModel = mapper.Map<AccesoDatos.Entities.Nomina.Nomina12.EntidadSNCF, Common.src.Model.Nomina._1_2.EntidadSNCFModel>(entidad);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear PagoDocumentoRelacionado | " + ex.Message);
            }
            return entidadSNCFModel;

        }

        /// <summary>
        /// Maps a collection of SNCF entities in one Map call, applying the same per-item map to
        /// each element.
        /// </summary>
        public static IEnumerable<Common.src.Model.Nomina._1_2.EntidadSNCFModel> MapingIEnumerableEntitiesToModel(IEnumerable<AccesoDatos.Entities.Nomina.Nomina12.EntidadSNCF> entidad)
        {
            // Null unless mapping succeeds, so a failure yields null, not an empty list.
            IEnumerable<Common.src.Model.Nomina._1_2.EntidadSNCFModel> entidadSNCFModelList = null;
            try
            {
                var config = new AutoMapper.MapperConfiguration(cfg => cfg.CreateMap<AccesoDatos.Entities.Nomina.Nomina12.EntidadSNCF, Common.src.Model.Nomina._1_2.EntidadSNCFModel>());
                var mapper = config.CreateMapper();
                entidadSNCFModelList = mapper.Map<IEnumerable<Common.src.Model.Nomina._1_2.EntidadSNCFModel>>(entidad);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear EntidadSNCF | " + ex.Message);
            }
            return entidadSNCFModelList;
        }
    }
}
