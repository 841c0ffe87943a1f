/*
 * Builds payment records from a parsed CFDI payment node and converts them between PagoModel and
 * the Pago entity. The two hand-written overloads copy the same payment fields. The entity
 * overload also records the caller's UUID, both payment GUIDs and a Procedencia code. Every method
 * logs errors and returns instead of throwing. Hand-written overloads return whatever was filled
 * before the failure, AutoMapper single-object methods an empty instance, and the sequence method
 * null.
 */
using System;
using System.Collections.Generic;
using Common.Loggin;
using Common.src.Entidades;
using Common.src.Entidades.Pago_;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Pago;

namespace VersionImpresaPDF.src.Mappers.CFDIApi.Pagos
{
    public class PagoExtension
    {
        /// <summary>
        /// IdGuidPagos and IdGuidPago are both strings copied to the fields of the same names, so
        /// callers must pass them in this order, with TipoProcedencia between them.
        /// </summary>
        public static  Pago MapingCFDIToModel(CFDI.src.Complementos.Pago_.Pago pagoCFDI, string uuid, string IdGuidPagos,TipoProcedencia TipoProcedencia, string IdGuidPago)
        {
            Pago Pago = new Pago();
            try
            {
                // getDetallePago() is dereferenced without a null check; if it is missing, nothing
                // is filled and the returned Pago holds only defaults.
                Pago.FechaPago = pagoCFDI.getDetallePago().getFechaPago();
                Pago.FormaPago = pagoCFDI.getDetallePago().getFormaPago();
                Pago.Moneda = pagoCFDI.getMoneda();
                // TipoCambio is stored as text, so the CFDI exchange-rate value is converted with
                // Convert.ToString here.
                Pago.TipoCambio = Convert.ToString(pagoCFDI.getTipoCambio());
                Pago.Monto = pagoCFDI.getMonto();
                Pago.NumeroOperacion = pagoCFDI.getNumeroOperacion();
                // The payer, beneficiary and bank details are optional; when absent the fields
                // are left null.
                Pago.RFCEmisorCuentaOrdinaria = pagoCFDI.getOrdenante()?.getRFC()?.getRFC();
                Pago.NombreBancoOrdinarioExterior = pagoCFDI.getOrdenante()?.getResidenciaFiscal()?.getNombreBanco();
                Pago.CuentaOrdenante = pagoCFDI.getOrdenante()?.getCuenta();
                Pago.RFCEmisorCuentaBeneficiaria = pagoCFDI.getBeneficiario()?.getRFC()?.getRFC();
                Pago.CuentaBeneficiaria = pagoCFDI.getBeneficiario()?.getCuenta();
                Pago.TipoCadenaPago = pagoCFDI.getTipoCadenaPago();
                Pago.CertificadoPago = pagoCFDI.getCertificadoPago();
                Pago.CadenaPago = pagoCFDI.getCadenaPago();
                Pago.SelloPago = pagoCFDI.getSelloPago();
                // Procedencia and the three identifiers are assigned last, so a failure in any
                // earlier getter leaves them unset as well.
                Pago.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                Pago.UUID = uuid;
                Pago.IdGuidPagos = IdGuidPagos;
                Pago.IdGuidPago = IdGuidPago;
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Pago | " + ex.Message);
            }

            return Pago;
        }
        /// <summary>
        /// Model overload: the same copy without UUID, GUIDs or Procedencia. Example: if
        /// getDetallePago() exists but getMoneda() throws, FechaPago and FormaPago are set and
        /// everything from Moneda on stays default.
        /// </summary>
        public static PagoModel MapingCFDIToModel(CFDI.src.Complementos.Pago_.Pago pagoCFDI)

        {
            PagoModel Pago = new PagoModel();
            try
            {
                Pago.FechaPago = pagoCFDI.getDetallePago().getFechaPago();
                Pago.FormaPago = pagoCFDI.getDetallePago().getFormaPago();
                Pago.Moneda = pagoCFDI.getMoneda();
                Pago.TipoCambio = Convert.ToString(pagoCFDI.getTipoCambio());
                Pago.Monto = pagoCFDI.getMonto();
                Pago.NumeroOperacion = pagoCFDI.getNumeroOperacion();
                Pago.RFCEmisorCuentaOrdinaria = pagoCFDI.getOrdenante()?.getRFC()?.getRFC();
                Pago.NombreBancoOrdinarioExterior = pagoCFDI.getOrdenante()?.getResidenciaFiscal()?.getNombreBanco();
                Pago.CuentaOrdenante = pagoCFDI.getOrdenante()?.getCuenta();
                Pago.RFCEmisorCuentaBeneficiaria = pagoCFDI.getBeneficiario()?.getRFC()?.getRFC();
                Pago.CuentaBeneficiaria = pagoCFDI.getBeneficiario()?.getCuenta();
                Pago.TipoCadenaPago = pagoCFDI.getTipoCadenaPago();
                Pago.CertificadoPago = pagoCFDI.getCertificadoPago();
                Pago.CadenaPago = pagoCFDI.getCadenaPago();
                Pago.SelloPago = pagoCFDI.getSelloPago();
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Pago | " + ex.Message);
            }

            return Pago;
        }

        /// <summary>
        /// Name-matching AutoMapper copy; entity members with no same-named PagoModel property stay
        /// at their defaults, and a failure returns the empty Pago from the declaration.
        /// </summary>
        public static Pago MapingModelToEntities(PagoModel model)
        {
            Pago pago = new Pago();
            try
            {
                var config = new AutoMapper.MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<PagoModel, Pago>();
                });
                var mapper = config.CreateMapper();
                pago = mapper.Map<PagoModel, Pago>(model);

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Pago | " + ex.Message);
            }
            return pago;
        }

        /// <summary>
        /// Reverse of the previous method; a failure returns the empty PagoModel from its
        /// declaration.
        /// </summary>
        public static PagoModel MapingEntitiesToModel(Pago entidad)
        {
            PagoModel pagoModel = new PagoModel();
            try
            {
                var config = new AutoMapper.MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<Pago, PagoModel>();
                });
                var mapper = config.CreateMapper();
                pagoModel = mapper.Map<Pago, PagoModel>(entidad);

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Pago | " + ex.Message);
            }
            return pagoModel;
        }

        public static IEnumerable<PagoModel> MapingIEnumerableEntitiesToModel(IEnumerable<Pago> entidad)
        {
            // Starts null, so a failed sequence mapping returns null; elements are mapped with the
            // single Pago-to-PagoModel map.
            IEnumerable<PagoModel> pagoModel = null;
            try
            {
                var config = new AutoMapper.MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<Pago, PagoModel>();
                });
                var mapper = config.CreateMapper();
                pagoModel = mapper.Map<IEnumerable<PagoModel>>(entidad);

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Pago | " + ex.Message);
            }
            return pagoModel;
        }
    }
}
