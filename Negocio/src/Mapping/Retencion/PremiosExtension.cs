/*
 * Converts Premios complement data between three shapes: the CFDI complement read through its
 * getters, the PremioModel and the Premio entity. The two CFDI overloads copy fields by hand. The
 * entity overload also stamps the document UUID and a Procedencia string, while the model overload
 * sets both to empty strings. The model and entity conversions build a new AutoMapper
 * configuration on every call and copy members whose names match. Every method catches any
 * exception, logs its message and returns what it holds at that point: a partly filled object, a
 * blank new instance, or null.
 */
using AutoMapper;
using Common.src.Entidades.Retenciones;
using Common.src.Enum;
using Common.src.Model.Retencion;
using CFDI.src.Complementos.Premios;
using System;
using System.Collections.Generic;
using Common.Loggin;

namespace Negocio.src.Mapping.Retencion
{
    public static class PremiosExtension
    {
        /// <summary>
        /// Copies the version, state and three amount fields from the complement's getters, then
        /// tags the result with the caller's uuid and the Procedencia produced by
        /// ParseTipoProcedencia. The assignments run in order inside one try. If premios is null,
        /// the first getter throws, the catch logs it, and the caller gets a Premio with nothing
        /// assigned by this method.
        /// </summary>
        public static Premio MapingCFDIToModel(this CFDI.src.Complementos.Premios.Premios premios, string uuid, TipoProcedencia TipoProcedencia)
        {
            var premio = new Premio();
            try
            {
                premio.Version = premios.getVersion();
                premio.EntidadFederativa = premios?.getEntidadFederativa() ?? null;
                premio.MontTotPago = premios.getMontTotPago();
                premio.MontTotPagoGrav = premios.getMontTotPagoGrav();
                premio.MontTotPagoExent = premios.getMontTotPagoExent();
                premio.UUID = uuid;
                premio.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en mapear los Premios | " + Ex.Message, TipoLog.LOG_INFO);
            }
            return premio;
        }
        /// <summary>
        /// Makes the same copy into the model type, but without document context. Procedencia and
        /// UUID are set to empty strings rather than left null.
        /// </summary>
        public static PremioModel MapingCFDIToModel(this CFDI.src.Complementos.Premios.Premios premios)
        {
            var premio = new PremioModel();
            try
            {
                premio.Version = premios.getVersion();
                premio.EntidadFederativa = premios?.getEntidadFederativa() ?? null;
                premio.MontTotPago = premios.getMontTotPago();
                premio.MontTotPagoGrav = premios.getMontTotPagoGrav();
                premio.MontTotPagoExent = premios.getMontTotPagoExent();
                premio.Procedencia = "";
                premio.UUID = "";
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en mapear los Premios | " + Ex.Message, TipoLog.LOG_INFO);
            }
            return premio;
        }

        /// <summary>
        /// The empty Premio is created before the try, so a mapping failure returns that blank
        /// instance instead of null.
        /// </summary>
        public static Premio MapingModelToEntities(this PremioModel model)
        {
            Premio premio = new Premio();
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<PremioModel, Common.src.Entidades.Retenciones.Premio>();
                });
                IMapper mapper = config.CreateMapper();
                premio = mapper.Map<PremioModel, Common.src.Entidades.Retenciones.Premio>(model);
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en mapear los Premios | " + Ex.Message, TipoLog.LOG_INFO);
            }
            return premio;
        }

        /// <summary>
        /// Maps the whole sequence with one mapper. On any exception the result stays null, so
        /// callers receive null rather than an empty sequence.
        /// </summary>
        public static IEnumerable<PremioModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Premio> entidad)
        {
            IEnumerable<PremioModel> mapeoConstribucion = null;
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<Premio, PremioModel>();
                });
                IMapper mapper = config.CreateMapper();
                mapeoConstribucion = mapper.Map<IEnumerable<PremioModel>>(entidad);
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en mapear los Premios | " + Ex.Message, TipoLog.LOG_INFO);
            }
            return mapeoConstribucion;
        }

        /// <summary>
        /// The result starts as null, so a failure here returns null. MapingModelToEntities returns
        /// a blank entity instead.
        /// </summary>
        public static PremioModel MapingEntitiesToModel(this Premio premio)
        {
            PremioModel mapeoPermio = null;
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<Premio, PremioModel>();
                });
                IMapper mapper = config.CreateMapper();
                mapeoPermio = mapper.Map<Premio, PremioModel>(premio);
            }
            catch (Exception Ex)
            {
                LoggerService.LogError("Error en mapear los Premios | " + Ex.Message, TipoLog.LOG_INFO);
            }
            return mapeoPermio;
        }
    }
}
