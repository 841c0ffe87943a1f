/*
 * Converts the payroll 1.2 retirement, pension or withdrawal entry between its shared model and
 * its database record, and turns a sequence of records into models. No mapper is kept between
 * calls: each method configures AutoMapper, maps, and discards the configuration. Because of this,
 * the methods can be used in any order and from any caller without set-up.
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
    /// Maps the payroll 1.2 retirement between the model and the database record; errors are logged and the
    /// collection mapper then returns null.
    /// </summary>
    public static class JubilacionPensionRetiroExtension
    {
        public static Entidades.JubilacionPensionRetiro MapingModelToEntities(this Modelos.JubilacionPensionRetiroModel model)
        {
            // Created up front so the method returns a default-filled record, not null, when
            // mapping throws.
            Entidades.JubilacionPensionRetiro entidad = new Entidades.JubilacionPensionRetiro();
            try
            {
                // Building the configuration inside the method means its cost is paid on every
                // conversion. Members are matched by name, so renaming a property on only one side
                // stops it from being carried.
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Modelos.JubilacionPensionRetiroModel, Entidades.JubilacionPensionRetiro>());

                IMapper mapper = config.CreateMapper();

                entidad = mapper.Map<Modelos.JubilacionPensionRetiroModel, Entidades.JubilacionPensionRetiro>(model);
            }
            catch (Exception ex)
            {
                // Logged and swallowed: the blank record created above is what the caller receives
                // after an error here.
                LoggerService.LogError("Error en mapear JubilacionPensionRetiro Nomina 1.2 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return entidad;
        }

        public static Modelos.JubilacionPensionRetiroModel MapingEntitiesToModel(this Entidades.JubilacionPensionRetiro entidad)
        {
            // Preset to a blank model, so the failure path returns an object whose members hold
            // defaults.
            Modelos.JubilacionPensionRetiroModel model = new Modelos.JubilacionPensionRetiroModel();
            try
            {
                // CreateMap covers a single direction, so the record-to-model map must be declared
                // again here.
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Entidades.JubilacionPensionRetiro, Modelos.JubilacionPensionRetiroModel>());

                IMapper mapper = config.CreateMapper();

                model = mapper.Map<Entidades.JubilacionPensionRetiro, Modelos.JubilacionPensionRetiroModel>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear JubilacionPensionRetiro Nomina 1.2 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return model;
        }

        public static IEnumerable<Modelos.JubilacionPensionRetiroModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Entidades.JubilacionPensionRetiro> entidades)
        {
            // Left null on purpose; when the mapping fails, the caller receives null, not an empty
            // sequence.
            IEnumerable<Modelos.JubilacionPensionRetiroModel> models = null;
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Entidades.JubilacionPensionRetiro, Modelos.JubilacionPensionRetiroModel>());

                IMapper mapper = config.CreateMapper();

                // Each record is mapped with the element map above. For example, two stored
                // entries yield two models, each holding only the members whose names match.
                models = mapper.Map<IEnumerable<Modelos.JubilacionPensionRetiroModel>>(entidades);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear JubilacionPensionRetiro Nomina 1.2 | " + ex.Message, TipoLog.LOG_INFO);
            }

            // Returns either the mapped sequence or null; no partial result is possible, because
            // the assignment happens only after Map returns.
            return models;
        }

        /// <summary>
        /// Maps the parsed CFDI node to the record the import stores; the mapping is the one written in
        /// VersionImpresaPDF (JubilacionPensionRetiroExtension).
        /// </summary>
        public static Entidades.JubilacionPensionRetiro MapingCFDIToModel(global::CFDI.src.Complementos.Nomina.JubilacionPensionRetiro jubilacionPensionCFDI, string uuid, TipoProcedencia TipoProcedencia, string IdGuidPercepciones)
            => VersionImpresaPDF.src.Mappers.CFDIApi.Nomina12.JubilacionPensionRetiroExtension.MapingCFDIToModel(jubilacionPensionCFDI, uuid, TipoProcedencia, IdGuidPercepciones);
    }
}
