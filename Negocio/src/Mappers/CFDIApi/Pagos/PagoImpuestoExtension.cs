/*
 * Maps the transferred and withheld tax totals of a payment from the parsed invoice's tax-amount
 * object to the stored entity or to the model, and between model and entity through AutoMapper.
 * The entity reader adds the invoice UUID, origin, the parent payment key and the row's own key.
 * Failures are logged and never rethrown: readers return what was filled, conversions return a
 * default object and the sequence conversion returns null.
 */
using Common.src.Entidades.Pago;
using AutoMapper;
using CFDI.src;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Pago;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mappers.CFDIApi.Pagos
{
    /// <summary>
    /// Static mappers for the tax totals of a payment.
    /// </summary>
    public static class PagoImpuestoExtension
    {
        /// <summary>
        /// Parameter order differs from the payment mapper: the parent payment key comes before
        /// origin and the row's own key is last.
        /// </summary>
        public static Common.src.Entidades.Pago.PagoImpuesto MapingCFDIToModel(this ImporteImpuesto impuestoCFDI, String uuid, String IdGuidPago, TipoProcedencia TipoProcedencia , String IdGuidPagoImpuesto)
        {
            // If the first total read fails, the returned entity has no totals, UUID or keys.
            Common.src.Entidades.Pago.PagoImpuesto pagoImpuesto = new Common.src.Entidades.Pago.PagoImpuesto();
            try
            {
                // Only the transferred and withheld totals are read; individual tax lines are not
                // mapped here.
                pagoImpuesto.TotalImpuestoTrasladados = impuestoCFDI.getTotalImpuestoTrasladado();
                // The withheld total is read after the transferred one, so a failure here keeps
                // the transferred total but drops UUID, origin and keys.
                pagoImpuesto.TotalImpuestoRetenidos = impuestoCFDI.getTotalImpuestoRetenido();
                pagoImpuesto.UUID = uuid;
                pagoImpuesto.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                // IdGuidPago is the parent payment key and IdGuidPagoImpuesto is this row's key;
                // both are stored as passed, and nothing is generated here.
                pagoImpuesto.IdGuidPago = IdGuidPago;
                pagoImpuesto.IdGuidPagoImpuesto = IdGuidPagoImpuesto;
            }
            catch (Exception ex)
            {
                // The error is logged and swallowed, so callers get a partly filled entity instead
                // of an exception.
                LoggerService.LogError("Error en mapear PagoImpuesto | " + ex.Message, TipoLog.LOG_INFO);
            }

            return pagoImpuesto;
        }

        /// <summary>
        /// Model version with only the two totals.
        /// </summary>
        public static PagoImpuestoModel MapingCFDIToModel(this ImporteImpuesto impuestoCFDI)
        {
            PagoImpuestoModel pagoImpuesto = new PagoImpuestoModel();
            try
            {
                pagoImpuesto.TotalImpuestoTrasladados = impuestoCFDI.getTotalImpuestoTrasladado();
                // The withheld total is read second, so a failure on it leaves only the
                // transferred total set.
                pagoImpuesto.TotalImpuestoRetenidos = impuestoCFDI.getTotalImpuestoRetenido();
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear PagoImpuesto | " + ex.Message, TipoLog.LOG_INFO);
            }

            return pagoImpuesto;
        }
        #region  Entities
        /// <summary>
        /// A new mapper configuration per call; the empty entity is returned when mapping throws.
        /// </summary>
        public static Common.src.Entidades.Pago.PagoImpuesto MapingModelToEntities(this PagoImpuestoModel model)
        {
            Common.src.Entidades.Pago.PagoImpuesto pagoImpuesto = new Common.src.Entidades.Pago.PagoImpuesto();
            try
            {
                IMapper iMapper = new MapperConfiguration(cfg => cfg.CreateMap<PagoImpuestoModel, Common.src.Entidades.Pago.PagoImpuesto>()).CreateMapper();
                // Map creates a new entity instead of filling the one above.
                pagoImpuesto = iMapper.Map<PagoImpuestoModel, Common.src.Entidades.Pago.PagoImpuesto>(model);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear PagoImpuesto | " + e.Message, TipoLog.LOG_INFO);
            }

            return pagoImpuesto;
        }

        public static PagoImpuestoModel MapingEntitiesToModel(this Common.src.Entidades.Pago.PagoImpuesto entidad)
        {
            PagoImpuestoModel pagoImp = new PagoImpuestoModel();
            try
            {
                // This entity-to-model map is configured separately from the model-to-entity map
                // above and is also rebuilt on every call.
                IMapper iMapper = new MapperConfiguration(cfg => cfg.CreateMap<Common.src.Entidades.Pago.PagoImpuesto, PagoImpuestoModel>()).CreateMapper();
                // On failure, the default model created above is returned instead.
                pagoImp = iMapper.Map<Common.src.Entidades.Pago.PagoImpuesto, PagoImpuestoModel>(entidad);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear PagoImpuesto | " + e.Message, TipoLog.LOG_INFO);
            }

            return pagoImp;
        }

        public static IEnumerable<PagoImpuestoModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Common.src.Entidades.Pago.PagoImpuesto> entidad)
        {
            // Stays null on failure; callers must handle null.
            IEnumerable<PagoImpuestoModel> pagoImps = null;
            try
            {
                // A fresh configuration is built on each call and is shared with no other method.
                IMapper iMapper = new MapperConfiguration(cfg => cfg.CreateMap<Common.src.Entidades.Pago.PagoImpuesto, PagoImpuestoModel>()).CreateMapper();
                // Mapping to an IEnumerable of the model applies the single element map to each
                // entity.
                pagoImps = iMapper.Map<IEnumerable<PagoImpuestoModel>>(entidad);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear PagoImpuesto | " + e.Message, TipoLog.LOG_INFO);
            }

            return pagoImps;
        }

        #endregion
    }
}
