/*
 * Each AutoMapper method creates its own MapperConfiguration for one direction on every call and
 * catches any exception during mapping. The single-record mappers then hand back the freshly
 * constructed, empty object they started with. The collection mapper has no such default.
 * MapingCFDIToModel only forwards the parsed Entidad node, the UUID, the procedencia and the
 * patron GUID to the VersionImpresaPDF mapper.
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
    /// Maps the payroll 1.2 SNCF entity between the model and the database record; errors are logged and the
    /// collection mapper then returns null.
    /// </summary>
    public static class EntidadSNCFExtension
    {
        public static Entidades.EntidadSNCF MapingModelToEntities(this Modelos.EntidadSNCFModel model)
        {
            // If mapping throws, this blank record is what the caller receives instead of null.
            Entidades.EntidadSNCF entidad = new Entidades.EntidadSNCF();
            try
            {
                // The setup is built per call and discarded, so no map is shared between calls.
                // Members are copied only where AutoMapper's conventions pair them.
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Modelos.EntidadSNCFModel, Entidades.EntidadSNCF>());

                IMapper mapper = config.CreateMapper();

                entidad = mapper.Map<Modelos.EntidadSNCFModel, Entidades.EntidadSNCF>(model);
            }
            catch (Exception ex)
            {
                // The exception is not rethrown, so callers cannot tell a failed map from a record
                // whose fields were empty.
                LoggerService.LogError("Error en mapear EntidadSNCF Nomina 1.2 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return entidad;
        }

        /// <summary>
        /// This is the reverse of MapingModelToEntities, falling back the same way to an empty
        /// EntidadSNCFModel when mapping throws.
        /// </summary>
        public static Modelos.EntidadSNCFModel MapingEntitiesToModel(this Entidades.EntidadSNCF entidad)
        {
            Modelos.EntidadSNCFModel model = new Modelos.EntidadSNCFModel();
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Entidades.EntidadSNCF, Modelos.EntidadSNCFModel>());

                IMapper mapper = config.CreateMapper();

                model = mapper.Map<Entidades.EntidadSNCF, Modelos.EntidadSNCFModel>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear EntidadSNCF Nomina 1.2 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return model;
        }

        /// <summary>
        /// The sequence is mapped element by element using the single-type map configured below.
        /// </summary>
        public static IEnumerable<Modelos.EntidadSNCFModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Entidades.EntidadSNCF> entidades)
        {
            IEnumerable<Modelos.EntidadSNCFModel> models = null;
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Entidades.EntidadSNCF, Modelos.EntidadSNCFModel>());

                IMapper mapper = config.CreateMapper();

                // AutoMapper walks the whole source during this call, so a lazily built entidades
                // sequence is evaluated here.
                models = mapper.Map<IEnumerable<Modelos.EntidadSNCFModel>>(entidades);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear EntidadSNCF Nomina 1.2 | " + ex.Message, TipoLog.LOG_INFO);
            }

            // Unlike the single-record mappers, a failure here yields null, so callers must check
            // before enumerating.
            return models;
        }

        /// <summary>
        /// Maps the parsed CFDI node to the record the import stores; the mapping is the one written in
        /// VersionImpresaPDF (EntidadSNCFExtension).
        /// </summary>
        public static Entidades.EntidadSNCF MapingCFDIToModel(this global::CFDI.src.Complementos.Nomina.Entidad entidadCFDI, string uuid, TipoProcedencia TipoProcedencia, string IdGuidPatron)
            => VersionImpresaPDF.src.Mappers.CFDIApi.Nomina12.EntidadSNCFExtension.MapingCFDIToModel(entidadCFDI, uuid, TipoProcedencia, IdGuidPatron);
    }
}
