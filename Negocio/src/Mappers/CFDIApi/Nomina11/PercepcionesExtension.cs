/*
 * Converts the payroll 1.1 perceptions summary between the business model and the storage entity
 * with AutoMapper, and delegates the import of a parsed CFDI perceptions node to the
 * VersionImpresaPDF mapper with the same name. Each AutoMapper method builds its own
 * single-direction configuration on every call. Nothing is kept between calls, so the methods do
 * not depend on call order. The CFDI method takes two keys, IdGuidNomina and IdGuidPercepciones,
 * and passes them through unchanged in that order. Procedence comes before the UUID.
 */
using AutoMapper;
using Common.Loggin;
using Common.src.Enum;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mappers.CFDIApi.Nomina11
{
    using Entidades = AccesoDatos.Entities.Nomina.Nomina11;
    using Modelos = Common.src.Model.Nomina._1_1;

    /// <summary>
    /// Maps the payroll 1.1 perceptions summary between the model and the database record; errors are logged and the
    /// collection mapper then returns null.
    /// </summary>
    public static class PercepcionesExtension
    {
        /// <summary>
        /// Property values reach the entity only where names match. Anything else on the entity
        /// keeps the default from its constructor.
        /// </summary>
        public static Entidades.Percepciones MapingModelToEntities(this Modelos.PercepcionesModel model)
        {
            // Kept as the result if configuration or mapping throws, so this method does not
            // return null when the map fails.
            Entidades.Percepciones entidad = new Entidades.Percepciones();
            try
            {
                // A new configuration is created on each call. The only map it registers is model
                // to entity.
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Modelos.PercepcionesModel, Entidades.Percepciones>());

                IMapper mapper = config.CreateMapper();

                entidad = mapper.Map<Modelos.PercepcionesModel, Entidades.Percepciones>(model);
            }
            catch (Exception ex)
            {
                // Logs the message without the stack trace and does not rethrow.
                LoggerService.LogError("Error en mapear Percepciones Nomina 1.1 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return entidad;
        }

        /// <summary>
        /// Mirror of MapingModelToEntities: a matching-name copy into a new model, with an empty
        /// model returned on failure.
        /// </summary>
        public static Modelos.PercepcionesModel MapingEntitiesToModel(this Entidades.Percepciones entidad)
        {
            Modelos.PercepcionesModel model = new Modelos.PercepcionesModel();
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Entidades.Percepciones, Modelos.PercepcionesModel>());

                IMapper mapper = config.CreateMapper();

                model = mapper.Map<Entidades.Percepciones, Modelos.PercepcionesModel>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Percepciones Nomina 1.1 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return model;
        }

        /// <summary>
        /// Applies the entity-to-model element map to each item, keeping source order.
        /// </summary>
        public static IEnumerable<Modelos.PercepcionesModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Entidades.Percepciones> entidades)
        {
            IEnumerable<Modelos.PercepcionesModel> models = null;
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Entidades.Percepciones, Modelos.PercepcionesModel>());

                IMapper mapper = config.CreateMapper();

                // The result is assigned only when Map returns normally.
                models = mapper.Map<IEnumerable<Modelos.PercepcionesModel>>(entidades);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Percepciones Nomina 1.1 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return models;
        }

        /// <summary>
        /// Maps the parsed CFDI node to the record the import stores; the mapping is the one written in
        /// VersionImpresaPDF (PercepcionesExtension).
        /// </summary>
        public static Entidades.Percepciones MapingCFDIToModel(global::CFDI.src.Complementos.Nomina.Percepciones percepcionesCFDI, TipoProcedencia TipoProcedencia, string uuid, string IdGuidNomina, string IdGuidPercepciones)
            => VersionImpresaPDF.src.Mappers.CFDIApi.Nomina11.PercepcionesExtension.MapingCFDIToModel(percepcionesCFDI, TipoProcedencia, uuid, IdGuidNomina, IdGuidPercepciones);
    }
}
