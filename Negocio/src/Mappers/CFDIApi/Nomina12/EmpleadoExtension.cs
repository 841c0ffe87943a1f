/*
 * Each AutoMapper method builds a fresh MapperConfiguration for one type pair on every call, maps
 * the input, and catches any exception. The two single-object mappers start from a newly
 * constructed object, so a failure returns a blank record rather than null. MapingCFDIToModel has
 * no logic of its own and forwards the parsed node to the VersionImpresaPDF mapper.
 */
using AutoMapper;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mappers.CFDIApi.Nomina12
{
    using Entidades = AccesoDatos.Entities.Nomina.Nomina12;
    using Modelos = Common.src.Model.Nomina._1_2;

    /// <summary>
    /// Maps the payroll 1.2 employee between the model and the database record; errors are logged and the
    /// collection mapper then returns null.
    /// </summary>
    public static class EmpleadoExtension
    {
        public static Entidades.Empleado MapingModelToEntities(this Modelos.EmpleadoModel model)
        {
            // This blank instance is the fallback result when mapping throws.
            Entidades.Empleado entidad = new Entidades.Empleado();
            try
            {
                // The configuration is rebuilt on every call, so each mapping pays the setup cost.
                // Only members that AutoMapper's conventions match are copied.
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Modelos.EmpleadoModel, Entidades.Empleado>());

                IMapper mapper = config.CreateMapper();

                entidad = mapper.Map<Modelos.EmpleadoModel, Entidades.Empleado>(model);
            }
            catch (Exception ex)
            {
                // The exception is swallowed, and the caller gets the blank Empleado built above,
                // which looks like an empty record.
                LoggerService.LogError("Error en mapear Empleado Nomina 1.2 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return entidad;
        }

        /// <summary>
        /// This is the reverse direction of MapingModelToEntities, with the same fallback to an
        /// empty EmpleadoModel on error.
        /// </summary>
        public static Modelos.EmpleadoModel MapingEntitiesToModel(this Entidades.Empleado entidad)
        {
            Modelos.EmpleadoModel model = new Modelos.EmpleadoModel();
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Entidades.Empleado, Modelos.EmpleadoModel>());

                IMapper mapper = config.CreateMapper();

                model = mapper.Map<Entidades.Empleado, Modelos.EmpleadoModel>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Empleado Nomina 1.2 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return model;
        }

        public static IEnumerable<Modelos.EmpleadoModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Entidades.Empleado> entidades)
        {
            IEnumerable<Modelos.EmpleadoModel> models = null;
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Entidades.Empleado, Modelos.EmpleadoModel>());

                IMapper mapper = config.CreateMapper();

                // Mapping to IEnumerable makes AutoMapper enumerate the source here, so any
                // deferred query behind entidades runs at this point.
                models = mapper.Map<IEnumerable<Modelos.EmpleadoModel>>(entidades);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Empleado Nomina 1.2 | " + ex.Message, TipoLog.LOG_INFO);
            }

            // This is null only when mapping threw, so callers must check it before enumerating.
            return models;
        }

        /// <summary>
        /// Maps the parsed CFDI node to the record the import stores; the mapping is the one written in
        /// VersionImpresaPDF (EmpleadoExtension).
        /// </summary>
        public static Entidades.Empleado MapingCFDIToModel(this global::CFDI.src.Complementos.Nomina.Empleado empleadoCFDI, string uuid, string IdGuidNomina, TipoProcedencia TipoProcedencia, string IdGuidEmpleado)
            => VersionImpresaPDF.src.Mappers.CFDIApi.Nomina12.EmpleadoExtension.MapingCFDIToModel(empleadoCFDI, uuid, IdGuidNomina, TipoProcedencia, IdGuidEmpleado);
    }
}
