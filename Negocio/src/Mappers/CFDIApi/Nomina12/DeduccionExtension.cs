/*
 * Converts payroll 1.2 deduction records between the business model and the storage entity with
 * AutoMapper, and delegates the import of a parsed CFDI deduction line to the VersionImpresaPDF
 * mapper with the same name. Each AutoMapper method declares one map in one direction on every
 * call, and nothing is shared between calls. Exceptions are caught and logged. The single-item
 * methods then return a newly created default-valued object. The CFDI method extends
 * DetalleNomina, the same node type that PercepcionExtension reads earnings from, and takes the
 * UUID, then the procedence, then the IdGuidDeducciones parent key.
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
    /// Maps the payroll 1.2 deduction between the model and the database record; errors are logged and the
    /// collection mapper then returns null.
    /// </summary>
    public static class DeduccionExtension
    {
        /// <summary>
        /// Copies values by matching property names. Entity members without a same-named model
        /// property stay at their defaults.
        /// </summary>
        public static Entidades.Deduccion MapingModelToEntities(this Modelos.DeduccionModel model)
        {
            // This empty entity is what the caller gets if configuration or mapping throws.
            Entidades.Deduccion entidad = new Entidades.Deduccion();
            try
            {
                // A new configuration is built for each call, with only the model-to-entity map.
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Modelos.DeduccionModel, Entidades.Deduccion>());

                IMapper mapper = config.CreateMapper();

                entidad = mapper.Map<Modelos.DeduccionModel, Entidades.Deduccion>(model);
            }
            catch (Exception ex)
            {
                // Logs the exception message only and does not rethrow.
                LoggerService.LogError("Error en mapear Deduccion Nomina 1.2 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return entidad;
        }

        /// <summary>
        /// Reverse direction of MapingModelToEntities, with the same fallback to an empty instance
        /// on failure.
        /// </summary>
        public static Modelos.DeduccionModel MapingEntitiesToModel(this Entidades.Deduccion entidad)
        {
            Modelos.DeduccionModel model = new Modelos.DeduccionModel();
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Entidades.Deduccion, Modelos.DeduccionModel>());

                IMapper mapper = config.CreateMapper();

                model = mapper.Map<Entidades.Deduccion, Modelos.DeduccionModel>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Deduccion Nomina 1.2 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return model;
        }

        /// <summary>
        /// Maps each deduction with the same element rule as MapingEntitiesToModel, keeping source
        /// order.
        /// </summary>
        public static IEnumerable<Modelos.DeduccionModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Entidades.Deduccion> entidades)
        {
            IEnumerable<Modelos.DeduccionModel> models = null;
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Entidades.Deduccion, Modelos.DeduccionModel>());

                IMapper mapper = config.CreateMapper();

                models = mapper.Map<IEnumerable<Modelos.DeduccionModel>>(entidades);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Deduccion Nomina 1.2 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return models;
        }

        /// <summary>
        /// Maps the parsed CFDI node to the record the import stores; the mapping is the one written in
        /// VersionImpresaPDF (DeduccionExtension).
        /// </summary>
        public static Entidades.Deduccion MapingCFDIToModel(this global::CFDI.src.Complementos.Nomina.DetalleNomina deduccionCFDI, string uuid, TipoProcedencia TipoProcedencia, string IdGuidDeducciones)
            => VersionImpresaPDF.src.Mappers.CFDIApi.Nomina12.DeduccionExtension.MapingCFDIToModel(deduccionCFDI, uuid, TipoProcedencia, IdGuidDeducciones);
    }
}
