/*
 * Builds BlackLocalizacionesModel objects from the blacklist API's Localizacion records and
 * converts those models to and from the BlackLocalizaciones entity. The API step copies each
 * record field by field, converting date text and turning supuesto into a string. The other steps
 * hand the whole object to an AutoMapper configuration created on every call. No method throws:
 * each one catches the error, logs it with a "BlackLocalizaciones" prefix and returns a fallback
 * value.
 */
namespace Negocio.src.Mappers.BlackList
{
    using AutoMapper;
    using global::BlackList;
    using Common.Loggin;
    using Common.src.Entidades.ListaNegra;
    using Common.src.Enum;
    using Common.src.Model.BlackList;
    using System;
    using System.Collections.Generic;

    public static class BlackLocalizacionesMapping
    {
        public static List<BlackLocalizacionesModel> MappingAPiBlackToModel(this List<Localizacion> localizacion)
        {
            // Allocated before the try, so a null input list, which throws at the foreach, still
            // yields an empty list.
            List<BlackLocalizacionesModel> model = new List<BlackLocalizacionesModel>();

            try
            {
                foreach (var item in localizacion)
                {
                    // Each record has its own try so one bad record does not stop the rest, and
                    // since Add comes last, a failing record is not added at all. With five
                    // records where the fourth has an unparseable fechaNoLocalizacion, the list
                    // holds four models in input order.
                    try
                    {
                        BlackLocalizacionesModel modelLocalizacion = new BlackLocalizacionesModel();
                        modelLocalizacion.Supuesto = item.supuesto.ToString();
                        // Null dates become DateTime.MinValue; an entry whose text cannot be parsed
                        // in the current culture is logged and skipped, and the loop continues.
                        modelLocalizacion.FechaNoLocalizacion = Convert.ToDateTime(item.fechaNoLocalizacion);
                        modelLocalizacion.FechaEliminadooNoLocalizacion = Convert.ToDateTime(item.fechaEliminadoNoLocalizacion);
                        // motivo is copied as is, with no conversion, so a null stays null.
                        modelLocalizacion.Motivo = item.motivo;
                        modelLocalizacion.FechaActualizacion = Convert.ToDateTime(item.fechaActualizacion);
                        model.Add(modelLocalizacion);
                    }
                    catch (Exception exItem)
                    {
                        LoggerService.LogError(message: "Error en mapear BlackLocalizaciones | " + exItem.Message, TipoLog.LOG_INFO);
                    }
                }
            }
            catch (Exception ex)
            {
                // Only failures outside the per-item block reach this catch; records mapped before
                // the failure are kept in the returned list.
                LoggerService.LogError(message: "Error en mapear BlackLocalizaciones | " + ex.Message, TipoLog.LOG_INFO);
            }

            return model;
        }

        public static BlackLocalizaciones MapingModelToEntities(this BlackLocalizacionesModel localizacionModel)
        {
            BlackLocalizaciones entitie = new BlackLocalizaciones();

            try
            {
                var config = new MapperConfiguration(
                                                        cfg => cfg.CreateMap<BlackLocalizacionesModel, BlackLocalizaciones>());
                IMapper iMapper = config.CreateMapper();
                // On an exception this assignment is skipped and the empty entity from the
                // declaration is returned.
                entitie = iMapper.Map<BlackLocalizacionesModel, BlackLocalizaciones>(localizacionModel);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(message: "Error en mapear BlackLocalizaciones | " + ex.Message, TipoLog.LOG_INFO);
            }

            return entitie;
        }

        public static BlackLocalizacionesModel MapingEntitiesToModel(this BlackLocalizaciones lolicazion)
        {
            // A failure in the mapping below leaves this empty model as the result.
            BlackLocalizacionesModel model = new BlackLocalizacionesModel();

            try
            {
                var config = new MapperConfiguration(
                                                        cfg => cfg.CreateMap<BlackLocalizaciones, BlackLocalizacionesModel>());
                IMapper iMapper = config.CreateMapper();
                model = iMapper.Map<BlackLocalizaciones, BlackLocalizacionesModel>(lolicazion);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(message: "Error en mapear BlackLocalizaciones | " + ex.Message, TipoLog.LOG_INFO);
            }

            return model;
        }

        public static IEnumerable<BlackLocalizacionesModel> MapingIEnumerableEntitiesToModel(this IEnumerable<BlackLocalizaciones> localizaciones)
        {
            // Null is the failure result here, so callers get null, not an empty sequence, when
            // the collection mapping throws.
            IEnumerable<BlackLocalizacionesModel> model = null;
            try
            {
                var config = new MapperConfiguration(
                                                        cfg => cfg.CreateMap<BlackLocalizaciones, BlackLocalizacionesModel>());
                IMapper iMapper = config.CreateMapper();
                // AutoMapper maps each element using the single BlackLocalizaciones map held in
                // this configuration.
                model = iMapper.Map<IEnumerable<BlackLocalizacionesModel>>(localizaciones);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(message: "Error en mapear BlackLocalizaciones | " + ex.Message, TipoLog.LOG_INFO);
            }

            return model;
        }
    }
}
