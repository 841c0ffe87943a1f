/*
 * Converts payment receipt data between ComprobantePagosModel and the ComprobantePago entity,
 * either one object at a time or as a sequence. Each method builds its own AutoMapper
 * configuration with a single type map, matched by property name. Failures are caught and logged,
 * not thrown. The caller then gets a freshly constructed empty object, or null in the sequence
 * case.
 */
using Common.src.Entidades.Pago;
using AutoMapper;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Pago;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mappers.CFDIApi.Pagos
{
    public static class ComprobantePagosExtension
    {
        #region  Entities
        /// <summary>
        /// The entity type is written with its full namespace in every use in this file.
        /// </summary>
        public static Common.src.Entidades.Pago.ComprobantePago MapingModelToEntities(this ComprobantePagosModel model)
        {
            Common.src.Entidades.Pago.ComprobantePago comprobante = new Common.src.Entidades.Pago.ComprobantePago();
            try
            {
                // Only this one type map is registered, so any member that AutoMapper cannot map
                // on its own makes Map throw and leaves the empty entity in place.
                IMapper iMapper = new MapperConfiguration(cfg => cfg.CreateMap<ComprobantePagosModel, Common.src.Entidades.Pago.ComprobantePago>()).CreateMapper();
                comprobante = iMapper.Map<ComprobantePagosModel, Common.src.Entidades.Pago.ComprobantePago>(model);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear ComprobantePagosModel | " + e.Message, TipoLog.LOG_INFO);
            }

            return comprobante;
        }

        /// <summary>
        /// This is the reverse of MapingModelToEntities, with a configuration built the same way
        /// for the opposite direction.
        /// </summary>
        public static ComprobantePagosModel MapingEntitiesToModel(this Common.src.Entidades.Pago.ComprobantePago entidad)
        {
            ComprobantePagosModel comprobante = new ComprobantePagosModel();
            try
            {
                IMapper iMapper = new MapperConfiguration(cfg => cfg.CreateMap<Common.src.Entidades.Pago.ComprobantePago, ComprobantePagosModel>()).CreateMapper();
                comprobante = iMapper.Map<Common.src.Entidades.Pago.ComprobantePago, ComprobantePagosModel>(entidad);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear ComprobantePagosModel | " + e.Message, TipoLog.LOG_INFO);
            }

            return comprobante;
        }

        /// <summary>
        /// Elements are mapped with the same single type map used by MapingEntitiesToModel.
        /// </summary>
        public static IEnumerable<ComprobantePagosModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Common.src.Entidades.Pago.ComprobantePago> entidad)
        {
            IEnumerable<ComprobantePagosModel> comprobantes = null;
            try
            {
                IMapper iMapper = new MapperConfiguration(cfg => cfg.CreateMap<Common.src.Entidades.Pago.ComprobantePago, ComprobantePagosModel>()).CreateMapper();
                comprobantes = iMapper.Map<IEnumerable<ComprobantePagosModel>>(entidad);
                entidad = null;
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear ComprobantePagosModel | " + e.Message, TipoLog.LOG_INFO);
            }

            // This is null if the configuration or the mapping threw, so callers must check for it
            // before enumerating.
            return comprobantes;
        }

        #endregion
    }
}
