/*
 * Converts unrelated-receipt records between ComprobantesNoRelacionadoModel and the stored
 * ComprobantesNoRelacionado entity, either one item at a time or as a sequence. Each method builds
 * its own one-map AutoMapper configuration, so same-named members are copied and nothing is cached
 * between calls.
 */
using AutoMapper;
using Common.Loggin;
using Common.src.Entidades.Pago;
using Common.src.Model.Pago;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mapping.CFDIApi.Pagos
{
    /// <summary>
    /// AutoMapper-based conversions for unrelated receipts. Any exception is logged under
    /// TipoLog.LOG_INFO instead of being thrown.
    /// </summary>
    public static class ComprobantesNoRelacionadoExtension
    {
        /// <summary>
        /// On failure this returns the empty entity created at the start, so a failed mapping looks
        /// like a blank record by type alone.
        /// </summary>
        public static ComprobantesNoRelacionado MapingModelToEntities(this ComprobantesNoRelacionadoModel model)
        {
            ComprobantesNoRelacionado entidad = new ComprobantesNoRelacionado();
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    // The map is created in one direction only, so this configuration cannot map
                    // an entity back to a model.
                    cfg.CreateMap<ComprobantesNoRelacionadoModel, ComprobantesNoRelacionado>();
                });
                IMapper mapper = config.CreateMapper();
                entidad = mapper.Map<ComprobantesNoRelacionadoModel, ComprobantesNoRelacionado>(model);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear ComprobantesNoRelacionado | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return entidad;
        }

        /// <summary>
        /// Entity-to-model counterpart. A failure likewise yields the empty model built first.
        /// </summary>
        public static ComprobantesNoRelacionadoModel MapingEntitiesToModel(this ComprobantesNoRelacionado entidad)
        {
            ComprobantesNoRelacionadoModel model = new ComprobantesNoRelacionadoModel();
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<ComprobantesNoRelacionado, ComprobantesNoRelacionadoModel>();
                });
                IMapper mapper = config.CreateMapper();
                model = mapper.Map<ComprobantesNoRelacionado, ComprobantesNoRelacionadoModel>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear ComprobantesNoRelacionado | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return model;
        }
        /// <summary>
        /// The result starts as null, so a failed mapping returns null instead of an empty
        /// sequence.
        /// </summary>
        public static IEnumerable<ComprobantesNoRelacionadoModel> MapingIEnumerableEntitiesToModel(this IEnumerable<ComprobantesNoRelacionado> entidad)
        {
            IEnumerable<ComprobantesNoRelacionadoModel> model = null;
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<ComprobantesNoRelacionado, ComprobantesNoRelacionadoModel>();
                });
                IMapper mapper = config.CreateMapper();
                // Each element goes through the single registered element map, and AutoMapper
                // supplies the collection handling.
                model = mapper.Map<IEnumerable<ComprobantesNoRelacionadoModel>>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear ComprobantesNoRelacionado | " + ex.Message, Common.src.Enum.TipoLog.LOG_INFO);
            }
            return model;
        }
    }
}
