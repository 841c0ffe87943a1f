/*
 * Maps one payment of the payments complement from the parsed invoice object to the stored entity
 * or to the model, and between model and entity through AutoMapper. The entity reader stamps
 * origin, invoice UUID, the container key and the payment's own key. The related-document and
 * payment-tax mappers receive a key under the same IdGuidPago name. None of the methods rethrow:
 * the readers return what was filled before a failure, the conversions return a default object and
 * the sequence conversion returns null.
 */
using AutoMapper;
using CFDI.src.Complementos.Pago_;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Pago;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mappers.CFDIApi.Pagos
{
    /// <summary>
    /// Static mappers for a single payment of the payments complement.
    /// </summary>
    public static class PagoExtension
    {
        /// <summary>
        /// Receives two keys: one for the payments container and one for this payment row.
        /// </summary>
        public static Common.src.Entidades.Pago_.Pago MapingCFDIToModel(this Pago pagoCFDI, String uuid, String IdGuidPagos, TipoProcedencia TipoProcedencia, String IdGuidPago)
        {
            Common.src.Entidades.Pago_.Pago pago = new Common.src.Entidades.Pago_.Pago();
            try
            {
                // Date and payment form both come from the detail block, which is the first read,
                // so if getDetallePago() fails nothing at all is set.
                pago.FechaPago = pagoCFDI.getDetallePago().getFechaPago();//V20 no aplica
                pago.FormaPago = pagoCFDI.getDetallePago().getFormaPago();
                pago.Moneda = pagoCFDI.getMoneda();//V20 no aplica
                // Exchange rate is stored as text; Convert.ToString uses the current culture, so
                // the decimal separator depends on the machine settings.
                pago.TipoCambio = Convert.ToString(pagoCFDI.getTipoCambio());//V20 no aplica
                pago.Monto = pagoCFDI.getMonto();
                pago.NumeroOperacion = pagoCFDI.getNumeroOperacion();
                // Payer and payee blocks are optional; when one is missing its fields stay unset.
                pago.RFCEmisorCuentaOrdinaria = pagoCFDI.getOrdenante()?.getRFC().getRFC();
                // The ?. stops the chain only when getOrdenante() is null. If the payer exists but
                // getResidenciaFiscal() returns null, getNombreBanco() throws and every field from
                // CuentaOrdenante on stays unset.
                pago.NombreBancoOrdinarioExterior = pagoCFDI.getOrdenante()?.getResidenciaFiscal().getNombreBanco();
                pago.CuentaOrdenante = pagoCFDI.getOrdenante()?.getCuenta();
                // The payee works the same way: a present payee whose RFC block is null throws
                // here, leaving the chain data, origin and keys unset.
                pago.RFCEmisorCuentaBeneficiaria = pagoCFDI.getBeneficiario()?.getRFC().getRFC();
                pago.CuentaBeneficiaria = pagoCFDI.getBeneficiario()?.getCuenta();
                // Chain type, certificate, chain and seal are stored as returned, with no check
                // that they are present together.
                pago.TipoCadenaPago = pagoCFDI.getTipoCadenaPago();
                pago.CertificadoPago = pagoCFDI.getCertificadoPago();
                pago.CadenaPago = pagoCFDI.getCadenaPago();
                pago.SelloPago = pagoCFDI.getSelloPago();
                // Origin and keys are set last, so any earlier failure leaves the returned entity
                // without its UUID or keys.
                pago.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                pago.UUID = uuid;
                pago.IdGuidPagos = IdGuidPagos;
                pago.IdGuidPago = IdGuidPago;
            }
            catch (Exception ex)
            {
                // There is no rethrow here, unlike the related-document entity readers, so the
                // caller receives the partly filled entity.
                LoggerService.LogError("Error en mapear Pago | " + ex.Message, TipoLog.LOG_INFO);
            }

            return pago;
        }

        /// <summary>
        /// Same reads as the entity overload, but without origin, UUID or keys.
        /// </summary>
        public static PagoModel MapingCFDIToModel(this Pago pagoCFDI)
        {
            // This overload uses plain calls instead of ?., so a payment without a payer fails at
            // the RFC read. In that case the fields from the date through the operation number are
            // set and everything after them stays default.
            PagoModel pago = new PagoModel();
            try
            {
                pago.FechaPago = pagoCFDI.getDetallePago().getFechaPago();
                pago.FormaPago = pagoCFDI.getDetallePago().getFormaPago();
                pago.Moneda = pagoCFDI.getMoneda();
                pago.TipoCambio = Convert.ToString(pagoCFDI.getTipoCambio());
                pago.Monto = pagoCFDI.getMonto();
                pago.NumeroOperacion = pagoCFDI.getNumeroOperacion();
                pago.RFCEmisorCuentaOrdinaria = pagoCFDI.getOrdenante().getRFC().getRFC();
                pago.NombreBancoOrdinarioExterior = pagoCFDI.getOrdenante().getResidenciaFiscal().getNombreBanco();
                pago.CuentaOrdenante = pagoCFDI.getOrdenante().getCuenta();
                // Likewise, a payment with a payer but no payee stops here, leaving the payee and
                // chain fields unset.
                pago.RFCEmisorCuentaBeneficiaria = pagoCFDI.getBeneficiario().getRFC().getRFC();
                pago.CuentaBeneficiaria = pagoCFDI.getBeneficiario().getCuenta();
                pago.TipoCadenaPago = pagoCFDI.getTipoCadenaPago();
                pago.CertificadoPago = pagoCFDI.getCertificadoPago();
                pago.CadenaPago = pagoCFDI.getCadenaPago();
                pago.SelloPago = pagoCFDI.getSelloPago();
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Pago | " + ex.Message, TipoLog.LOG_INFO);
            }

            return pago;
        }
        #region  Entities
        public static Common.src.Entidades.Pago_.Pago MapingModelToEntities(this PagoModel model)
        {
            Common.src.Entidades.Pago_.Pago pago = new Common.src.Entidades.Pago_.Pago();
            try
            {
                // A fresh configuration is built on each call, with one map that copies properties
                // whose names match.
                IMapper iMapper = new MapperConfiguration(cfg => cfg.CreateMap<PagoModel, Common.src.Entidades.Pago_.Pago>()).CreateMapper();
                // If Map throws, the default entity created above is returned.
                pago = iMapper.Map<PagoModel, Common.src.Entidades.Pago_.Pago>(model);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Pago | " + e.Message, TipoLog.LOG_INFO);
            }

            return pago;
        }

        public static PagoModel MapingEntitiesToModel(this Common.src.Entidades.Pago_.Pago entidad)
        {
            PagoModel pago = new PagoModel();
            try
            {
                IMapper iMapper = new MapperConfiguration(cfg => cfg.CreateMap<Common.src.Entidades.Pago_.Pago, PagoModel>()).CreateMapper();
                pago = iMapper.Map<Common.src.Entidades.Pago_.Pago, PagoModel>(entidad);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Pago | " + e.Message, TipoLog.LOG_INFO);
            }

            return pago;
        }

        /// <summary>
        /// One configuration maps the whole sequence, and each element uses the single
        /// entity-to-model map.
        /// </summary>
        public static IEnumerable<PagoModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Common.src.Entidades.Pago_.Pago> entidad)
        {
            // Stays null on failure.
            IEnumerable<PagoModel> pagos = null;
            try
            {
                IMapper iMapper = new MapperConfiguration(cfg => cfg.CreateMap<Common.src.Entidades.Pago_.Pago, PagoModel>()).CreateMapper();
                pagos = iMapper.Map<IEnumerable<PagoModel>>(entidad);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear Pago | " + e.Message, TipoLog.LOG_INFO);
            }

            return pagos;
        }

        #endregion
    }
}
