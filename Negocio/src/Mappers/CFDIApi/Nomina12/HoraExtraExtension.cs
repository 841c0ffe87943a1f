/*
 * Converts payroll 1.2 overtime data between the model type HorasExtraModel and the stored
 * HorasExtra entity, in both directions and for sequences of entities, using AutoMapper maps that
 * copy members with matching names. Each method builds its own MapperConfiguration and IMapper on
 * every call, so nothing is cached or shared between calls and the methods can be called in any
 * order. Mapping errors are caught and logged through LoggerService with TipoLog.LOG_INFO, and the
 * caller receives the method's starting value instead of an exception. The CFDI-node mapping is
 * handed straight to the VersionImpresaPDF extension of the same name.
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
    /// Maps the payroll 1.2 overtime between the model and the database record; errors are logged and the
    /// collection mapper then returns null.
    /// </summary>
    public static class HoraExtraExtension
    {
        public static Entidades.HorasExtra MapingModelToEntities(this Modelos.HorasExtraModel model)
        {
            // If mapping throws, the caller gets this empty entity rather than null, so a failed
            // mapping looks like a record whose properties all hold their default values.
            Entidades.HorasExtra entidad = new Entidades.HorasExtra();
            try
            {
                // A new configuration is compiled on each call and only this one type pair is
                // registered, so only members whose names match on both types are copied.
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Modelos.HorasExtraModel, Entidades.HorasExtra>());

                IMapper mapper = config.CreateMapper();

                // The result replaces the empty entity only when Map returns normally; any
                // exception leaves the fallback in place.
                entidad = mapper.Map<Modelos.HorasExtraModel, Entidades.HorasExtra>(model);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear HorasExtra Nomina 1.2 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return entidad;
        }

        public static Modelos.HorasExtraModel MapingEntitiesToModel(this Entidades.HorasExtra entidad)
        {
            // Same fallback as the other direction: an empty model comes back when mapping fails.
            Modelos.HorasExtraModel model = new Modelos.HorasExtraModel();
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Entidades.HorasExtra, Modelos.HorasExtraModel>());

                IMapper mapper = config.CreateMapper();

                model = mapper.Map<Entidades.HorasExtra, Modelos.HorasExtraModel>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear HorasExtra Nomina 1.2 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return model;
        }

        public static IEnumerable<Modelos.HorasExtraModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Entidades.HorasExtra> entidades)
        {
            IEnumerable<Modelos.HorasExtraModel> models = null;
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Entidades.HorasExtra, Modelos.HorasExtraModel>());

                IMapper mapper = config.CreateMapper();

                // AutoMapper maps the sequence element by element through the single type pair
                // registered above.
                models = mapper.Map<IEnumerable<Modelos.HorasExtraModel>>(entidades);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear HorasExtra Nomina 1.2 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return models;
        }

        /// <summary>
        /// Maps the parsed CFDI node to the record the import stores; the mapping is the one written in
        /// VersionImpresaPDF (HoraExtraExtension).
        /// </summary>
        public static Entidades.HorasExtra MapingCFDIToModel(this global::CFDI.src.Complementos.Nomina.HoraExtra horaExtraCFDI, string uuid, TipoProcedencia TipoProcedencia, string IdGuidPercepcion)
            => VersionImpresaPDF.src.Mappers.CFDIApi.Nomina12.HoraExtraExtension.MapingCFDIToModel(horaExtraCFDI, uuid, TipoProcedencia, IdGuidPercepcion);
    }
}
