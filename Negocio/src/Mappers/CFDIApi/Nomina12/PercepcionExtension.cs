/*
 * Converts single perception lines of the Nomina12 complement. A parsed DetalleNomina becomes
 * either a Percepcion entity or a PercepcionModel, and stored Percepcion entities go back to
 * models or to report rows. The CFDI conversions copy the type, code, concept and the taxed and
 * exempt amounts by hand. The other conversions rely on AutoMapper matching properties by name,
 * with a new configuration inside each method. Failures are logged, and the object built so far is
 * returned, or null from the two sequence methods.
 */
using System;
using System.Collections.Generic;
using AccesoDatos.Entities.Nomina.Nomina12;
using AutoMapper;
using CFDI.src.Complementos.Nomina;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Nomina._1_2;
using Common.src.Model.Nomina._1_2.Reportes;

namespace Negocio.src.Mappers.CFDIApi.Nomina12
{
    public static class PercepcionExtension
    {
        /// <summary>
        /// Entity overload for one line. Besides the five CFDI values, it records the origin code,
        /// the receipt UUID, the IdGuidPercepciones group key shared with the Percepciones totals
        /// row, and the line's own IdGuidPercepcion key.
        /// </summary>
        public static AccesoDatos.Entities.Nomina.Nomina12.Percepcion MapingCFDIToModel(this DetalleNomina percepcionCFDI, string uuid, string IdGuidPercepciones, TipoProcedencia TipoProcedencia, string IdGuidPercepcion)
        {
            AccesoDatos.Entities.Nomina.Nomina12.Percepcion entidadTemp = new AccesoDatos.Entities.Nomina.Nomina12.Percepcion();
            try
            {
                // None of these getters is guarded, so a throw in any of them stops the copy, and
                // every field after it, including UUID and both keys, stays at its default.
                entidadTemp.TipoPercepcion = percepcionCFDI.getTipo();
                entidadTemp.Clave = percepcionCFDI.getClave();
                entidadTemp.Concepto = percepcionCFDI.getConcepto();
                entidadTemp.ImporteGravado = percepcionCFDI.getImporteGravado();
                entidadTemp.ImporteExento = percepcionCFDI.getImporteExento();
                // Procedencia holds the value ParseTipoProcedencia returns for the enum, not the
                // enum itself.
                entidadTemp.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                entidadTemp.UUID = uuid;
                entidadTemp.IdGuidPercepciones = IdGuidPercepciones;
                entidadTemp.IdGuidPercepcion = IdGuidPercepcion;

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear los datos de Percepcion V12 | " + ex.Message, TipoLog.LOG_INFO);
            }
            return entidadTemp;
        }

        /// <summary>
        /// Model overload: copies the same five CFDI values but no keys, UUID or origin, so the
        /// result carries no link to a receipt.
        /// </summary>
        public static PercepcionModel MapingCFDIToModel(this DetalleNomina percepcionCFDI)
        {
            PercepcionModel modelTemp = new PercepcionModel();
            try
            {
                modelTemp.TipoPercepcion = percepcionCFDI.getTipo();
                modelTemp.Clave = percepcionCFDI.getClave();
                modelTemp.Concepto = percepcionCFDI.getConcepto();
                modelTemp.ImporteGravado = percepcionCFDI.getImporteGravado();
                modelTemp.ImporteExento = percepcionCFDI.getImporteExento();

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear los datos de Percepcion V12 | " + ex.Message, TipoLog.LOG_INFO);
            }
            return modelTemp;
        }
        public static AccesoDatos.Entities.Nomina.Nomina12.Percepcion MapingModelToEntities(this PercepcionModel model)
        {
            AccesoDatos.Entities.Nomina.Nomina12.Percepcion entidadTemp = new AccesoDatos.Entities.Nomina.Nomina12.Percepcion();
            try
            {
                // Built fresh on every call. CreateMap with no member rules fills only destination
                // properties whose names match a source property.
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<PercepcionModel, AccesoDatos.Entities.Nomina.Nomina12.Percepcion>();
                });
                var mapper = config.CreateMapper();
                // On failure, the empty entity created above is returned rather than null.
                entidadTemp = mapper.Map<PercepcionModel, AccesoDatos.Entities.Nomina.Nomina12.Percepcion>(model);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Percepcion | " + ex.Message, TipoLog.LOG_INFO);
            }
            return entidadTemp;
        }

        public static PercepcionModel MapingEntitiesToModel(this AccesoDatos.Entities.Nomina.Nomina12.Percepcion entidad)
        {
            PercepcionModel modelTemp = new PercepcionModel();
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<AccesoDatos.Entities.Nomina.Nomina12.Percepcion, PercepcionModel>();
                });
                var mapper = config.CreateMapper();
                // If mapping throws, the empty PercepcionModel created above is what the caller
                // gets.
                modelTemp = mapper.Map<AccesoDatos.Entities.Nomina.Nomina12.Percepcion, PercepcionModel>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear PagoDocumentoRelacionado | " + ex.Message, TipoLog.LOG_INFO);
            }
            return modelTemp;
        }

        public static IEnumerable<PercepcionModel> MapingIEnumerableEntitiesToModel(this IEnumerable<AccesoDatos.Entities.Nomina.Nomina12.Percepcion> entidad)
        {
            // Starts as null, so any failure while mapping the sequence returns null rather than
            // an empty sequence.
            IEnumerable<PercepcionModel> modelTemp = null;
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<AccesoDatos.Entities.Nomina.Nomina12.Percepcion, PercepcionModel>();
                });
                var mapper = config.CreateMapper();
                modelTemp = mapper.Map<IEnumerable<PercepcionModel>>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Percepcion | " + ex.Message, TipoLog.LOG_INFO);
            }
            return modelTemp;
        }

        /// <summary>
        /// Works like MapingIEnumerableEntitiesToModel but targets PercepcionReporteModel. Only
        /// Percepcion properties whose names match a PercepcionReporteModel property are filled;
        /// the rest keep their defaults.
        /// </summary>
        public static IEnumerable<PercepcionReporteModel> MapingIEnumerableEntitiesToReporteModel(this IEnumerable<AccesoDatos.Entities.Nomina.Nomina12.Percepcion> entidad)
        {
            IEnumerable<PercepcionReporteModel> modelTemp = null;
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    // This map is registered on its own, so changing PercepcionModel does not
                    // affect the report rows, and the reverse holds as well.
                    cfg.CreateMap<AccesoDatos.Entities.Nomina.Nomina12.Percepcion, PercepcionReporteModel>();
                });
                var mapper = config.CreateMapper();
                modelTemp = mapper.Map<IEnumerable<PercepcionReporteModel>>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Percepcion | " + ex.Message, TipoLog.LOG_INFO);
            }
            return modelTemp;
        }
    }
}
