/*
 * Converts retention totals between the CFDI totals object, TotalesRetencionModel and the
 * TotalesRetencion entity. The CFDI overloads copy the six amount getters by hand. The entity
 * overload also records the document UUID, a caller-supplied totals key and a Procedencia string,
 * while the model overload sets Procedencia and UUID to empty strings. The model and entity
 * conversions build a new AutoMapper configuration each call and copy members whose names match.
 * Exceptions are logged and swallowed. Callers get either the object built so far, a blank
 * instance, or null, depending on how the method's result variable starts.
 */
using AutoMapper;
using Common.src.Entidades.Retenciones;
using Common.src.Enum;
using Common.src.Model.Retencion;
using Common.Loggin;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mapping.Retencion
{
    public static class TotalesRetencionExtension
    {
        /// <summary>
        /// Copies the six amounts from the CFDI totals, then stamps the caller's uuid, the
        /// idGuidTotales key and the Procedencia text from ParseTipoProcedencia. The keys are
        /// assigned after the amounts, so if any getter throws, the returned entity carries no UUID
        /// or key. A null total fails at the first getter, leaving the result with nothing
        /// assigned.
        /// </summary>
        public static TotalesRetencion MapingCFDIToModel(this CFDI.src.TotalesRetencion total, string uuid, string idGuidTotales, TipoProcedencia TipoProcedencia)
        {
            TotalesRetencion nomina = new TotalesRetencion();
            try
            {
                nomina.ISRCorrespondiente = total.getISRCorrespondiente();
                nomina.MontoTotExent = total.getMontoTotExent();
                nomina.MontoTotGrav = total.getMontoTotGrav();
                nomina.MontoTotOperacion = total.getMontoTotOperacion();
                nomina.MontoTotRet = total.getMontoTotRet();
                nomina.UtilidadBimestral = total.getUtilidadBimestral();
                nomina.UUID = uuid;
                nomina.IdGuidTotalesRetencion = idGuidTotales;
                nomina.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en mapear los totales Retencion | " + Ex.Message, TipoLog.LOG_INFO);
            }
            return nomina;
        }

        /// <summary>
        /// Makes the same amount copy into the model type without document context. Procedencia and
        /// UUID become empty strings, and no totals key is assigned here.
        /// </summary>
        public static TotalesRetencionModel MapingCFDIToModel(this CFDI.src.TotalesRetencion total)
        {
            TotalesRetencionModel nomina = new TotalesRetencionModel();
            try
            {
                nomina.ISRCorrespondiente = total.getISRCorrespondiente();
                nomina.MontoTotExent = total.getMontoTotExent();
                nomina.MontoTotGrav = total.getMontoTotGrav();
                nomina.MontoTotOperacion = total.getMontoTotOperacion();
                nomina.MontoTotRet = total.getMontoTotRet();
                nomina.UtilidadBimestral = total.getUtilidadBimestral();
                nomina.Procedencia = "";
                nomina.UUID = "";
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en mapear los totales Retencion | " + Ex.Message, TipoLog.LOG_INFO);
            }
            return nomina;
        }

        /// <summary>
        /// A failure returns the blank TotalesRetencion created before the try, not null.
        /// </summary>
        public static TotalesRetencion MapingModelToEntities(this TotalesRetencionModel model)
        {
            TotalesRetencion nomina = new TotalesRetencion();
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<TotalesRetencionModel, TotalesRetencion>();
                });
                IMapper mapper = config.CreateMapper();
                nomina = mapper.Map<TotalesRetencionModel, TotalesRetencion>(model);
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en mapear los Totales Retencion | " + Ex.Message, TipoLog.LOG_INFO);
            }
            return nomina;
        }

        /// <summary>
        /// Maps the sequence with one mapper. If mapping throws, the method returns null rather
        /// than an empty sequence.
        /// </summary>
        public static IEnumerable<TotalesRetencionModel> MapingIEnumerableEntitiesToModel(this IEnumerable<TotalesRetencion> entidad)
        {
            IEnumerable<TotalesRetencionModel> nominasModel = null;
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<TotalesRetencion, TotalesRetencionModel>();
                });
                IMapper mapper = config.CreateMapper();
                nominasModel = mapper.Map<IEnumerable<TotalesRetencionModel>>(entidad);
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en mapear los Totales Retencion | " + Ex.Message, TipoLog.LOG_INFO);
            }
            return nominasModel;
        }

        /// <summary>
        /// The result starts as null, so a failure returns null, unlike MapingModelToEntities,
        /// which returns a blank entity.
        /// </summary>
        public static TotalesRetencionModel MapingEntitiesToModel(this TotalesRetencion total)
        {
            TotalesRetencionModel nominaModel = null;
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<TotalesRetencion, TotalesRetencionModel>();
                });
                IMapper mapper = config.CreateMapper();
                nominaModel = mapper.Map<TotalesRetencion, TotalesRetencionModel>(total);
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en mapear los Totales Retencion | " + Ex.Message, TipoLog.LOG_INFO);
            }
            return nominaModel;
        }
    }
}
