/*
 * Converts the deductions group of a 1.2 payroll between the CFDI Deducciones object,
 * DeduccionesModel and the Deducciones database entity. The group holds only two totals, retained
 * taxes and other deductions, and the CFDI-to-entity overload adds the caller's UUID, origin code,
 * payroll id and deductions id. Model and entity conversions are delegated to AutoMapper with a
 * map built inside each call. All methods trap exceptions, log the message and return either a
 * default object or, for the sequence method, null.
 */
using System;
using System.Collections.Generic;

namespace VersionImpresaPDF.src.Mappers.CFDIApi.Nomina12
{
    /// <summary>
    /// Static helpers with no fields, so nothing is shared between calls.
    /// </summary>
    public class DeduccionesExtension
    {
        /// <summary>
        /// Mapea una clase externa de tipo Deducciones de la api al modelo para guardar en base de datos
        /// </summary>
        /// <param name="deduccionesCFDI"></param>
        /// <returns></returns>
        public static AccesoDatos.Entities.Nomina.Nomina12.Deducciones MapingCFDIToModel(CFDI.src.Complementos.Nomina.Deducciones deduccionesCFDI ,
            String uuid, String IdGuidNomina ,Common.src.Enum.TipoProcedencia TipoProcedencia  , String IdGuidDeducciones)
        {
            // Allocated outside the try, so the method returns this object even when a getter
            // throws. Any totals assigned before the failure are kept.
            AccesoDatos.Entities.Nomina.Nomina12.Deducciones deducciones = new AccesoDatos.Entities.Nomina.Nomina12.Deducciones();
            try
            {
                // The totals are copied as given and are not recomputed from the individual
                // deductions, so they match whatever the CFDI states.
                deducciones.TotalImpuestosRetenidos = deduccionesCFDI.getTotalImpuestosRetenidos();
                deducciones.TotalOtrasDeducciones = deduccionesCFDI.getTotalOtrasDeducciones();
                // IdGuidNomina ties the group to its payroll and IdGuidDeducciones identifies the
                // group itself. Both are caller-supplied and stored unchanged, as are the UUID and
                // the origin text from ParseTipoProcedencia.
                deducciones.Procedencia = Common.src.Enum.ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                deducciones.UUID = uuid;
                deducciones.IdGuidNomina= IdGuidNomina;
                deducciones.IdGuidDeducciones= IdGuidDeducciones;
            }
            catch (Exception ex)
            {
                // The exception stops here. The caller gets the object and only the log records
                // the error.
                Common.Loggin.LoggerService.LogError("Error en mapear los datos de DeduccionesModel V12 | " + ex.Message);
            }
            return deducciones;
        }

        /// <summary>
        /// Mapea un CFDI a un model
        /// </summary>
        /// <param name="deduccionesCFDI"></param>
        /// <returns></returns>
        public static Common.src.Model.Nomina._1_2.DeduccionesModel MapingCFDIToModel(CFDI.src.Complementos.Nomina.Deducciones deduccionesCFDI)
        {
            // Model variant: it sets the same two totals and nothing else, since the model has no
            // id or origin fields to fill.
            Common.src.Model.Nomina._1_2.DeduccionesModel deducciones = new Common.src.Model.Nomina._1_2.DeduccionesModel();
            try
            {
                deducciones.TotalImpuestosRetenidos = deduccionesCFDI.getTotalImpuestosRetenidos();
                deducciones.TotalOtrasDeducciones = deduccionesCFDI.getTotalOtrasDeducciones();
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear los datos de DeduccionesModel V12 | " + ex.Message);
            }
            return deducciones;
        }

        /// <summary>
        /// Mapea un model V12 a una entidad de accesoDatos Entities.Nomina.Nomina12
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static AccesoDatos.Entities.Nomina.Nomina12.Deducciones MapingModelToEntities(Common.src.Model.Nomina._1_2.DeduccionesModel model)
        {
            // Overwritten by mapper.Map on success, so this blank entity reaches the caller only
            // on failure.
            AccesoDatos.Entities.Nomina.Nomina12.Deducciones deducciones = new AccesoDatos.Entities.Nomina.Nomina12.Deducciones();
            try
            {
                // The configuration is created and compiled on every call. Properties are matched
                // by name, and unmatched destination members stay at their defaults.
                var config = new AutoMapper.MapperConfiguration(cfg => cfg.CreateMap<Common.src.Model.Nomina._1_2.DeduccionesModel, AccesoDatos.Entities.Nomina.Nomina12.Deducciones>());
                var mapper = config.CreateMapper();
                deducciones = mapper.Map<Common.src.Model.Nomina._1_2.DeduccionesModel, AccesoDatos.Entities.Nomina.Nomina12.Deducciones>(model);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear DeduccionesModel | " + ex.Message);
            }
            return deducciones;
        }


        /// <summary>
        /// Mapear entity a objeto modelclass
        /// </summary>
        /// <param name="entidad"></param>
        /// <returns></returns>
        public static Common.src.Model.Nomina._1_2.DeduccionesModel MapingEntitiesToModel(AccesoDatos.Entities.Nomina.Nomina12.Deducciones entidad)
        {
            // Returned unchanged only if AutoMapper throws; otherwise the mapped instance replaces
            // it.
            Common.src.Model.Nomina._1_2.DeduccionesModel deduccionesModel = new Common.src.Model.Nomina._1_2.DeduccionesModel();
            try
            {
                var config = new AutoMapper.MapperConfiguration(cfg => cfg.CreateMap<AccesoDatos.Entities.Nomina.Nomina12.Deducciones, Common.src.Model.Nomina._1_2.DeduccionesModel>());
                var mapper = config.CreateMapper();
                deduccionesModel = mapper.Map<AccesoDatos.Entities.Nomina.Nomina12.Deducciones, Common.src.Model.Nomina._1_2.DeduccionesModel>(entidad);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear DeduccionesModel | " + ex.Message);
            }
            return deduccionesModel;

        }

        /// <summary>
        /// Converts a collection of entities with one Map call over IEnumerable, using the same
        /// per-item map as the method above.
        /// </summary>
        public static IEnumerable<Common.src.Model.Nomina._1_2.DeduccionesModel> MapingIEnumerableEntitiesToModel(IEnumerable<AccesoDatos.Entities.Nomina.Nomina12.Deducciones> entidad)
        {
            // Null until mapping succeeds, so an exception makes the method return null rather
            // than an empty sequence.
            IEnumerable<Common.src.Model.Nomina._1_2.DeduccionesModel> deduccionesModelList = null;
            try
            {
                var config = new AutoMapper.MapperConfiguration(cfg => cfg.CreateMap<AccesoDatos.Entities.Nomina.Nomina12.Deducciones, Common.src.Model.Nomina._1_2.DeduccionesModel>());
                var mapper = config.CreateMapper();
                deduccionesModelList = mapper.Map<IEnumerable<Common.src.Model.Nomina._1_2.DeduccionesModel>>(entidad);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear DeduccionesModel | " + ex.Message);
            }
            return deduccionesModelList;
        }
    }
}
