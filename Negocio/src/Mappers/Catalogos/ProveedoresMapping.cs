/*
 * Maps supplier catalog data between ProveedorModel and the Proveedor entity in both directions,
 * and maps entity sequences to model sequences. Each method constructs its own AutoMapper
 * configuration with one map on every call, so property names must match on both types for values
 * to be copied. Errors never leave these methods: they are logged with a "Proveedor" prefix, and
 * the caller receives a blank object, or null from the sequence version.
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

    public static class ProveedoresMapping
    {
        public static Proveedor MapingModelToEntities(this ProveedorModel model)
        {
            // Returned unchanged when mapping throws, so an empty Proveedor can mean the mapping
            // failed.
            Proveedor entitie = new Proveedor();

            try
            {
                var config = new MapperConfiguration(
                                                        cfg => cfg.CreateMap<ProveedorModel, Proveedor>());
                IMapper iMapper = config.CreateMapper();
                entitie = iMapper.Map<ProveedorModel, Proveedor>(model);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(message: "Error en mapear Proveedor | " + ex.Message, TipoLog.LOG_INFO);
            }

            return entitie;
        }

        public static ProveedorModel MapingEntitiesToModel(this Proveedor entitie)
        {
            ProveedorModel model = new ProveedorModel();

            try
            {
                // Registers only the entity-to-model direction, which is the one this method
                // needs.
                var config = new MapperConfiguration(
                                                        cfg => cfg.CreateMap<Proveedor, ProveedorModel>());
                IMapper iMapper = config.CreateMapper();
                model = iMapper.Map<Proveedor, ProveedorModel>(entitie);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(message: "Error en mapear Proveedor | " + ex.Message, TipoLog.LOG_INFO);
            }

            return model;
        }

        public static IEnumerable<ProveedorModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Proveedor> entities)
        {
            // Null is the fallback when the sequence mapping fails.
            IEnumerable<ProveedorModel> model = null;
            try
            {
                var config = new MapperConfiguration(
                                                        cfg => cfg.CreateMap<Proveedor, ProveedorModel>());
                IMapper iMapper = config.CreateMapper();
                model = iMapper.Map<IEnumerable<ProveedorModel>>(entities);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(message: "Error en mapear Proveedor | " + ex.Message, TipoLog.LOG_INFO);
            }

            return model;
        }
    }
}
