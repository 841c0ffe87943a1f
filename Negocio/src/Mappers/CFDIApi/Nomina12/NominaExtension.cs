/*
 * Converts the payroll 1.2 main record between its shared model and its database record, turns
 * sequences of records into models, and maps a parsed CFDI payroll node. The model and record
 * converters each configure AutoMapper per call and share nothing. The CFDI path reuses the shared
 * mapping in VersionImpresaPDF, then adds the link to the stored receipt itself.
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
    /// Maps the payroll 1.2 record between the model and the database record; errors are logged and the
    /// collection mapper then returns null.
    /// </summary>
    public static class NominaExtension
    {
        public static Entidades.Nomina MapingModelToEntities(this Modelos.NominaModel model)
        {
            // Returned unchanged when mapping throws, so the caller sees a blank payroll record
            // instead of an exception.
            Entidades.Nomina entidad = new Entidades.Nomina();
            try
            {
                // Only members with matching names on model and record are copied. Any record
                // member without a counterpart keeps its default.
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Modelos.NominaModel, Entidades.Nomina>());

                IMapper mapper = config.CreateMapper();

                entidad = mapper.Map<Modelos.NominaModel, Entidades.Nomina>(model);
            }
            catch (Exception ex)
            {
                // Only the message is written to the log, and execution then falls through to
                // return the preset record.
                LoggerService.LogError("Error en mapear Nomina Nomina 1.2 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return entidad;
        }

        public static Modelos.NominaModel MapingEntitiesToModel(this Entidades.Nomina entidad)
        {
            Modelos.NominaModel model = new Modelos.NominaModel();
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Entidades.Nomina, Modelos.NominaModel>());

                IMapper mapper = config.CreateMapper();

                model = mapper.Map<Entidades.Nomina, Modelos.NominaModel>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Nomina Nomina 1.2 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return model;
        }

        public static IEnumerable<Modelos.NominaModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Entidades.Nomina> entidades)
        {
            // A failure leaves this null, which then flows back to the caller.
            IEnumerable<Modelos.NominaModel> models = null;
            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<Entidades.Nomina, Modelos.NominaModel>());

                IMapper mapper = config.CreateMapper();

                models = mapper.Map<IEnumerable<Modelos.NominaModel>>(entidades);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Nomina Nomina 1.2 | " + ex.Message, TipoLog.LOG_INFO);
            }

            return models;
        }

        /// <summary>
        /// Maps the parsed CFDI node to the record the import stores; the mapping is the one written in
        /// VersionImpresaPDF (NominaExtension).
        /// </summary>
        public static Entidades.Nomina MapingCFDIToModel(global::CFDI.src.Complementos.Nomina.NominaComprobante nominaCFDI, string uuid, TipoProcedencia TipoProcedencia, string IdGuidNomina, string idGuidComprobante)
        {
            // The shared mapping takes no receipt GUID, so the record it returns lacks the receipt
            // link until the next line sets it.
            Entidades.Nomina nomina = VersionImpresaPDF.src.Mappers.CFDIApi.Nomina12.NominaExtension.MapingCFDIToModel(nominaCFDI, uuid, TipoProcedencia, IdGuidNomina);
            // Setting this after the shared mapping ties the payroll record to its parent receipt
            // record via idGuidComprobante.
            nomina.IdGuidComprobante = idGuidComprobante;
            return nomina;
        }
    }
}
