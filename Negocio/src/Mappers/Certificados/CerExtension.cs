/*
 * Converts certificate data between CerModel and Cer as extension methods: single objects in both
 * directions, and collections from entity to model only. Each method builds a fresh AutoMapper
 * configuration on every call, so no mapper state is shared and no setup order is needed. Any
 * exception is caught, logged through LoggerService with a label naming the method, and the method
 * returns its preset value instead of throwing.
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
    /// Maps certificate records between model and entity by matching property names.
    /// </summary>
    public static class CerExtension
    {
        /// <summary>
        /// Returns an empty entity, not null, if mapping throws.
        /// </summary>
        public static Cer MapingModelToEntity(this CerModel cerModel)
        {
            Cer cer = new Cer();
            try
            {
                // The map copies only members whose names match; a destination member with no
                // matching source name keeps its default.
                var mapper = new MapperConfiguration(
                cfg => cfg.CreateMap<CerModel, Cer>()
                ).CreateMapper();

                // Map creates a new Cer and replaces the preset one, so the preset is only what a
                // failed map returns.
                cer = mapper.Map<CerModel, Cer>(cerModel);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear CerExtension | " + e.Message, TipoLog.LOG_INFO);
            }

            return cer;
        }
        public static CerModel MapingEntitiesToModel(this Cer cer)
        {
            // Preset returned as is when the map below throws.
            CerModel cerModel = new CerModel();
            try
            {
                var mapper = new MapperConfiguration(
                cfg => cfg.CreateMap<Cer, CerModel>()
                ).CreateMapper();

                cerModel = mapper.Map<Cer, CerModel>(cer);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear MapingEntitiesToModel | " + e.Message, TipoLog.LOG_INFO);
            }

            return cerModel;
        }

        /// <summary>
        /// Returns null on failure, unlike the single-item methods, which return an empty object.
        /// </summary>
        public static IEnumerable<CerModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Cer> cer)
        {
            // Left null so a failed map returns null, not an empty sequence.
            IEnumerable<CerModel> cerModel = null;
            try
            {
                var mapper = new MapperConfiguration(
                cfg => cfg.CreateMap<Cer, CerModel>()
                ).CreateMapper();

                // Each element goes through the Cer-to-CerModel map; AutoMapper handles the
                // sequence without a map of its own.
                cerModel = mapper.Map<IEnumerable<CerModel>>(cer);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear MapingIEnumerableEntitiesToModel | " + e.Message, TipoLog.LOG_INFO);
            }

            return cerModel;
        }
    }
}
