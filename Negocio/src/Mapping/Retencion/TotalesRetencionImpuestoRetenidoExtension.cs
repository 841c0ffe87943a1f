/*
 * Converts withheld-tax totals of a retention document between the parsed CFDI node
 * TotalesImpuestoRetenido, the stored TotalesRetencionImpuestoRetenido entity and its model.
 * Reading the node copies base, tax, amount and payment type by hand. The entity/model conversions
 * use a per-call AutoMapper map. Every method logs exceptions through LoggerService and returns
 * whatever it has rather than throwing.
 */
using AutoMapper;
using Common.Loggin;
using Common.src.Entidades.Retenciones;
using Common.src.Enum;
using Common.src.Model.Retencion;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mapping.Retencion
{
    public static class TotalesRetencionImpuestoRetenidoExtension
    {
        /// <summary>
        /// Builds the entity from the node and links it to the document through uuid and to its
        /// parent totals record through idGuidTotales, so the row can be found under both.
        /// </summary>
        public static TotalesRetencionImpuestoRetenido MapingCFDIToModel(this CFDI.src.TotalesImpuestoRetenido impuesto, string uuid, string idGuidTotales, TipoProcedencia TipoProcedencia)
        {
            TotalesRetencionImpuestoRetenido model = new TotalesRetencionImpuestoRetenido();

            try
            {
                // Each getter is called in order. If one throws, the fields set before it stay,
                // and the later fields and links keep their defaults.
                model.BaseRet = impuesto.getBaseRet();

                model.ImpuestoRet = impuesto.getImpuestoRet();

                model.MontoRet = impuesto.getMontoRet();

                model.TipoPagoRet = impuesto.getTipoPagoRet();

                model.UUID = uuid;

                model.IdGuidTotalesRetencion = idGuidTotales;

                // Procedencia is stored as the string code from
                // parceTipoProcedenciaToStringnumero, the same encoding the other CFDI mappers
                // use.
                model.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);

            }
            catch (Exception ex)
            {

                LoggerService.LogError("Error en mapear el Periodo | " + ex.Message, TipoLog.LOG_INFO);
            }

            return model;
        }

        /// <summary>
        /// Model form without linkage. Procedencia and UUID are empty strings, and
        /// IdGuidTotalesRetencion is not touched, so it keeps the model's default.
        /// </summary>
        public static TotalesRetencionImpuestoRetenidoModel MapingCFDIToModel(this CFDI.src.TotalesImpuestoRetenido impuesto)
        {

            TotalesRetencionImpuestoRetenidoModel model = new TotalesRetencionImpuestoRetenidoModel();

            try
            {
                model.BaseRet = impuesto.getBaseRet();

                model.ImpuestoRet = impuesto.getImpuestoRet();

                model.MontoRet = impuesto.getMontoRet();

                model.TipoPagoRet = impuesto.getTipoPagoRet();

                model.Procedencia = "";

                model.UUID = "";

            }
            catch (Exception ex)
            {

                LoggerService.LogError("Error en mapear TotalesRetencionImpuestoRetenido | " + ex.Message, TipoLog.LOG_INFO);
            }

            return model;
        }

        /// <summary>
        /// Model to entity. On failure the empty entity created above is returned, so the caller
        /// always gets a non-null object.
        /// </summary>
        public static TotalesRetencionImpuestoRetenido MapingModelToEntities(this TotalesRetencionImpuestoRetenidoModel model)
        {
            TotalesRetencionImpuestoRetenido entity = new TotalesRetencionImpuestoRetenido();

            try
            {
                // The map is built on every call and copies only properties whose names match on
                // both types.
                var config =
                  new MapperConfiguration(cfg => cfg.CreateMap<TotalesRetencionImpuestoRetenidoModel, TotalesRetencionImpuestoRetenido>());
                var mapper = config.CreateMapper();
                entity = mapper.Map<TotalesRetencionImpuestoRetenidoModel, TotalesRetencionImpuestoRetenido>(model);

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear TotalesRetencionImpuestoRetenido | " + ex.Message, TipoLog.LOG_INFO);
            }

            return entity;
        }

        /// <summary>
        /// Returns null when the configuration or any element fails, so callers must check before
        /// enumerating the result.
        /// </summary>
        public static IEnumerable<TotalesRetencionImpuestoRetenidoModel> MapingIEnumerableEntitiesToModel(this IEnumerable<TotalesRetencionImpuestoRetenido> entidad)
        {

            IEnumerable<TotalesRetencionImpuestoRetenidoModel> inmuebleModelo = null;

            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<TotalesRetencionImpuestoRetenido, TotalesRetencionImpuestoRetenidoModel>());
                var mapper = config.CreateMapper();
                inmuebleModelo = mapper.Map<IEnumerable<TotalesRetencionImpuestoRetenidoModel>>(entidad);

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear TotalesRetencionImpuestoRetenido | " + ex.Message, TipoLog.LOG_INFO);
            }
            return inmuebleModelo;

        }

        /// <summary>
        /// Starts from null, so a failed map gives null. This differs from MapingModelToEntities,
        /// which falls back to an empty entity.
        /// </summary>
        public static TotalesRetencionImpuestoRetenidoModel MapingEntitiesToModel(this TotalesRetencionImpuestoRetenido inmueble)
        {

            TotalesRetencionImpuestoRetenidoModel inmuebleModelo = null;

            try
            {
                var config = new MapperConfiguration(cfg => cfg.CreateMap<TotalesRetencionImpuestoRetenido, TotalesRetencionImpuestoRetenidoModel>());
                var mapper = config.CreateMapper();
                inmuebleModelo = mapper.Map<TotalesRetencionImpuestoRetenido, TotalesRetencionImpuestoRetenidoModel>(inmueble);

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear TotalesRetencionImpuestoRetenido | " + ex.Message, TipoLog.LOG_INFO);
            }
            return inmuebleModelo;

        }
    }
}
