/*
 * Converts employee catalog records between EmpleadoModel and the Empleado entity, one at a time
 * or as a sequence of entities. Every call creates a fresh AutoMapper configuration holding only
 * the one direction it needs, and relies on properties having the same names on both types. No
 * method throws. Errors are logged with an "Empleado" prefix, after which the single-object
 * methods return the empty instance created at the start and the sequence method returns null.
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

    public static class EmpleadoMapping
    {
        public static Empleado MapingModelToEntities(this EmpleadoModel model)
        {
            // Created up front so that a failed mapping still returns an object, though one with
            // no copied values.
            Empleado entitie = new Empleado();

            try
            {
                var config = new MapperConfiguration(
                                                        cfg => cfg.CreateMap<EmpleadoModel, Empleado>());
                IMapper iMapper = config.CreateMapper();
                entitie = iMapper.Map<EmpleadoModel, Empleado>(model);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(message: "Error en mapear Empleado | " + ex.Message, TipoLog.LOG_INFO);
            }

            return entitie;
        }

        public static EmpleadoModel MapingEntitiesToModel(this Empleado entitie)
        {
            EmpleadoModel model = new EmpleadoModel();

            try
            {
                var config = new MapperConfiguration(
                                                        cfg => cfg.CreateMap<Empleado, EmpleadoModel>());
                IMapper iMapper = config.CreateMapper();
                model = iMapper.Map<Empleado, EmpleadoModel>(entitie);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(message: "Error en mapear Empleado | " + ex.Message, TipoLog.LOG_INFO);
            }

            return model;
        }

        public static IEnumerable<EmpleadoModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Empleado> entities)
        {
            IEnumerable<EmpleadoModel> model = null;
            try
            {
                var config = new MapperConfiguration(
                                                        cfg => cfg.CreateMap<Empleado, EmpleadoModel>());
                IMapper iMapper = config.CreateMapper();
                // Each entity in the sequence is mapped with the Empleado-to-EmpleadoModel map. A
                // failure on any element discards the whole result and leaves null.
                model = iMapper.Map<IEnumerable<EmpleadoModel>>(entities);
            }
            catch (Exception ex)
            {
                LoggerService.LogError(message: "Error en mapear Empleado | " + ex.Message, TipoLog.LOG_INFO);
            }

            return model;
        }
    }
}
