/*
 * Converts the subcontracting node of the Nomina12 complement between the parsed CFDI object,
 * SubContratacionModel and the stored SubContratacion entity. The CFDI conversions read the labor
 * RFC from a nested object and the time percentage from the node. The model and entity conversions
 * use AutoMapper name matching, with a configuration created inside each call. Every method logs
 * and swallows exceptions, returning what it has built so far, or null from the sequence method.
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
    public static class SubContratacionExtension
    {
        /// <summary>
        /// Entity overload. It ties the row to an employee through IdGuidEmpleado, and adds the
        /// receipt UUID and origin code.
        /// </summary>
        public static AccesoDatos.Entities.Nomina.Nomina12.SubContratacion MapingCFDIToModel(this SubContracion subContratacionCFDI, string uuid, TipoProcedencia tipoProcedencia, string IdGuidEmpleado)
        {
            AccesoDatos.Entities.Nomina.Nomina12.SubContratacion entidadTemp = new AccesoDatos.Entities.Nomina.Nomina12.SubContratacion();
            try
            {
                // getRFCLaboral() is dereferenced without a check, and it is the first assignment.
                // When it returns null, the catch runs before anything is set, so
                // PorcentajeTiempo, Procedencia, UUID and IdGuidEmpleado all stay at their
                // defaults.
                entidadTemp.RFCLaboral = subContratacionCFDI.getRFCLaboral().getRFC();
                entidadTemp.PorcentajeTiempo = subContratacionCFDI.getPorcentajeTiempo();
                // Procedencia holds ParseTipoProcedencia's converted value, not the enum.
                entidadTemp.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(tipoProcedencia);
                entidadTemp.UUID = uuid;
                entidadTemp.IdGuidEmpleado = IdGuidEmpleado;
                
               
            }catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear los datos de SubContratacion V12 | " + ex.Message, TipoLog.LOG_INFO);
            }
            return entidadTemp;
        }

        /// <summary>
        /// Model overload: only the two CFDI values, with the same unguarded nested RFC read.
        /// </summary>
        public static SubContratacionModel MapingCFDIToModel(this SubContracion subContratacionCFDI)
        {
            SubContratacionModel modelTemp = new SubContratacionModel();
            try
            {
                modelTemp.RFCLaboral = subContratacionCFDI.getRFCLaboral().getRFC();
                modelTemp.PorcentajeTiempo = subContratacionCFDI.getPorcentajeTiempo();
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear los datos de SubContratacion V12 | " + ex.Message, TipoLog.LOG_INFO);
            }
            return modelTemp;
        }
        public static AccesoDatos.Entities.Nomina.Nomina12.SubContratacion MapingModelToEntities(this SubContratacionModel model)
        {
            AccesoDatos.Entities.Nomina.Nomina12.SubContratacion entidadTemp = new AccesoDatos.Entities.Nomina.Nomina12.SubContratacion();
            try
            {
                // A fresh configuration is built on every call. Only identically named properties
                // are copied.
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<SubContratacionModel, AccesoDatos.Entities.Nomina.Nomina12.SubContratacion>();
                });
                var mapper = config.CreateMapper();
                // If mapping throws, the empty entity created above is returned.
                entidadTemp = mapper.Map<SubContratacionModel, AccesoDatos.Entities.Nomina.Nomina12.SubContratacion>(model);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear PagoDocumentoRelacionado | " + ex.Message, TipoLog.LOG_INFO);
            }
            return entidadTemp;
        }

        public static SubContratacionModel MapingEntitiesToModel(this AccesoDatos.Entities.Nomina.Nomina12.SubContratacion entidad)
        {
            SubContratacionModel modelTemp = new SubContratacionModel();
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<AccesoDatos.Entities.Nomina.Nomina12.SubContratacion, SubContratacionModel>();
                });
                var mapper = config.CreateMapper();
                // A failure leaves the caller with the empty model created above.
                modelTemp = mapper.Map<AccesoDatos.Entities.Nomina.Nomina12.SubContratacion, SubContratacionModel>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear SubContratacion | " + ex.Message, TipoLog.LOG_INFO);
            }
            return modelTemp;
        }

        public static IEnumerable<SubContratacionModel> MapingIEnumerableEntitiesToModel(this IEnumerable<AccesoDatos.Entities.Nomina.Nomina12.SubContratacion> entidad)
        {
            // Starts as null, so a mapping failure returns null rather than an empty sequence.
            IEnumerable<SubContratacionModel> modelTemp = null;
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<AccesoDatos.Entities.Nomina.Nomina12.SubContratacion, SubContratacionModel>();
                });
                var mapper = config.CreateMapper();
                modelTemp = mapper.Map<IEnumerable<SubContratacionModel>>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear SubContratacion | " + ex.Message, TipoLog.LOG_INFO);
            }
            return modelTemp;
        }
    }
}
