/*
 * Converts the Percepciones totals node of the Nomina12 complement between the parsed CFDI object,
 * PercepcionesModel and the stored Percepciones entity. The conversions from the CFDI object copy
 * five totals by hand. The model-to-entity and entity-to-model conversions use AutoMapper name
 * matching, with a configuration built in each call. Every method logs and swallows exceptions,
 * returning the partly built object, or null from the sequence method.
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
    public static class PercepcionesExtension
    {
        /// <summary>
        /// Entity overload. The IdGuidPercepciones passed in becomes this row's key, the same key
        /// name that the Percepcion lines and SeparacionIndemnizacion store, while IdGuidNomina
        /// ties the row to its Nomina.
        /// </summary>
        public static AccesoDatos.Entities.Nomina.Nomina12.Percepciones MapingCFDIToModel(this CFDI.src.Complementos.Nomina.Percepciones percepcionesCFDI, string uuid, string IdGuidNomina, TipoProcedencia TipoProcedencia, string IdGuidPercepciones)
        {
            AccesoDatos.Entities.Nomina.Nomina12.Percepciones entidadTemp = new AccesoDatos.Entities.Nomina.Nomina12.Percepciones();
            try
            {
                 
                // The getters are unguarded. A throw from one leaves the remaining totals,
                // Procedencia, UUID and both keys unset.
                entidadTemp.TotalSueldos = percepcionesCFDI.getTotalSueldos();
                // The getter and property names differ here and in the TotalGravado line, so the
                // pairing exists only in these assignments, and AutoMapper cannot infer it.
                entidadTemp.TotalSeparacionIndemizacion = percepcionesCFDI.getTotalSeparacionIndmnizacion();
                entidadTemp.TotalJubilacionPensionRetiro = percepcionesCFDI.getTotalJubilacionPensionRetiro();
                entidadTemp.TotalExento = percepcionesCFDI.getTotalExento();
                entidadTemp.TotalGravado = percepcionesCFDI.getTotalAgravado();
                // Procedencia gets ParseTipoProcedencia's converted value rather than the raw
                // enum.
                entidadTemp.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                entidadTemp.UUID = uuid;
                entidadTemp.IdGuidNomina = IdGuidNomina;
                entidadTemp.IdGuidPercepciones = IdGuidPercepciones;
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear los datos de Percepciones V12 | " + ex.Message, TipoLog.LOG_INFO);
            }
            return entidadTemp;
        }

        /// <summary>
        /// Model overload: copies the same five totals, with no keys, UUID or origin.
        /// </summary>
        public static PercepcionesModel MapingCFDIToModel(this CFDI.src.Complementos.Nomina.Percepciones percepcionesCFDI)
        {
            PercepcionesModel modelTemp = new PercepcionesModel();
            try
            {
                modelTemp.TotalSueldos = percepcionesCFDI.getTotalSueldos();
                modelTemp.TotalSeparacionIndemizacion = percepcionesCFDI.getTotalSeparacionIndmnizacion();
                modelTemp.TotalJubilacionPensionRetiro = percepcionesCFDI.getTotalJubilacionPensionRetiro();
                modelTemp.TotalExento = percepcionesCFDI.getTotalExento();
                modelTemp.TotalGravado = percepcionesCFDI.getTotalAgravado();
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear los datos de Percepciones V12 | " + ex.Message, TipoLog.LOG_INFO);
            }
            return modelTemp;
        }

        public static AccesoDatos.Entities.Nomina.Nomina12.Percepciones MapingModelToEntities(this PercepcionesModel model)
        {
            AccesoDatos.Entities.Nomina.Nomina12.Percepciones entidadTemp = new AccesoDatos.Entities.Nomina.Nomina12.Percepciones();
            try
            {
                // A new configuration is created on every call. Only properties with identical
                // names on PercepcionesModel and the entity are copied.
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<PercepcionesModel, AccesoDatos.Entities.Nomina.Nomina12.Percepciones>();
                });
                var mapper = config.CreateMapper();
                // If mapping throws, the empty entity created above is returned, not null.
                entidadTemp = mapper.Map<PercepcionesModel, AccesoDatos.Entities.Nomina.Nomina12.Percepciones>(model);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Percepciones | " + ex.Message, TipoLog.LOG_INFO);
            }
            return entidadTemp;
        }

        public static PercepcionesModel MapingEntitiesToModel(this AccesoDatos.Entities.Nomina.Nomina12.Percepciones entidad)
        {
            PercepcionesModel modelTemp = new PercepcionesModel();
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    // The entity-to-model direction also relies on name matching, so a property
                    // renamed on only one side stops being copied without any error.
                    cfg.CreateMap<AccesoDatos.Entities.Nomina.Nomina12.Percepciones, PercepcionesModel>();
                });
                var mapper = config.CreateMapper();
                modelTemp = mapper.Map<AccesoDatos.Entities.Nomina.Nomina12.Percepciones, PercepcionesModel>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Percepciones | " + ex.Message, TipoLog.LOG_INFO);
            }
            return modelTemp;
        }

        public static IEnumerable<PercepcionesModel> MapingIEnumerableEntitiesToModel(this IEnumerable<AccesoDatos.Entities.Nomina.Nomina12.Percepciones> entidad)
        {
            // Null until mapping succeeds, so a failure returns null instead of an empty sequence.
            IEnumerable<PercepcionesModel> modelTemp = null;
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<AccesoDatos.Entities.Nomina.Nomina12.Percepciones, PercepcionesModel>();
                });
                var mapper = config.CreateMapper();
                modelTemp = mapper.Map<IEnumerable<PercepcionesModel>>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Percepciones | " + ex.Message, TipoLog.LOG_INFO);
            }
            return modelTemp;
        }
    }
}
