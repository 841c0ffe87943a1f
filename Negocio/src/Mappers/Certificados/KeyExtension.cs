/*
 * Converts Key entities to and from KeyModel, both singly and as a sequence of entities. Every
 * call creates a one-map AutoMapper configuration and copies properties matched by name.
 * Exceptions are logged, with the method or class name in the message, and swallowed. After a
 * failure the single-object calls return a blank instance and the sequence call returns null.
 */
namespace Negocio.src.Mappers.Certificados
{
    using AutoMapper;
    using Common.Loggin;
    using Common.src.Entidades.Certificados;
    using Common.src.Enum;
    using Common.src.Model.Certificados;
    using System;
    using System.Collections.Generic;

    public static class KeyExtension
    {
        public static Key MapingModelToEntity(this KeyModel keyModel)
        {
            // Kept as the result when mapping throws, so a blank Key comes back rather than an
            // exception.
            Key keyEntiti = new Key();

            try
            {
                var config = new MapperConfiguration(
                                                        cfg => cfg.CreateMap<KeyModel, Key>());
                IMapper iMapper = config.CreateMapper();
                keyEntiti = iMapper.Map<KeyModel, Key>(keyModel);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(message: "Error en mapear KeyExtension | " + ex.Message, TipoLog.LOG_INFO);
            }

            return keyEntiti;
        }

        public static KeyModel MapingEntitiesToModel(this Key key)
        {
            // Only overwritten when the mapping below succeeds.
            KeyModel keyModel = new KeyModel();

            try
            {
                var config = new MapperConfiguration(
                                                        cfg => cfg.CreateMap<Key, KeyModel>());
                IMapper iMapper = config.CreateMapper();
                keyModel = iMapper.Map<Key, KeyModel>(key);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(message: "Error en mapear MapingEntitiesToModel | " + ex.Message, TipoLog.LOG_INFO);
            }

            return keyModel;
        }

        public static IEnumerable<KeyModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Key> key)
        {
            // Null is returned when the mapping fails, so check the result before enumerating it.
            IEnumerable<KeyModel> keyModel = null;
            try
            {
                var config = new MapperConfiguration(
                                                        cfg => cfg.CreateMap<Key, KeyModel>());
                IMapper iMapper = config.CreateMapper();
                keyModel = iMapper.Map<IEnumerable<KeyModel>>(key);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(message: "Error en mapear MapingIEnumerableEntitiesToModel | " + ex.Message, TipoLog.LOG_INFO);
            }

            return keyModel;
        }
    }
}
