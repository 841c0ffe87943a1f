/*
 * Converts transferred-tax data for a related payment document between three forms: the CFDI
 * library's ImpuestosDR, the PagoTrasladosDR entity kept in the database, and PagoTrasladosDRModel
 * sent to the client. The CFDI-to-entity path copies the five tax fields and then stamps origin,
 * UUID and the caller's key, while the CFDI-to-model path copies only the tax fields. Model,
 * entity and sequence conversions build an AutoMapper configuration inside each call, and no state
 * is shared between methods. Every method catches any exception, logs its message and returns
 * whatever object it holds at that moment.
 */
using AutoMapper;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Pago;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mapping.CFDIApi.Pagos
{
    /// <summary>
    /// Static mappers for transferred taxes on a related document. They mirror
    /// PagoRetencionesDRExtension field for field but target the PagoTrasladosDR types.
    /// </summary>
    public static class PagoTrasladosDRExtension
    {
        /// <summary>
        ///     Metodo para mapear la entidad traslados de API a model BS
        /// </summary>
        /// <param name="pagoImpuestoRetenidoCFDI">Entidad que contiene la entidad traslados desde el API</param>
        public static Common.src.Entidades.Pago.PagoTrasladosDR MapingCFDIToModel(this CFDI.src.Complementos.Pagos.ImpuestosDR pagoImpuestoRetenidoCFDI, string uuid, TipoProcedencia TipoProcedencia, string IdGuidPagoImpuesto)
        {
            // The entity is created before the try, so a getter that throws still leaves the
            // caller a non-null object.
            Common.src.Entidades.Pago.PagoTrasladosDR pagoImpuestoRetenido = new Common.src.Entidades.Pago.PagoTrasladosDR();

            try
            {
                // Fields are set in order, so a failure partway keeps the ones already copied.
                pagoImpuestoRetenido.ImpuestoDR = pagoImpuestoRetenidoCFDI.getImpuestoDR();
                pagoImpuestoRetenido.ImporteDR = pagoImpuestoRetenidoCFDI.getImporteDR();
                pagoImpuestoRetenido.BaseDR = pagoImpuestoRetenidoCFDI.getBaseDR();
                pagoImpuestoRetenido.TipoFactorDR = pagoImpuestoRetenidoCFDI.getTipoFactorDR();
                pagoImpuestoRetenido.TasaOCuotaDR = pagoImpuestoRetenidoCFDI.getTasaOCuotaDR();
                // Procedencia is stored as the string-number form that ParseTipoProcedencia
                // produces from the enum, not as the enum itself.
                pagoImpuestoRetenido.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                pagoImpuestoRetenido.UUID = uuid;
                // No key is generated here, so IdGuidDR is exactly the string the caller passes as
                // IdGuidPagoImpuesto, null included.
                pagoImpuestoRetenido.IdGuidDR = IdGuidPagoImpuesto;

            }
            catch (Exception e)
            {
                // The exception is not rethrown, so callers learn of a failure only from the log
                // and from fields left unset.
                LoggerService.LogError("Error en mapear Pago RetencionesDR | " + e.Message, TipoLog.LOG_INFO);
            }

            // Identifiers and origin are set after the tax fields, so a getter that throws also
            // leaves Procedencia, UUID and IdGuidDR unset.
            return pagoImpuestoRetenido;
        }

        /// <summary>
        /// Copies only the tax fields. The identifiers are left for the caller.
        /// </summary>
        public static PagoTrasladosDRModel MapingCFDIToModel(this CFDI.src.Complementos.Pagos.ImpuestosDR pagoImpuestoRetenidoCFDI)
        {
            // Starting from a new model means a throwing getter yields a partly filled model
            // rather than null.
            PagoTrasladosDRModel pagoImpuestoRetenido = new PagoTrasladosDRModel();
            try
            {
                pagoImpuestoRetenido.ImpuestoDR = pagoImpuestoRetenidoCFDI.getImpuestoDR();
                pagoImpuestoRetenido.ImporteDR = pagoImpuestoRetenidoCFDI.getImporteDR();
                pagoImpuestoRetenido.BaseDR = pagoImpuestoRetenidoCFDI.getBaseDR();
                pagoImpuestoRetenido.TipoFactorDR = pagoImpuestoRetenidoCFDI.getTipoFactorDR();
                pagoImpuestoRetenido.TasaOCuotaDR = pagoImpuestoRetenidoCFDI.getTasaOCuotaDR();
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear PagoImpuestoRetenido | " + e.Message, TipoLog.LOG_INFO);
            }

            return pagoImpuestoRetenido;
        }

        public static Common.src.Entidades.Pago.PagoTrasladosDR MapingModelToEntities(this PagoTrasladosDRModel model)
        {
            Common.src.Entidades.Pago.PagoTrasladosDR entidad = new Common.src.Entidades.Pago.PagoTrasladosDR();
            // The configuration and mapper are rebuilt on every call, so each conversion pays the
            // setup cost again.
            try
            {
                // Mapping is by member name between PagoTrasladosDRModel and PagoTrasladosDR.
                // Unmatched members silently stay at their defaults.
                var config = new MapperConfiguration(
                    cfg => cfg.CreateMap<Common.src.Model.Pago.PagoTrasladosDRModel, Common.src.Entidades.Pago.PagoTrasladosDR>());
                var mapper = config.CreateMapper();
                entidad = mapper.Map<Common.src.Model.Pago.PagoTrasladosDRModel, Common.src.Entidades.Pago.PagoTrasladosDR>(model);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear PagoImpuestoRetenido | " + e.Message, TipoLog.LOG_INFO);
            }

            return entidad;
        }

        public static PagoTrasladosDRModel MapingEntitiesToModel(this Common.src.Entidades.Pago.PagoTrasladosDR entidad)
        {
            // If AutoMapper throws, this empty model is what the caller receives.
            PagoTrasladosDRModel model = new PagoTrasladosDRModel();
            try
            {
                var config = new MapperConfiguration(
                    cfg => cfg.CreateMap<Common.src.Entidades.Pago.PagoTrasladosDR, Common.src.Model.Pago.PagoTrasladosDRModel>());
                var mapper = config.CreateMapper();
                model = mapper.Map<Common.src.Entidades.Pago.PagoTrasladosDR, Common.src.Model.Pago.PagoTrasladosDRModel>(entidad);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear PagoImpuestoRetenido | " + e.Message, TipoLog.LOG_INFO);
            }

            return model;
        }

        /// <summary>
        /// Returns null on failure rather than an empty sequence.
        /// </summary>
        public static IEnumerable<PagoTrasladosDRModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Common.src.Entidades.Pago.PagoTrasladosDR> entidad)
        {
            IEnumerable<PagoTrasladosDRModel> listaComplemento = null;
            try
            {
                // The map is declared for single items, and AutoMapper applies it to each element
                // to build the resulting sequence, so an empty input gives an empty sequence.
                var config = new MapperConfiguration(
            cfg => cfg.CreateMap<Common.src.Entidades.Pago.PagoTrasladosDR, PagoTrasladosDRModel>());
                var mapper = config.CreateMapper();
                // A failure here leaves the variable at its initial null.
                listaComplemento = mapper.Map<IEnumerable<PagoTrasladosDRModel>>(entidad);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear PagoImpuestoRetenido | " + e.Message, TipoLog.LOG_INFO);
            }

            return listaComplemento;
        }
    }
}
