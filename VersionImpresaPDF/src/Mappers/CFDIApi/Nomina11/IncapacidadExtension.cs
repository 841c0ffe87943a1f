/*
 * Converts version 1.1 disability entries between the CFDI complement object, the stored
 * Incapacidad entity and IncapacidadModel. Reading from CFDI copies the disability type and the
 * discount as returned. The day count is copied as its ToString text. The entity variant also
 * records provenance, the UUID and a related id. Conversions between model and entity, and from an
 * entity sequence to models, use AutoMapper configured anew on each call. The methods are static
 * and stateless. Each catches its exceptions, logs the message and returns a fallback object, or
 * null for sequences.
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
    public class IncapacidadExtension
    {

        /// <summary>
        /// Este metodo mapea una entidad  en un modelo para persistir la informacion en el bdd
        /// </summary>
        /// <param name="incapacidaadModel"></param>
        /// <param name="TipoProcedencia"></param>
        /// <param name="uuid"></param>
        /// <param name="IdGuidRelacionadon"></param>
        /// <returns></returns>
        public static Incapacidad MapingCFDIToModel(CFDI.src.Complementos.Nomina.Incapacidad incapacidaadModel, TipoProcedencia TipoProcedencia,
              string uuid, string IdGuidRelacionadon)
        {
            // Kept outside the try, so a throwing getter, such as one on a null incapacidaadModel,
            // still leaves a returned object carrying the fields assigned before the failure.
            Incapacidad incapacidad = new Incapacidad();

            try
            {
                // DiasIncapacidad is stored as text, so the day count returned by the getter is
                // converted with ToString. TipoIncapacidad and Descuento are copied as returned.
                incapacidad.DiasIncapacidad = incapacidaadModel.getDiasIncapacidad().ToString();
                incapacidad.TipoIncapacidad = incapacidaadModel.getTipoIncapacidad();
                incapacidad.Descuento = incapacidaadModel.getDescuento();
                // Provenance is the string ParseTipoProcedencia returns for the enum value. The
                // UUID and related id are copied as given.
                incapacidad.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                incapacidad.UUID = uuid;
                // The related id lands in IdGuidNomina.
                incapacidad.IdGuidNomina = IdGuidRelacionadon;

            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Incapacidad 1.1 | " + e.Message, TipoLog.LOG_INFO);
            }

            return incapacidad;
        }

        /// <summary>
        /// este metodo se usa para mapear un complemento desde el CFDI
        /// </summary>
        /// <param name="incapacidaadModel"></param>
        /// <returns></returns>

        public static IncapacidadModel MapingCFDIToModel(CFDI.src.Complementos.Nomina.Incapacidad incapacidaadModel)
        {
            // Sets only the three disability values on the model, without provenance, UUID or ids.
            IncapacidadModel incapacidad = new IncapacidadModel();
            try
            {
                incapacidad.DiasIncapacidad =  incapacidaadModel.getDiasIncapacidad().ToString();
                incapacidad.TipoIncapacidad = incapacidaadModel.getTipoIncapacidad();
                incapacidad.Descuento = incapacidaadModel.getDescuento();
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Incapacidad 1.1 | " + e.Message, TipoLog.LOG_INFO);
            }

            return incapacidad;
        }

        /// <summary>
        /// Mapea un modelo a una entidad 
        /// </summary>
        /// <param name="incapacidadModel"></param>
        /// <returns></returns>
        public static Incapacidad MapingModelToEntities(IncapacidadModel incapacidadModel)
        {
            Incapacidad incapacidad = new Incapacidad();
            try
            {
                // The map is defined fresh on each call, and only same-named members are copied.
                // Anything without a match on the source keeps its default on the new entity.
                var config = new MapperConfiguration(cfg => cfg.CreateMap<IncapacidadModel, Incapacidad>());
                var mapper = config.CreateMapper();
                // Replaces the empty Incapacidad above on success; if this throws, that empty
                // object is what the caller receives.
                incapacidad = mapper.Map<IncapacidadModel, Incapacidad>(incapacidadModel);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Incapacidad 1.1 | " + e.Message, TipoLog.LOG_INFO);
            }
            return incapacidad;
        }

        /// <summary>
        /// Mapea una entidad a su modelo 
        /// </summary>
        /// <param name="incapcidad"></param>
        /// <returns></returns>
        public static IncapacidadModel MapingEntitiesToModel(Incapacidad incapcidad)
        {
            IncapacidadModel model = new IncapacidadModel();

            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Incapacidad, IncapacidadModel>());
                var mapper = config.CreateMapper();
                // If mapping fails, the model returned is the empty one created before the try.
                model = mapper.Map<Incapacidad, IncapacidadModel>(incapcidad);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Incapacidad 1.1 | " + e.Message, TipoLog.LOG_INFO);
            }

            return model;
        }

        /// <summary>
        /// mapea una entidad a su modelo en lista 
        /// </summary>
        /// <param name="incapacidad"></param>
        /// <returns></returns>
        public static IEnumerable<IncapacidadModel> MapingIEnumerableEntitiesToModel(IEnumerable<Incapacidad> incapacidad)
        {
            // Remains null when configuration or mapping throws, which makes null the failure
            // result of this method.
            IEnumerable<IncapacidadModel> models = null;
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Incapacidad, IncapacidadModel>());
                var mapper = config.CreateMapper();
                // The destination sequence is created by AutoMapper, with each element converted
                // by the Incapacidad-to-IncapacidadModel map.
                models = mapper.Map<IEnumerable<IncapacidadModel>>(incapacidad);

            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Incapacidad 1.1 | " + e.Message, TipoLog.LOG_INFO);
            }

            return models;
        }

    }
}
