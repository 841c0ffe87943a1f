/*
 * Converts the authentication entity to its model and back, and maps sequences of entities to
 * models. The hand-written entity-to-model method copies four fields and stamps the time, while
 * the other methods build a fresh AutoMapper configuration on every call, so no mapper state is
 * shared and calls can come in any order. Every method catches any exception, logs its message
 * through LoggerService and returns whatever the result variable held at that moment.
 */
using AutoMapper;
using Common.Loggin;
using Common.src.Entidades.Auth;
using Common.src.Model.BlackList;
using Common.src.Model.DrariVex;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mapping.BlackList
{
    public static class AutenticacionMapping
    {

        /// <summary>
        /// Copies identity, RFC, password and token by hand; a null entity throws on the first
        /// read, which the catch below handles, so the caller gets an empty model instead of an
        /// exception.
        /// </summary>
        public static AutenticacionModel MappingAutenticacionToModel(this Autenticacion entity)
        {
            AutenticacionModel model = new AutenticacionModel();
            try
            {
                model.IdAutenticacion               = entity.IdAutenticacion;
                model.RFC                           = entity.RFC;
                model.Password                      = entity.Password;
                model.Token                         = entity.Token;
                // The date is the moment of mapping on the local clock, not a value read from the
                // entity.
                model.FechaAutenticacion            = DateTime.Now;
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear MappingAutenticacionToModel" + " | " + ex.Message);
            }
            return model;
        }

        /// <summary>
        /// On failure the new empty entity created above is returned, never null.
        /// </summary>
        public static Autenticacion MapingModelToEntities(this AutenticacionModel model)
        {
            Autenticacion contribuyente = new Autenticacion();
            try
            {
                IMapper iMapper = new MapperConfiguration(cfg => {
                    cfg.CreateMap<AutenticacionModel, Autenticacion>();
                }).CreateMapper();
                contribuyente = iMapper.Map<AutenticacionModel, Autenticacion>(model);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear BlackContribuyentes" + " | " + ex.Message);
            }
            return contribuyente;
        }

        public static AutenticacionModel MapingEntitiesToModel(this Autenticacion contribuyente)
        {
            AutenticacionModel model = new AutenticacionModel();
            try
            {
                IMapper iMapper = new MapperConfiguration(cfg => {
                    cfg.CreateMap<Autenticacion, AutenticacionModel>();
                }).CreateMapper();
                model = iMapper.Map<Autenticacion, AutenticacionModel>(contribuyente);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear BlackContribuyentes" + " | " + ex.Message);
            }
            return model;
        }

        /// <summary>
        /// Returns null if mapping fails, unlike the single-object methods here, which fall back to
        /// a new empty instance.
        /// </summary>
        public static IEnumerable<AutenticacionModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Autenticacion> entity)
        {
            IEnumerable< AutenticacionModel> model = null;
            try
            {
                IMapper iMapper = new MapperConfiguration(cfg => {
                    cfg.CreateMap<Autenticacion, AutenticacionModel>();
                }).CreateMapper();
                model = iMapper.Map<IEnumerable< AutenticacionModel>>(entity);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear BlackContribuyentes" + " | " + ex.Message);
            }
            return model;
        }

    }

}
