/*
 * Converts a payroll deduction between three forms: the parsed CFDI payroll detail, the shared 1.2
 * DeduccionModel and the 1.2 Deduccion database entity. The two CFDI overloads copy the type, key,
 * concept and amount by hand. Only the entity overload also stamps the caller's document UUID,
 * origin code and group id. The model and entity conversions use AutoMapper, which copies
 * properties that have the same name, and each call builds a fresh configuration. Every method
 * catches any exception, logs its message and returns a value instead of throwing, so a failure
 * shows only in the log.
 */
using System;
using System.Collections.Generic;

namespace VersionImpresaPDF.src.Mappers.CFDIApi.Nomina12
{
    /// <summary>
    /// Has only static methods and keeps no fields, so the methods carry no shared state and can be
    /// called in any order.
    /// </summary>
    public class DeduccionExtension
    {
        /// <summary>
        /// Mapea una clase externa de tipo Deduccion de la api al modelo para guardar en base de datos
        /// </summary>
        /// <param name="deduccionCFDI"></param>
        /// <returns></returns>
        public static AccesoDatos.Entities.Nomina.Nomina12.Deduccion MapingCFDIToModel(CFDI.src.Complementos.Nomina.DetalleNomina deduccionCFDI,
            String uuid, Common.src.Enum.TipoProcedencia TipoProcedencia,String IdGuidDeducciones)
        {
            // Created before the try so that a value is always returned. If a getter throws
            // midway, the fields assigned before it keep their values and the rest stay at their
            // defaults.
            AccesoDatos.Entities.Nomina.Nomina12.Deduccion deduccion = new AccesoDatos.Entities.Nomina.Nomina12.Deduccion();
            try
            {
                deduccion.TipoDeduccion = deduccionCFDI.getTipo();
                deduccion.Clave = deduccionCFDI.getClave();
                deduccion.Concepto = deduccionCFDI.getConcepto();
                deduccion.Importe = deduccionCFDI.getImporteExento();
                // The CFDI object does not carry the origin, UUID or IdGuidDeducciones. They come
                // from the caller, and the origin enum is turned into its stored text by
                // ParseTipoProcedencia.
                deduccion.Procedencia = Common.src.Enum.ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                deduccion.UUID = uuid;
                deduccion.IdGuidDeducciones = IdGuidDeducciones;
            }
            catch (Exception ex)
            {
                // Only ex.Message is logged, not the stack trace. Execution then falls through and
                // returns the partly filled entity.
                Common.Loggin.LoggerService.LogError("Error en mapear los datos de Deduccion V12 | " + ex.Message);
            }
            return deduccion;
        }

        /// <summary>
        /// Mapea un CFDI a un modelo
        /// </summary>
        /// <param name="deduccionCFDI"></param>
        /// <returns></returns>
        public static Common.src.Model.Nomina._1_2.DeduccionModel MapingCFDIToModel(CFDI.src.Complementos.Nomina.DetalleNomina deduccionCFDI)
        {
            // Copies the same four fields as the overload above, but the model has no UUID, origin
            // or group id, so those are not set here.
            Common.src.Model.Nomina._1_2.DeduccionModel deduccion = new Common.src.Model.Nomina._1_2.DeduccionModel();
            try
            {
                deduccion.TipoDeduccion = deduccionCFDI.getTipo();
                deduccion.Clave = deduccionCFDI.getClave();
                deduccion.Concepto = deduccionCFDI.getConcepto();
                deduccion.Importe = deduccionCFDI.getImporteExento();
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear los datos de Deduccion V12 | " + ex.Message);
            }
            return deduccion;
        }


        /// <summary>
        /// Mapea un model a una entidad de accesoDatos Entities.Nomina.Nomina12
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static AccesoDatos.Entities.Nomina.Nomina12.Deduccion MapingModelToEntities(Common.src.Model.Nomina._1_2.DeduccionModel model)
        {
            // AutoMapper's result replaces this instance on success. The empty entity is returned
            // only if building the configuration or mapping throws.
            AccesoDatos.Entities.Nomina.Nomina12.Deduccion deduccion = new AccesoDatos.Entities.Nomina.Nomina12.Deduccion();
            try
            {
                // A CreateMap with no member options pairs properties by name. Destination
                // properties that have no source property of the same name keep their defaults.
                var config = new AutoMapper.MapperConfiguration(cfg => cfg.CreateMap<Common.src.Model.Nomina._1_2.DeduccionModel, AccesoDatos.Entities.Nomina.Nomina12.Deduccion>());
                var mapper = config.CreateMapper();
                deduccion = mapper.Map<Common.src.Model.Nomina._1_2.DeduccionModel, AccesoDatos.Entities.Nomina.Nomina12.Deduccion>(model);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear Deduccion | " + ex.Message);
            }
            return deduccion;
        }
        /// <summary>
        /// Mapear entity a objeto modelClass
        /// </summary>
        /// <param name="entidad"></param>
        /// <returns></returns>
        public static Common.src.Model.Nomina._1_2.DeduccionModel MapingEntitiesToModel(AccesoDatos.Entities.Nomina.Nomina12.Deduccion entidad)
        {
            // Mirror of MapingModelToEntities in the other direction. The preset empty model is
            // returned only when AutoMapper throws.
            Common.src.Model.Nomina._1_2.DeduccionModel deducion = new Common.src.Model.Nomina._1_2.DeduccionModel();
            try
            {
                var config = new AutoMapper.MapperConfiguration(cfg => cfg.CreateMap<AccesoDatos.Entities.Nomina.Nomina12.Deduccion, Common.src.Model.Nomina._1_2.DeduccionModel>());
                var mapper = config.CreateMapper();
                deducion = mapper.Map<AccesoDatos.Entities.Nomina.Nomina12.Deduccion, Common.src.Model.Nomina._1_2.DeduccionModel>(entidad);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear Deduccion | " + ex.Message);
            }
            return deducion;
        }

        /// <summary>
        /// Maps a whole sequence in one call with the same single-type map. AutoMapper applies the
        /// map to each element and builds the result collection.
        /// </summary>
        public static IEnumerable<Common.src.Model.Nomina._1_2.DeduccionModel> MapingIEnumerableEntitiesToModel(IEnumerable<AccesoDatos.Entities.Nomina.Nomina12.Deduccion> entidad)
        {
            // Starts as null, so on an exception this method returns null. The single-item methods
            // return an empty object instead.
            IEnumerable<Common.src.Model.Nomina._1_2.DeduccionModel> deducionModelList = null;
            try
            {
                var config = new AutoMapper.MapperConfiguration(cfg => cfg.CreateMap<AccesoDatos.Entities.Nomina.Nomina12.Deduccion, Common.src.Model.Nomina._1_2.DeduccionModel>());
                var mapper = config.CreateMapper();
                deducionModelList = mapper.Map<IEnumerable<Common.src.Model.Nomina._1_2.DeduccionModel>>(entidad);
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError("Error en mapear Deduccion | " + ex.Message);
            }
            return deducionModelList;
        }
    }
}
