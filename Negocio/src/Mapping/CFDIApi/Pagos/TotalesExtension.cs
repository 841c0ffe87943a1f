/*
 * Moves the payment totals block of the Pagos complement from the parsed CFDI object into a stored
 * Totales entity or a TotalesModel, and also converts between entity and model. The two CFDI
 * overloads copy the same eleven amounts by hand. Only the overload taking uuid, IdGuidPagos and
 * TipoProcedencia links the result to a receipt, a parent payment row and an origin. The entity
 * and model conversions instead build a fresh one-map AutoMapper configuration on each call and
 * rely on same-named members.
 */
using AutoMapper;
using Common.Loggin;
using Common.src.Entidades.Pago;
using Common.src.Enum;
using Common.src.Model.Pago;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mapping.CFDIApi.Pagos
{
    /// <summary>
    /// Static mappers for the payment totals block. Every method catches any exception, logs it
    /// under TipoLog.LOG_INFO and still returns a value, so callers must check the result rather than
    /// expect an exception.
    /// </summary>
    public static class TotalesExtension
    {
        /// <summary>
        /// Copies the three withholding totals, the base and tax for each transferred VAT rate (16,
        /// 8 and 0), the exempt base and the total paid, and then attaches the identifiers.
        /// </summary>
        public static Totales MapingCFDIToModel(this CFDI.src.Complementos.Pagos.Totales toalesCFDI, string uuid, string IdGuidPagos, TipoProcedencia TipoProcedencia)
        {
            Totales entidades = new Totales();
            try
            {
                entidades.TotalRetencionesIVA = toalesCFDI.getTotalRetencionesIVA();
                entidades.TotalRetencionesISR = toalesCFDI.getTotalRetencionesISR();
                entidades.TotalRetencionesIEPS = toalesCFDI.getTotalRetencionesIEPS();
                entidades.TotalTrasladosBaseIVA16 = toalesCFDI.getTotalTrasladosBaseIVA16();
                entidades.TotalTrasladosImpuestoIVA16 = toalesCFDI.getTotalTrasladosImpuestoIVA16();
                entidades.TotalTrasladosBaseIVA8 = toalesCFDI.getTotalTrasladosBaseIVA8();
                entidades.TotalTrasladosImpuestoIVA8 = toalesCFDI.getTotalTrasladosImpuestoIVA8();
                entidades.TotalTrasladosBaseIVA0 = toalesCFDI.getTotalTrasladosBaseIVA0();
                entidades.TotalTrasladosImpuestoIVA0 = toalesCFDI.getTotalTrasladosImpuestoIVA0();
                entidades.TotalTrasladosBaseIVAExento = toalesCFDI.getTotalTrasladosBaseIVAExento();
                entidades.MontoTotalPagos = toalesCFDI.getMontoTotalPagos();
                // The origin and links are set after the amounts, so if an amount getter throws,
                // the entity is returned without its UUID or parent id.
                entidades.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                entidades.UUID = uuid;
                entidades.IdGuidPagos = IdGuidPagos;
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Totales | " + ex.Message, TipoLog.LOG_INFO);
            }
            return entidades;
        }

        /// <summary>
        /// Copies only the eleven amounts. No identifiers are passed in, so nothing ties this model
        /// to a receipt or a payment.
        /// </summary>
        public static TotalesModel MapingCFDIToModel(this CFDI.src.Complementos.Pagos.Totales pagoCFDI)
        {
            TotalesModel model = new TotalesModel();
            try
            {
                model.TotalRetencionesIVA = pagoCFDI.getTotalRetencionesIVA();
                model.TotalRetencionesISR = pagoCFDI.getTotalRetencionesISR();
                model.TotalRetencionesIEPS = pagoCFDI.getTotalRetencionesIEPS();
                model.TotalTrasladosBaseIVA16 = pagoCFDI.getTotalTrasladosBaseIVA16();
                model.TotalTrasladosImpuestoIVA16 = pagoCFDI.getTotalTrasladosImpuestoIVA16();
                model.TotalTrasladosBaseIVA8 = pagoCFDI.getTotalTrasladosBaseIVA8();
                model.TotalTrasladosImpuestoIVA8 = pagoCFDI.getTotalTrasladosImpuestoIVA8();
                model.TotalTrasladosBaseIVA0 = pagoCFDI.getTotalTrasladosBaseIVA0();
                model.TotalTrasladosImpuestoIVA0 = pagoCFDI.getTotalTrasladosImpuestoIVA0();
                model.TotalTrasladosBaseIVAExento = pagoCFDI.getTotalTrasladosBaseIVAExento();
                model.MontoTotalPagos = pagoCFDI.getMontoTotalPagos();
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Totales | " + ex.Message, TipoLog.LOG_INFO);
            }
            // A partly filled model is returned if any getter throws.
            return model;
        }

        /// <summary>
        /// Model-to-entity path. On failure the blank entity created first comes back.
        /// </summary>
        public static Totales MapingModelToEntities(this TotalesModel model)
        {
            Totales entidad = new Totales();
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    // This one-way map is built on each call, and members without a same-named
                    // counterpart keep their defaults.
                    cfg.CreateMap<TotalesModel, Totales>();
                });
                IMapper mapper = config.CreateMapper();
                entidad = mapper.Map<TotalesModel, Totales>(model);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Totales | " + ex.Message, TipoLog.LOG_INFO);
            }
            return entidad;
        }

        /// <summary>
        /// Entity-to-model path. On failure the blank model created first comes back.
        /// </summary>
        public static TotalesModel MapingEntitiesToModel(this Totales entidad)
        {
            TotalesModel model = new TotalesModel();
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<Totales, TotalesModel>();
                });
                IMapper mapper = config.CreateMapper();
                model = mapper.Map<Totales, TotalesModel>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Totales | " + ex.Message, TipoLog.LOG_INFO);
            }
            return model;
        }
        /// <summary>
        /// The result starts as null, so a failure returns null, unlike the single-item methods,
        /// which return a blank object.
        /// </summary>
        public static IEnumerable<TotalesModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Totales> entidad)
        {
            IEnumerable<TotalesModel> model = null;
            try
            {
                var config = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<Totales, TotalesModel>();
                });
                IMapper mapper = config.CreateMapper();
                // Maps each element with the registered element map.
                model = mapper.Map<IEnumerable<TotalesModel>>(entidad);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Totales | " + ex.Message, TipoLog.LOG_INFO);
            }
            return model;
        }
    }
}
