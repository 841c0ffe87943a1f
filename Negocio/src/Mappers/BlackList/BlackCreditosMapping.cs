/*
 * Turns blacklist credit records from the API into BlackCreditosModel objects and converts those
 * models to and from the BlackCreditos entity. API data is copied by hand with type conversions,
 * and a record that fails to convert is logged and left out while the rest are kept. The
 * model/entity conversions build an AutoMapper configuration on each call and depend on matching
 * property names. Errors are logged and swallowed, so every method returns a fallback instead of
 * throwing.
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

    public static class BlackCreditosMapping
    {
        public static List<BlackCreditosModel> MappingAPiBlackToModel(this List<Credito> creditos)
        {
            // Created before the try so that a null input list, which makes the foreach throw into
            // the outer catch, still returns an empty list rather than null.
            List<BlackCreditosModel> model = new List<BlackCreditosModel>();

            try
            {
                foreach (var item in creditos)
                {
                    // Because model.Add is the last step of this per-item try, a record that
                    // throws anywhere is never added half-filled. For example, three credits where
                    // the second has an unparseable fechaActualizacion give a two-element list
                    // holding the first and third in their original order.
                    try
                    {
                        BlackCreditosModel creditoModel = new BlackCreditosModel();
                        creditoModel.Supuesto = item.supuesto.ToString();
                        // Convert.ToDateTime parses with the current culture; a null value gives
                        // DateTime.MinValue, and unparseable text skips only that record.
                        creditoModel.FechaPrimeraPublicacion = Convert.ToDateTime(item.fechaPrimeraPublicacion);
                        creditoModel.Monto = Convert.ToDouble(item.monto);
                        // fechaRegistroMonto is copied without any conversion, unlike the other
                        // date fields.
                        creditoModel.FechaRegistroMonto = item.fechaRegistroMonto;
                        creditoModel.FechaActualizacion = Convert.ToDateTime(item.fechaActualizacion);
                        model.Add(creditoModel);
                    }
                    catch (Exception ex)
                    {
                        LoggerService.LogError(message: "Error en mapear BlackCreditos | " + ex.Message, TipoLog.LOG_INFO);
                    }
                }
            }
            catch (Exception ex)
            {
                // Only failures outside the per-item block reach this catch, such as a null list;
                // items already added are still returned.
                LoggerService.LogError(message: "Error en mapear BlackCreditos | " + ex.Message, TipoLog.LOG_INFO);
            }

            return model;
        }

        public static BlackCreditos MapingModelToEntities(this BlackCreditosModel credeitoModel)
        {
            BlackCreditos entitie = new BlackCreditos();

            try
            {
                var config = new MapperConfiguration(
                                                       cfg => cfg.CreateMap<BlackCreditosModel, BlackCreditos>());
                IMapper iMapper = config.CreateMapper();
                entitie = iMapper.Map<BlackCreditosModel, BlackCreditos>(credeitoModel);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(message: "Error en mapear BlackCreditos | " + ex.Message, TipoLog.LOG_INFO);
            }

            // Returns the blank entity created above when mapping throws.
            return entitie;
        }

        public static BlackCreditosModel MapingEntitiesToModel(this BlackCreditos creditos)
        {
            BlackCreditosModel model = new BlackCreditosModel();

            try
            {
                var config = new MapperConfiguration(
                                                        cfg => cfg.CreateMap<BlackCreditos, BlackCreditosModel>());
                IMapper iMapper = config.CreateMapper();
                model = iMapper.Map<BlackCreditos, BlackCreditosModel>(creditos);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(message: "Error en mapear BlackCreditos | " + ex.Message, TipoLog.LOG_INFO);
            }

            return model;
        }

        public static IEnumerable<BlackCreditosModel> MapingIEnumerableEntitiesToModel(this IEnumerable<BlackCreditos> creditos)
        {
            // Null on failure, unlike the single-object methods, which return a blank instance.
            IEnumerable<BlackCreditosModel> model = null;
            try
            {
                var config = new MapperConfiguration(
                                                        cfg => cfg.CreateMap<BlackCreditos, BlackCreditosModel>());
                IMapper iMapper = config.CreateMapper();
                model = iMapper.Map<IEnumerable<BlackCreditosModel>>(creditos);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(message: "Error en mapear BlackCreditos | " + ex.Message, TipoLog.LOG_INFO);
            }

            return model;
        }
    }
}
