/*
 * Converts the payroll 1.2 deductions summary between its shared model and its database record in
 * both directions, and turns a sequence of records into models. Each converter builds its own
 * AutoMapper configuration on every call, so the methods share no state and can be called in any
 * order. A failure never reaches the caller as an exception.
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
    /// Maps the payroll 1.2 deductions summary between the model and the database record; errors are logged and the
    /// collection mapper then returns null.
    /// </summary>
    public static class DeduccionesExtension
    {
        public static Entidades.Deducciones MapingModelToEntities(this Modelos.DeduccionesModel model)
        {
            // Preset to a blank record, so if the mapping below throws, the caller gets this
            // default-filled object instead of an exception.
            Entidades.Deducciones entidad = new Entidades.Deducciones();
            try
            {
                // A fresh configuration on every call pays the setup cost each time. Only members
                // with the same name on both types are copied, and any other record member keeps
                // its default.
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Modelos.DeduccionesModel, Entidades.Deducciones>());

                IMapper mapper = config.CreateMapper();

                entidad = mapper.Map<Modelos.DeduccionesModel, Entidades.Deducciones>(model);
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, and the exception is swallowed. A caller
                // therefore cannot tell a failed mapping from a record that simply holds default
                // values.
                LoggerService.LogError("Error en mapear Deducciones Nomina 1.2 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return entidad;
        }

        public static Modelos.DeduccionesModel MapingEntitiesToModel(this Entidades.Deducciones entidad)
        {
            // As in the opposite direction, a blank model is what comes back when the mapping
            // fails.
            Modelos.DeduccionesModel model = new Modelos.DeduccionesModel();
            try
            {
                // AutoMapper maps one direction per CreateMap call, so the record-to-model map is
                // declared here rather than reusing the one above.
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Entidades.Deducciones, Modelos.DeduccionesModel>());

                IMapper mapper = config.CreateMapper();

                model = mapper.Map<Entidades.Deducciones, Modelos.DeduccionesModel>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Deducciones Nomina 1.2 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return model;
        }

        public static IEnumerable<Modelos.DeduccionesModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Entidades.Deducciones> entidades)
        {
            IEnumerable<Modelos.DeduccionesModel> models = null;
            try
            {
                // Only the element map is registered. AutoMapper applies it to each item of the
                // sequence, so three records give three models in the same order.
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Entidades.Deducciones, Modelos.DeduccionesModel>());

                IMapper mapper = config.CreateMapper();

                models = mapper.Map<IEnumerable<Modelos.DeduccionesModel>>(entidades);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Deducciones Nomina 1.2 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return models;
        }

        /// <summary>
        /// Maps the parsed CFDI node to the record the import stores; the mapping is the one written in
        /// VersionImpresaPDF (DeduccionesExtension).
        /// </summary>
        public static Entidades.Deducciones MapingCFDIToModel(this global::CFDI.src.Complementos.Nomina.Deducciones deduccionesCFDI, string uuid, string IdGuidNomina, TipoProcedencia TipoProcedencia, string IdGuidDeducciones)
            => VersionImpresaPDF.src.Mappers.CFDIApi.Nomina12.DeduccionesExtension.MapingCFDIToModel(deduccionesCFDI, uuid, IdGuidNomina, TipoProcedencia, IdGuidDeducciones);
    }
}
