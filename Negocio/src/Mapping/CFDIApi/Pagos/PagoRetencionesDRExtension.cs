/*
 * Maps a CFDI ImpuestosDR node to the PagoRetencionesDR entity or its model, and converts between
 * entity and model with AutoMapper. The CFDI paths copy five tax fields through getters, and the
 * entity path also stamps UUID, origin and a GUID. Every method catches and logs exceptions
 * instead of throwing. The single-object converters return an empty or partly filled instance,
 * while the list converter returns null.
 */
using AutoMapper;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Pago;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mapping.CFDIApi.Pagos
{
    public static class PagoRetencionesDRExtension
    {
        /// <summary>
        ///     Metodo para mapear la entidad retenciones de API a model BS
        /// </summary>
        /// <param name="pagoImpuestoRetenidoCFDI">Entidad que contiene la entidad retenciones desde el API</param>
        public static Common.src.Entidades.Pago.PagoRetencionesDR MapingCFDIToModel(this CFDI.src.Complementos.Pagos.ImpuestosDR pagoImpuestoRetenidoCFDI, string uuid, TipoProcedencia TipoProcedencia, string IdGuidPagoImpuesto)
        {
            Common.src.Entidades.Pago.PagoRetencionesDR pagoImpuestoRetenido = new Common.src.Entidades.Pago.PagoRetencionesDR();

            try
            {
                // If any getter throws, the fields assigned before it stay set and the rest keep
                // their defaults, because the catch below only logs.
                pagoImpuestoRetenido.ImpuestoDR = pagoImpuestoRetenidoCFDI.getImpuestoDR();
                pagoImpuestoRetenido.ImporteDR = pagoImpuestoRetenidoCFDI.getImporteDR();
                pagoImpuestoRetenido.BaseDR = pagoImpuestoRetenidoCFDI.getBaseDR();
                pagoImpuestoRetenido.TipoFactorDR = pagoImpuestoRetenidoCFDI.getTipoFactorDR();
                pagoImpuestoRetenido.TasaOCuotaDR = pagoImpuestoRetenidoCFDI.getTasaOCuotaDR();
                pagoImpuestoRetenido.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                pagoImpuestoRetenido.UUID = uuid;
                // IdGuidDR receives the IdGuidPagoImpuesto argument, so this row is keyed by
                // whatever GUID the caller passes under that name.
                pagoImpuestoRetenido.IdGuidDR = IdGuidPagoImpuesto;

            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Pago RetencionesDR | " + e.Message, TipoLog.LOG_INFO);
            }

            return pagoImpuestoRetenido;
        }

        /// <summary>
        /// Model overload: copies the same five tax fields but sets no UUID, origin or GUID.
        /// </summary>
        public static PagoRetencionesDRModel MapingCFDIToModel(this CFDI.src.Complementos.Pagos.ImpuestosDR pagoImpuestoRetenidoCFDI)
        {
            PagoRetencionesDRModel pagoImpuestoRetenido = new PagoRetencionesDRModel();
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

        public static Common.src.Entidades.Pago.PagoRetencionesDR MapingModelToEntities(this PagoRetencionesDRModel model)
        {
            Common.src.Entidades.Pago.PagoRetencionesDR entidad = new Common.src.Entidades.Pago.PagoRetencionesDR();
            try
            {
                // A new MapperConfiguration is built on every call, so each conversion pays the
                // configuration cost. AutoMapper pairs model and entity members by name.
                var config = new MapperConfiguration(
                    cfg => cfg.CreateMap<Common.src.Model.Pago.PagoRetencionesDRModel, Common.src.Entidades.Pago.PagoRetencionesDR>());
                var mapper = config.CreateMapper();
                // If Map throws, the empty entity created above is returned after logging.
                entidad = mapper.Map<Common.src.Model.Pago.PagoRetencionesDRModel, Common.src.Entidades.Pago.PagoRetencionesDR>(model);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear PagoImpuestoRetenido | " + e.Message, TipoLog.LOG_INFO);
            }

            return entidad;
        }

        public static PagoRetencionesDRModel MapingEntitiesToModel(this Common.src.Entidades.Pago.PagoRetencionesDR entidad)
        {
            PagoRetencionesDRModel model = new PagoRetencionesDRModel();
            try
            {
                var config = new MapperConfiguration(
                    cfg => cfg.CreateMap<Common.src.Entidades.Pago.PagoRetencionesDR, Common.src.Model.Pago.PagoRetencionesDRModel>());
                var mapper = config.CreateMapper();
                // This is the same pattern in the reverse direction. On an exception, the empty
                // model created above is returned.
                model = mapper.Map<Common.src.Entidades.Pago.PagoRetencionesDR, Common.src.Model.Pago.PagoRetencionesDRModel>(entidad);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear PagoImpuestoRetenido | " + e.Message, TipoLog.LOG_INFO);
            }

            return model;
        }

        /// <summary>
        /// The configuration is built once per call and then applied to each element of the
        /// sequence.
        /// </summary>
        public static IEnumerable<PagoRetencionesDRModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Common.src.Entidades.Pago.PagoRetencionesDR> entidad)
        {
            // This starts as null and stays null if mapping throws, unlike the single-object
            // converters, which fall back to an empty instance. Callers must check for null before
            // enumerating.
            IEnumerable<PagoRetencionesDRModel> listaComplemento = null;
            try
            {
                var config = new MapperConfiguration(
            cfg => cfg.CreateMap<Common.src.Entidades.Pago.PagoRetencionesDR, PagoRetencionesDRModel>());
                var mapper = config.CreateMapper();
                listaComplemento = mapper.Map<IEnumerable<PagoRetencionesDRModel>>(entidad);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear PagoImpuestoRetenido | " + e.Message, TipoLog.LOG_INFO);
            }

            return listaComplemento;
        }
    }
}
