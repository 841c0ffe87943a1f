/*
 * Converts logo entities and logo models in both directions, for single objects and for sequences.
 * Each method builds its own AutoMapper configuration with one map in the needed direction, so the
 * methods share no state and can be called in any order. Every exception is logged under the same
 * message and swallowed. Single-object methods then return a new empty instance, while sequence
 * methods return null.
 */
using AutoMapper;
using Common.Loggin;
using Common.src.Entidades.Catalogos;
using Common.src.Model.Catalogos;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mapping.Catalogos
{
    public static class LogoMapping
    {

        /// <summary>
        /// A failure returns the new empty entity created above, never null.
        /// </summary>
        public static Logos MapingModelToEntities(this LogoModel model)
        {
            Logos e = new Logos();
            try
            {
                IMapper iMapper = new MapperConfiguration(cfg => {
                    cfg.CreateMap<LogoModel, Logos>();
                }).CreateMapper();
                e = iMapper.Map<LogoModel, Logos>(model);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Logos" + " | " + ex.Message);
            }

            return e;
        }

        /// <summary>
        /// A failure returns an empty model, so callers cannot tell a failed mapping from a logo
        /// with no data by the result alone.
        /// </summary>
        public static LogoModel MapingEntitiesToModel(this Logos entitie)
        {
            LogoModel model = new LogoModel();
            try
            {
                IMapper iMapper = new MapperConfiguration(cfg => {
                    cfg.CreateMap<Logos, LogoModel>();
                }).CreateMapper();
                model = iMapper.Map<Logos, LogoModel>(entitie);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Logos" + " | " + ex.Message);
            }
            return model;
        }

        /// <summary>
        /// Maps each element with the single configured map; returns null if mapping throws.
        /// </summary>
        public static IEnumerable<LogoModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Logos> entities)
        {
            IEnumerable<LogoModel> model = null;
            try
            {
                IMapper iMapper = new MapperConfiguration(cfg => {
                    cfg.CreateMap<Logos, LogoModel>();
                }).CreateMapper();
                model = iMapper.Map<IEnumerable<LogoModel>>(entities);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Logos" + " | " + ex.Message);
            }
            return model;
        }

        /// <summary>
        /// The reverse sequence direction; like the one above it returns null on failure.
        /// </summary>
        public static IEnumerable<Logos> MapingIEnumerableModelToEntities(this IEnumerable<LogoModel> entities)
        {
            IEnumerable<Logos> model = null;
            try
            {
                IMapper iMapper = new MapperConfiguration(cfg => {
                    cfg.CreateMap<LogoModel, Logos>();
                }).CreateMapper();
                model = iMapper.Map<IEnumerable<Logos>>(entities);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Logos" + " | " + ex.Message);
            }
            return model;
        }

    }

}
