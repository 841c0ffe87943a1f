/*
 * Converts the separation and indemnity node of the Nomina12 complement between the parsed CFDI
 * object, SeparacionIndemnizacionModel and the stored SeparacionIndemnizacion entity. The CFDI
 * conversions read three values from the node itself and two income amounts from the nested object
 * that getIngreso returns. The model and entity conversions use AutoMapper name matching, with a
 * configuration built in each call. Errors are logged and swallowed, and the partly built object,
 * or null for sequences, is returned.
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
    public static class SeparacionIndemimnizacionExtension
    {
        /// <summary>
        /// Entity overload. It takes no key of its own; the row is linked only through
        /// IdGuidPercepciones, the receipt UUID and the origin code.
        /// </summary>
        public static AccesoDatos.Entities.Nomina.Nomina12.SeparacionIndemnizacion MapingCFDIToModel(this SeparacionIndemimnizacion seperaacionCFDI, string uuid, TipoProcedencia TipoProcedencia, string IdGuidPercepciones)
        {
            AccesoDatos.Entities.Nomina.Nomina12.SeparacionIndemnizacion entidadTemp = new AccesoDatos.Entities.Nomina.Nomina12.SeparacionIndemnizacion();
            try
            {                
                entidadTemp.TotalPagado = seperaacionCFDI.getTotalPagado();
                entidadTemp.NumeroAnoServicio = seperaacionCFDI.getNumeroAnosServicio();
                entidadTemp.UltimoSueldoMensualOrdinario = seperaacionCFDI.getUltimoSueldoMensualOrdinario();
                // getIngreso() is not null-checked. If it returns null, the NullReferenceException
                // reaches the catch after TotalPagado, NumeroAnoServicio and
                // UltimoSueldoMensualOrdinario are set, so both income amounts, Procedencia, UUID
                // and IdGuidPercepciones stay unset.
                entidadTemp.IngresoAcomulable = seperaacionCFDI.getIngreso().getIngresosAcomulable();
                entidadTemp.IngresoNoAcoumulable = seperaacionCFDI.getIngreso().getIngresosNoAcomulable();
                // Procedencia stores ParseTipoProcedencia's conversion of the enum.
                entidadTemp.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                entidadTemp.UUID = uuid;
                entidadTemp.IdGuidPercepciones = IdGuidPercepciones;

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear los datos de SeparacionIndemnizacion V12 | " + ex.Message, TipoLog.LOG_INFO);
            }
            return entidadTemp;
        }

        /// <summary>
        /// Model overload: same five values and the same unguarded getIngreso() chain, but no UUID,
        /// key or origin.
        /// </summary>
        public static SeparacionIndemnizacionModel MapingCFDIToModel(this SeparacionIndemimnizacion seperaacionCFDI)
        {
            SeparacionIndemnizacionModel modelTemp = new SeparacionIndemnizacionModel();
            try
            {
                modelTemp.TotalPagado = seperaacionCFDI.getTotalPagado();
                modelTemp.NumeroAnoServicio = seperaacionCFDI.getNumeroAnosServicio();
                modelTemp.UltimoSueldoMensualOrdinario = seperaacionCFDI.getUltimoSueldoMensualOrdinario();
                // A null getIngreso() here leaves both income fields of the model at their
                // defaults.
                modelTemp.IngresoAcomulable = seperaacionCFDI.getIngreso().getIngresosAcomulable();
                modelTemp.IngresoNoAcoumulable = seperaacionCFDI.getIngreso().getIngresosNoAcomulable();
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear los datos de SeparacionIndemnizacion V12 | " + ex.Message, TipoLog.LOG_INFO);
            }
            return modelTemp;
        }
        public static AccesoDatos.Entities.Nomina.Nomina12.SeparacionIndemnizacion MapingModelToEntities(this SeparacionIndemnizacionModel model)
        {
            AccesoDatos.Entities.Nomina.Nomina12.SeparacionIndemnizacion entidadTemp = new AccesoDatos.Entities.Nomina.Nomina12.SeparacionIndemnizacion();
            try
            {
                // Configuration is rebuilt per call. Properties are paired only by identical names
                // between the model and the entity.
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<SeparacionIndemnizacionModel, AccesoDatos.Entities.Nomina.Nomina12.SeparacionIndemnizacion>();
                });
                var mapper = config.CreateMapper();
                // If this throws, the empty entity created above is returned instead of null.
                entidadTemp = mapper.Map<SeparacionIndemnizacionModel, AccesoDatos.Entities.Nomina.Nomina12.SeparacionIndemnizacion>(model);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear SeparacionIndemnizacion | " + ex.Message, TipoLog.LOG_INFO);
            }
            return entidadTemp;
        }

        public static SeparacionIndemnizacionModel MapingEntitiesToModel(this AccesoDatos.Entities.Nomina.Nomina12.SeparacionIndemnizacion entidad)
        {
            SeparacionIndemnizacionModel modelTemp = new SeparacionIndemnizacionModel();
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<AccesoDatos.Entities.Nomina.Nomina12.SeparacionIndemnizacion, SeparacionIndemnizacionModel>();
                });
                var mapper = config.CreateMapper();
                // A failure here returns the empty model created above.
                modelTemp = mapper.Map<AccesoDatos.Entities.Nomina.Nomina12.SeparacionIndemnizacion, SeparacionIndemnizacionModel>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear SeparacionIndemnizacion | " + ex.Message, TipoLog.LOG_INFO);
            }
            return modelTemp;
        }

        public static IEnumerable<SeparacionIndemnizacionModel> MapingIEnumerableEntitiesToModel(this IEnumerable<AccesoDatos.Entities.Nomina.Nomina12.SeparacionIndemnizacion> entidad)
        {
            // Null until mapping succeeds, so callers get null, not an empty sequence, on failure.
            IEnumerable<SeparacionIndemnizacionModel> modelTemp = null;
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<AccesoDatos.Entities.Nomina.Nomina12.SeparacionIndemnizacion, SeparacionIndemnizacionModel>();
                });
                var mapper = config.CreateMapper();
                // Each element goes through the entity-to-model map registered just above.
                modelTemp = mapper.Map<IEnumerable<SeparacionIndemnizacionModel>>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear SeparacionIndemnizacion | " + ex.Message, TipoLog.LOG_INFO);
            }
            return modelTemp;
        } 
    }
}
