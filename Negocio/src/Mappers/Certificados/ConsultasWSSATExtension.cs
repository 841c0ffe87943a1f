/*
 * Converts tax-authority query records between ConsultaWSSATModel and ConsultasWSSAT as extension
 * methods: single records in both directions, and collections from entity to model only. A new
 * AutoMapper configuration is built inside every call, so calls share no mapper state and can run
 * in any order. Mapping exceptions never reach the caller: each is logged through LoggerService,
 * and the method returns an empty object for a single record or null for a collection.
 */
using System;
using System.Collections.Generic;
using Common.src.Entidades.Certificados;
using AutoMapper;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Certificados;

namespace Negocio.src.Mappers.Certificados
{
    /// <summary>
    /// Maps tax-authority web service query records between model and entity.
    /// </summary>
    public static class ConsultasWSSATExtension
    {
        public static ConsultasWSSAT MapingModelToEntity(this ConsultaWSSATModel model)
        {
            ConsultasWSSAT modelWSSAT = new ConsultasWSSAT();
            try
            {
                // The explicit member rule names the same source property, so it behaves like the
                // default name match.
                var mapper = new MapperConfiguration(
                    cfg => cfg.CreateMap<ConsultaWSSATModel, ConsultasWSSAT>()
                        .ForMember(dest => dest.TotalCFDIS, map => map.MapFrom(source => source.TotalCFDIS))
                ).CreateMapper();

                // If mapping throws, the empty entity created above is returned.
                modelWSSAT = mapper.Map<ConsultaWSSATModel, ConsultasWSSAT>(model);
            }
            catch (Exception e)
            {
                // The message carries the label shown here plus the exception text, so only the
                // text tells which record type failed.
                LoggerService.LogError("Error en mapear CerExtension | " + e.Message, TipoLog.LOG_INFO);
            }
            return modelWSSAT;
        }
        public static ConsultaWSSATModel MapingEntitiesToModel(this ConsultasWSSAT cer)
        {
            ConsultaWSSATModel cerModel = new ConsultaWSSATModel();
            try
            {
                // Unlike the model-to-entity direction, this map has no explicit member rule, so
                // every member is matched by name alone.
                var mapper = new MapperConfiguration(
                cfg => cfg.CreateMap<ConsultasWSSAT, ConsultaWSSATModel>()
                ).CreateMapper();

                // A successful map returns a new model that replaces the preset empty one.
                cerModel = mapper.Map<ConsultasWSSAT, ConsultaWSSATModel>(cer);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear MapingEntitiesToModel | " + e.Message, TipoLog.LOG_INFO);
            }

            return cerModel;
        }

        /// <summary>
        /// Returns null when mapping fails; callers should check before enumerating.
        /// </summary>
        public static IEnumerable<ConsultaWSSATModel> MapingIEnumerableEntitiesToModel(this IEnumerable<ConsultasWSSAT> cer)
        {
            IEnumerable<ConsultaWSSATModel> cerModel = null;
            try
            {
                // Built per call, so each collection conversion pays the configuration cost again.
                var mapper = new MapperConfiguration(
                cfg => cfg.CreateMap<ConsultasWSSAT, ConsultaWSSATModel>()
                ).CreateMapper();

                // Every element uses the single entity-to-model map configured above.
                cerModel = mapper.Map<IEnumerable<ConsultaWSSATModel>>(cer);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear MapingIEnumerableEntitiesToModel | " + e.Message, TipoLog.LOG_INFO);
            }

            // Null here means the map threw; an empty input sequence maps to an empty result
            // instead.
            return cerModel;
        }
    }
}
