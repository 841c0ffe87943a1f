/*
 * Converts version 1.1 payroll deduction detail entries between three shapes: the CFDI complement
 * object, read through its getter methods, the stored Deduccion entity, and DeduccionModel. CFDI
 * data becomes either an entity carrying provenance, UUID and a related id, or a model carrying
 * only the five values. Model and entity convert both ways through AutoMapper, and so does a
 * sequence of entities into a sequence of models. The methods are static and share no state, so
 * they can be called in any order. Each one catches every exception, logs its message and returns
 * a fallback instead of throwing.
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
    public class DeduccionExtension
    {
        /// <summary>
        /// este metodo se usa para mapear un complemento desde el CFDI para persistir la informacion 
        /// </summary>
        /// <param name="deduccionModel"></param>
        /// <returns></returns>
        public static Deduccion MapingCFDIToModel(CFDI.src.Complementos.Nomina.DetalleNomina deduccionModel, TipoProcedencia TipoProcedencia, String uuid, String IdGuidRelacionadon)
        {
            // Created before the try so that a failing getter, such as one called on a null
            // deduccionModel, still leaves the caller this object with whatever properties were
            // set before the failure.
            Deduccion deduccion = new Deduccion();
            try
            {
                deduccion.TipoDeduccion = deduccionModel.getTipo();
                deduccion.Clave = deduccionModel.getClave();
                deduccion.Concepto =deduccionModel.getConcepto();
                deduccion.ImporteGravado =  deduccionModel.getImporteGravado();
                deduccion.ImporteExento =  deduccionModel.getImporteExento();
                // Procedencia holds the text that ParseTipoProcedencia produces for the enum. UUID
                // and the related id are copied exactly as passed, with no checks.
                deduccion.Procedencia =ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                deduccion.UUID = uuid;
                // The related id goes into IdGuidDeducciones, and DeduccionesExtension fills a
                // property of that name on Deducciones. Passing the same value to both mappers
                // gives the rows matching ids.
                deduccion.IdGuidDeducciones = IdGuidRelacionadon;

            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Deducion 1.1 | " + e.Message, TipoLog.LOG_INFO);
            }

            return deduccion;
        }

        public static DeduccionModel MapingCFDIToModel(CFDI.src.Complementos.Nomina.DetalleNomina deduccionModel)
        {
            // This overload copies the same five values but sets no provenance, UUID or id.
            DeduccionModel deduccion = new DeduccionModel();
            try
            {
                deduccion.TipoDeduccion = deduccionModel.getTipo();
                deduccion.Clave = deduccionModel.getClave();
                deduccion.Concepto = deduccionModel.getConcepto();
                deduccion.ImporteGravado = deduccionModel.getImporteGravado();
                deduccion.ImporteExento = deduccionModel.getImporteExento();
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Deducion 1.1 | " + e.Message, TipoLog.LOG_INFO);
            }

            return deduccion;
        }

        /// <summary>
        /// Mapea un modelo a una entidad  
        /// </summary>
        /// <param name="deduccionesModel"></param>
        /// <returns></returns>
        public static Deduccion MapingModelToEntities(DeduccionModel deduccionesModel)
        {
            Deduccion deduccion = new Deduccion();
            try
            {
                // A new configuration holding only this one map is built on each call. AutoMapper
                // pairs properties by name, so destination members with no same-named source
                // member keep their defaults.
                var config = new MapperConfiguration(cfg => cfg.CreateMap<DeduccionModel, Deduccion>());
                var mapper = config.CreateMapper();
                // On success this replaces the empty Deduccion created above, which is returned
                // only if configuration or mapping throws.
                deduccion = mapper.Map<DeduccionModel, Deduccion>(deduccionesModel);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Deducion 1.1 | " + e.Message, TipoLog.LOG_INFO);
            }
            return deduccion;
        }
        /// <summary>
        ///  mapea una entidad a su modelo correspondiente 
        /// </summary>
        /// <param name="deduccion"></param>
        /// <returns></returns>
        public static DeduccionModel MapingEntitiesToModel(Deduccion deduccion)
        {
            DeduccionModel model = new DeduccionModel();

            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Deduccion, DeduccionModel>());
                var mapper = config.CreateMapper();
                model = mapper.Map<Deduccion, DeduccionModel>(deduccion);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Deducion 1.1 | " + e.Message, TipoLog.LOG_INFO);
            }

            return model;
        }

        /// <summary>
        /// mapea una lsita de entidad a una lista de modelo
        /// </summary>
        /// <param name="deduccion"></param>
        /// <returns></returns>
        public static IEnumerable<DeduccionModel> MapingIEnumerableEntitiesToModel(IEnumerable<Deduccion> deduccion)
        {
            // Stays null if mapping throws, so on failure callers of this method get null rather
            // than an empty sequence.
            IEnumerable<DeduccionModel> models = null;
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Deduccion, DeduccionModel>());
                var mapper = config.CreateMapper();
                models = mapper.Map<IEnumerable<DeduccionModel>>(deduccion);

            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Deduccion 1.1 | " + e.Message, TipoLog.LOG_INFO);
            }

            return models;
        }

    }
}
