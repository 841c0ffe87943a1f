/*
 * Converts payroll 1.1 disability records between the business model and the storage entity, and
 * delegates the import of a parsed CFDI disability node to the VersionImpresaPDF mapper with the
 * same name. The three AutoMapper methods each create a throwaway configuration that registers a
 * single map in one direction. Nothing is cached or shared, so each call stands alone. Exceptions
 * are caught and logged, so they never reach the caller. The CFDI method is not an extension, and
 * its parameters run node, procedence, UUID and then the related key.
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
    /// Maps the payroll 1.1 disability between the model and the database record; errors are logged and the
    /// collection mapper then returns null.
    /// </summary>
    public static class IncapacidadExtension
    {
        /// <summary>
        /// The result comes from AutoMapper's name-matching convention. A property present only on
        /// the entity stays at its default after the copy.
        /// </summary>
        public static Entidades.Incapacidad MapingModelToEntities(this Modelos.IncapacidadModel model)
        {
            Entidades.Incapacidad entidad = new Entidades.Incapacidad();
            try
            {
                // The configuration is built and discarded on every call. Because it registers
                // only this one map, a nested complex member with no map of its own would make Map
                // throw into the catch below.
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Modelos.IncapacidadModel, Entidades.Incapacidad>());

                IMapper mapper = config.CreateMapper();

                entidad = mapper.Map<Modelos.IncapacidadModel, Entidades.Incapacidad>(model);
            }
            catch (Exception ex)
            {
                // The exception is logged with its message only and is then swallowed.
                LoggerService.LogError("Error en mapear Incapacidad Nomina 1.1 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return entidad;
        }

        public static Modelos.IncapacidadModel MapingEntitiesToModel(this Entidades.Incapacidad entidad)
        {
            // This instance is returned untouched when the map throws, so a failed read yields a
            // default-valued model rather than null.
            Modelos.IncapacidadModel model = new Modelos.IncapacidadModel();
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Entidades.Incapacidad, Modelos.IncapacidadModel>());

                IMapper mapper = config.CreateMapper();

                model = mapper.Map<Entidades.Incapacidad, Modelos.IncapacidadModel>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Incapacidad Nomina 1.1 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return model;
        }

        /// <summary>
        /// Maps the sequence with the element map declared just below. Elements come out in the
        /// source's order.
        /// </summary>
        public static IEnumerable<Modelos.IncapacidadModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Entidades.Incapacidad> entidades)
        {
            IEnumerable<Modelos.IncapacidadModel> models = null;
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Entidades.Incapacidad, Modelos.IncapacidadModel>());

                IMapper mapper = config.CreateMapper();

                models = mapper.Map<IEnumerable<Modelos.IncapacidadModel>>(entidades);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Incapacidad Nomina 1.1 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return models;
        }

        /// <summary>
        /// Maps the parsed CFDI node to the record the import stores; the mapping is the one written in
        /// VersionImpresaPDF (IncapacidadExtension).
        /// </summary>
        public static Entidades.Incapacidad MapingCFDIToModel(global::CFDI.src.Complementos.Nomina.Incapacidad incapacidadCFDI, TipoProcedencia TipoProcedencia, string uuid, string IdGuidRelacion)
            => VersionImpresaPDF.src.Mappers.CFDIApi.Nomina11.IncapacidadExtension.MapingCFDIToModel(incapacidadCFDI, TipoProcedencia, uuid, IdGuidRelacion);
    }
}
