/*
 * Converts version 1.1 overtime entries between the CFDI complement object, the stored HorasExtra
 * entity and HorasExtraModel. When reading from CFDI, the day count and the hours value are stored
 * as the ToString text of what their getters return. The type of hours and the amount paid are
 * assigned unchanged. The entity variant also stores provenance, the UUID and a related id.
 * AutoMapper handles model-entity conversions in both directions and entity sequences. Every
 * method catches its own exceptions, logs them and returns a default.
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
    public class HorasExtraExtension
    {

        /// <summary>
        /// Este metodo mapea una entidad  en un modelo para persistir la informacion en el bdd
        /// </summary>
        /// <param name="horasExtraEntidad"></param>
        /// <param name="TipoProcedencia"></param>
        /// <param name="uuid"></param>
        /// <param name="IdGuidRelacion"></param>
        /// <returns></returns>
        public static HorasExtra MapingCFDIToModel(CFDI.src.Complementos.Nomina.HoraExtra horasExtraEntidad, TipoProcedencia TipoProcedencia,
            string uuid, string IdGuidRelacion)
        {
            // Built before the try, so a throwing getter yields this object with the fields set so
            // far; a null horasExtraEntidad yields one with no fields set.
            HorasExtra horas = new HorasExtra();

            try
            {
                // Dias and HoraExtra are text on the target, so the getter results are turned into
                // strings with ToString. TipoHoras and ImportePagado are assigned as returned.
                horas.Dias = horasExtraEntidad.getDias().ToString();
                horas.TipoHoras = horasExtraEntidad.getTipoHoras();
                horas.HoraExtra = horasExtraEntidad.getHorasExtras().ToString();
                horas.ImportePagado = horasExtraEntidad.getImportePagado();
                // Provenance is the string form that ParseTipoProcedencia gives for the enum. UUID
                // and IdGuidRelacion are copied without validation.
                horas.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                horas.UUID = uuid;
                // The related id is stored as IdGuidNomina.
                horas.IdGuidNomina = IdGuidRelacion;
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear HorasExtra 1.1 | " + e.Message, TipoLog.LOG_INFO);
            }

            return horas;
        }


        /// <summary>
        /// este metodo se usa para mapear un complemento desde el CFDI
        /// </summary>
        /// <param name="horasExtraEntidad"></param>
        /// <returns></returns>
        public static HorasExtraModel MapingCFDIToModel(CFDI.src.Complementos.Nomina.HoraExtra horasExtraEntidad)
        {
            // This variant fills the same four values on a model but no provenance, UUID or id.
            HorasExtraModel horas = new HorasExtraModel();

            try
            {
                horas.Dias =  horasExtraEntidad.getDias().ToString();
                horas.TipoHoras = horasExtraEntidad.getTipoHoras();
                horas.HoraExtra = horasExtraEntidad.getHorasExtras().ToString();
                horas.ImportePagado = horasExtraEntidad.getImportePagado();
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear HorasExtra 1.1 | " + e.Message, TipoLog.LOG_INFO);
            }

            return horas;
        }

        /// <summary>
        /// Mapea un modelo a una entidad 
        /// </summary>
        /// <param name="horasExtraModel"></param>
        /// <returns></returns>
        public static HorasExtra MapingModelToEntities(HorasExtraModel horasExtraModel)
        {
            HorasExtra horasExtra = new HorasExtra();
            try
            {
                // Each call builds a one-map configuration. Properties are paired by name, and
                // destination members without a same-named source member are left at their
                // defaults.
                var config = new MapperConfiguration(cfg => cfg.CreateMap<HorasExtraModel, HorasExtra>());
                var mapper = config.CreateMapper();
                // A successful map replaces the empty entity above; the empty one is returned only
                // when mapping throws.
                horasExtra = mapper.Map<HorasExtraModel, HorasExtra>(horasExtraModel);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear HorasExtra 1.1 | " + e.Message, TipoLog.LOG_INFO);
            }
            return horasExtra;
        }

        /// <summary>
        /// Mapea una entidad a su modelo 
        /// </summary>
        /// <param name="horaExtras"></param>
        /// <returns></returns>
        public static HorasExtraModel MapingEntitiesToModel(HorasExtra horaExtras)
        {
            HorasExtraModel model = new HorasExtraModel();

            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<HorasExtra, HorasExtraModel>());
                var mapper = config.CreateMapper();
                model = mapper.Map<HorasExtra, HorasExtraModel>(horaExtras);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear HorasExtras 1.1 | " + e.Message, TipoLog.LOG_INFO);
            }

            return model;
        }

        /// <summary>
        /// mapea una entidad a su modelo en lista 
        /// </summary>
        /// <param name="horasExtras"></param>
        /// <returns></returns>
        public static IEnumerable<HorasExtraModel> MapingIEnumerableEntitiesToModel(IEnumerable<HorasExtra> horasExtras)
        {
            // On an exception this stays null and is returned as null, so callers must check for
            // null.
            IEnumerable<HorasExtraModel> models = null;

            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<HorasExtra, HorasExtraModel>());
                var mapper = config.CreateMapper();
                // AutoMapper creates the output collection and maps each HorasExtra with the one
                // map configured here.
                models = mapper.Map<IEnumerable<HorasExtraModel>>(horasExtras);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear HorasExtras 1.1 | " + e.Message, TipoLog.LOG_INFO);
            }

            return models;
        }

    }
}
