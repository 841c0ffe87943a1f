/*
 * Converts payroll 1.2 balance-compensation records between the business model and the storage
 * entity with AutoMapper, and delegates CFDI import to the VersionImpresaPDF mapper with the same
 * name. Each of the three AutoMapper methods configures a single map inside its own try block and
 * logs any exception instead of throwing. On failure, the single-item methods hand back the fresh
 * default-valued instance they created first. The CFDI method is an extension on the parsed
 * CompensacionSaldo node. Unlike the payroll 1.1 mappers, it takes the UUID before the procedence,
 * and it links the record through IdGuidOtroPago.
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
    /// Maps the payroll 1.2 balance compensation between the model and the database record; errors are logged and the
    /// collection mapper then returns null.
    /// </summary>
    public static class CompensacionSaldosFavorExtension
    {
        /// <summary>
        /// The entity receives values only for members whose names match the model. No
        /// configuration validation runs, so mismatches pass silently.
        /// </summary>
        public static Entidades.CompensacionSaldosFavor MapingModelToEntities(this Modelos.CompensacionSaldosFavorModel model)
        {
            // An exception thrown while configuring or mapping leaves this empty entity as the
            // result.
            Entidades.CompensacionSaldosFavor entidad = new Entidades.CompensacionSaldosFavor();
            try
            {
                // The configuration is rebuilt on every call, and only the model-to-entity
                // direction is declared.
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Modelos.CompensacionSaldosFavorModel, Entidades.CompensacionSaldosFavor>());

                IMapper mapper = config.CreateMapper();

                entidad = mapper.Map<Modelos.CompensacionSaldosFavorModel, Entidades.CompensacionSaldosFavor>(model);
            }
            catch (Exception ex)
            {
                // Writes the message without the stack trace and swallows the exception.
                LoggerService.LogError("Error en mapear CompensacionSaldosFavor Nomina 1.2 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return entidad;
        }

        public static Modelos.CompensacionSaldosFavorModel MapingEntitiesToModel(this Entidades.CompensacionSaldosFavor entidad)
        {
            // Returned as is when the map throws, so a caller reading a record gets a
            // default-valued model rather than null.
            Modelos.CompensacionSaldosFavorModel model = new Modelos.CompensacionSaldosFavorModel();
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Entidades.CompensacionSaldosFavor, Modelos.CompensacionSaldosFavorModel>());

                IMapper mapper = config.CreateMapper();

                model = mapper.Map<Entidades.CompensacionSaldosFavor, Modelos.CompensacionSaldosFavorModel>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear CompensacionSaldosFavor Nomina 1.2 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return model;
        }

        /// <summary>
        /// Maps every element with the entity-to-model rule configured here, in source order.
        /// </summary>
        public static IEnumerable<Modelos.CompensacionSaldosFavorModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Entidades.CompensacionSaldosFavor> entidades)
        {
            IEnumerable<Modelos.CompensacionSaldosFavorModel> models = null;
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Entidades.CompensacionSaldosFavor, Modelos.CompensacionSaldosFavorModel>());

                IMapper mapper = config.CreateMapper();

                // The assignment happens only if Map completes.
                models = mapper.Map<IEnumerable<Modelos.CompensacionSaldosFavorModel>>(entidades);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear CompensacionSaldosFavor Nomina 1.2 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return models;
        }

        /// <summary>
        /// Maps the parsed CFDI node to the record the import stores; the mapping is the one written in
        /// VersionImpresaPDF (CompensacionSaldosFavorExtension).
        /// </summary>
        public static Entidades.CompensacionSaldosFavor MapingCFDIToModel(this global::CFDI.src.Complementos.Nomina.CompensacionSaldo compensacionSaldoCFDI, string uuid, TipoProcedencia TipoProcedencia, string IdGuidOtroPago)
            => VersionImpresaPDF.src.Mappers.CFDIApi.Nomina12.CompensacionSaldosFavorExtension.MapingCFDIToModel(compensacionSaldoCFDI, uuid, TipoProcedencia, IdGuidOtroPago);
    }
}
