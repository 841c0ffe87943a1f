/*
 * Converts customer catalog data between the ClienteModel used by the business layer and the
 * Cliente entity, for single objects and for sequences of entities. Each method builds a one-map
 * AutoMapper configuration on every call, so copying depends on matching property names.
 * Exceptions are logged with a "Cliente" prefix and swallowed. After a failure the single-object
 * methods return a blank new instance and the sequence method returns null.
 */
namespace Negocio.src.Mappers.Catalogos
{
    using AutoMapper;
    using Common.Loggin;
    using Common.src.Entidades.Catalogos;
    using Common.src.Enum;
    using Common.src.Model.Catalogos;
    using System;
    using System.Collections.Generic;

    public static class ClienteMapping
    {
        public static Cliente MapingModelToEntities(this ClienteModel model)
        {
            Cliente entitie = new Cliente();

            try
            {
                // Only the ClienteModel-to-Cliente direction is registered here, so this
                // configuration cannot map the reverse.
                var config = new MapperConfiguration(
                                                        cfg => cfg.CreateMap<ClienteModel, Cliente>());
                IMapper iMapper = config.CreateMapper();
                entitie = iMapper.Map<ClienteModel, Cliente>(model);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(message: "Error en mapear Cliente | " + ex.Message, TipoLog.LOG_INFO);
            }

            return entitie;
        }

        public static ClienteModel MapingEntitiesToModel(this Cliente entitie)
        {
            // Left as the return value when mapping throws, so a blank ClienteModel can signal a
            // failed mapping.
            ClienteModel model = new ClienteModel();

            try
            {
                var config = new MapperConfiguration(
                                                        cfg => cfg.CreateMap<Cliente, ClienteModel>());
                IMapper iMapper = config.CreateMapper();
                model = iMapper.Map<Cliente, ClienteModel>(entitie);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(message: "Error en mapear Cliente | " + ex.Message, TipoLog.LOG_INFO);
            }

            return model;
        }

        public static IEnumerable<ClienteModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Cliente> entities)
        {
            // Stays null if mapping throws, so callers must check for null before enumerating.
            IEnumerable<ClienteModel> model = null;
            try
            {
                var config = new MapperConfiguration(
                                                        cfg => cfg.CreateMap<Cliente, ClienteModel>());
                IMapper iMapper = config.CreateMapper();
                model = iMapper.Map<IEnumerable<ClienteModel>>(entities);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(message: "Error en mapear Cliente | " + ex.Message, TipoLog.LOG_INFO);
            }

            return model;
        }
    }
}
