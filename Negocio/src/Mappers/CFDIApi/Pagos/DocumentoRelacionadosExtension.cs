/*
 * Converts the related-document part of a payment between three shapes: the parsed invoice object,
 * the stored entity and the model. Three readers pull values out of the invoice object through
 * nested getters. The two that build entities also stamp origin, invoice UUID and the parent
 * payment key, and the Pago20 reader adds the payment date and the row's own key. The entity
 * readers log and rethrow. The model reader and the AutoMapper conversions log and return whatever
 * object they hold, and the sequence conversion returns null.
 */
using AutoMapper;
using CFDI.src.Complementos.Pagos;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Pago;
using System;
using System.Collections.Generic;

namespace Negocio.src.Mappers.CFDIApi.Pagos
{
    /// <summary>
    /// Static mappers for related documents of a payment, from the invoice to entity or model and
    /// between model and entity.
    /// </summary>
    public static class DocumentoRelacionadosExtension
    {
        /// <summary>
        /// Builds the stored entity with origin, invoice UUID and the key of the parent payment; no
        /// related-document key or payment date is set here.
        /// </summary>
        public static Common.src.Entidades.Pago.DocumentoRelacionado MapingCFDIToModel(this DocumentoRelacionado documentoRelacionadoCFDI, string uuid, TipoProcedencia TipoProcedencia, String IdGuidPago)
        {
            // This object is created before the try, but the catch rethrows, so it is only
            // returned once every read has succeeded and a partly filled entity never reaches the
            // caller.
            Common.src.Entidades.Pago.DocumentoRelacionado documentoRelacionado = new Common.src.Entidades.Pago.DocumentoRelacionado();
            // Each nested getter is dereferenced directly, so a missing fiscal folio, currency or
            // paid-amount block throws; the error is logged and passed on to the caller.
            try
            {
                documentoRelacionado.IdDocumento = documentoRelacionadoCFDI.getIDDocumento();
                documentoRelacionado.Serie = documentoRelacionadoCFDI.getFolioFiscal().getSerie();
                documentoRelacionado.Folio = documentoRelacionadoCFDI.getFolioFiscal().getFolio();
                // Currency and exchange rate come from the same monetary block. The exchange rate
                // keeps its own type here, whereas the payment mapper turns its rate into text.
                documentoRelacionado.Moneda = documentoRelacionadoCFDI.getMonetario().getMoneda();
                documentoRelacionado.TipoCambio = documentoRelacionadoCFDI.getMonetario().getTipoCambio();
                // This overload takes only the method code from the payment-method block; the
                // Pago20 reader also takes the payment date from it.
                documentoRelacionado.MetodoPago = documentoRelacionadoCFDI.getMetodoPago().getMetodoPago();
                // The part number is copied as returned, with no range check.
                documentoRelacionado.NumeroParcialidad = documentoRelacionadoCFDI.getNumeroParcialidad();
                // The paid-amount block's getters are named as taxes but fill the previous
                // balance, paid amount and outstanding balance.
                documentoRelacionado.ImporteSaldoAnterior = documentoRelacionadoCFDI.getDetalleMontoPagado().getImpuestoSaldoAnterior();
                // The paid amount and outstanding balance come from the same block as the previous
                // balance, so all three depend on that block being present.
                documentoRelacionado.ImportePagado = documentoRelacionadoCFDI.getDetalleMontoPagado().getImpuestoPagado();
                documentoRelacionado.ImporteSaldoInsoluto = documentoRelacionadoCFDI.getDetalleMontoPagado().getImpuestoSaldoInsoluto();
                documentoRelacionado.EquivalenciaDR = documentoRelacionadoCFDI.getEquivalenciaDR();
                documentoRelacionado.ObjetoImpDR = documentoRelacionadoCFDI.getObjetoImpDR();
                // The origin enum is turned into its stored text by the same helper that the
                // payment and payment-tax mappers use, so the stored form is the same across these
                // tables.
                documentoRelacionado.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                documentoRelacionado.UUID = uuid;
                // IdGuidPago ties this row to its payment; the payment mapper receives a key of
                // the same name for the payment row.
                documentoRelacionado.IdGuidPago = IdGuidPago;
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear DocumentoRelacionado | " + ex.Message, TipoLog.LOG_INFO);
                // A bare throw keeps the original exception and stack trace. Callers of the entity
                // readers must catch it, unlike the other methods in these mappers.
                throw;
            }

            return documentoRelacionado;
        }

        /// <summary>
        /// Metodo unicamente de mapeo de los datos de documento relacionado para pagos 2.0
        /// NO INCLUYE MAPER DE VIGENCIA
        /// </summary>
        /// <param name="documentoRelacionadoCFDI"></param>
        /// <param name="uuid"></param>
        /// <param name="TipoProcedencia"></param>
        /// <param name="IdGuidPago"></param>
        /// <returns></returns>
        public static Common.src.Entidades.Pago.DocumentoRelacionado MapingCFDIToModelPago20(this DocumentoRelacionado documentoRelacionadoCFDI, string uuid, TipoProcedencia TipoProcedencia, String IdGuidPago, string guidDR)
        {
            // Repeats the reads of the first entity overload in the same order and adds the
            // payment date and the row's own key. The guidDR value is stored as passed, not
            // generated.
            Common.src.Entidades.Pago.DocumentoRelacionado documentoRelacionado = new Common.src.Entidades.Pago.DocumentoRelacionado();
            try
            {
                documentoRelacionado.IdDocumento = documentoRelacionadoCFDI.getIDDocumento();
                documentoRelacionado.Serie = documentoRelacionadoCFDI.getFolioFiscal().getSerie();
                documentoRelacionado.Folio = documentoRelacionadoCFDI.getFolioFiscal().getFolio();
                documentoRelacionado.Moneda = documentoRelacionadoCFDI.getMonetario().getMoneda();
                documentoRelacionado.TipoCambio = documentoRelacionadoCFDI.getMonetario().getTipoCambio();
                documentoRelacionado.MetodoPago = documentoRelacionadoCFDI.getMetodoPago().getMetodoPago();
                documentoRelacionado.NumeroParcialidad = documentoRelacionadoCFDI.getNumeroParcialidad();
                // Payment date is read from the payment-method block; it is taken only in this
                // version.
                documentoRelacionado.FechaPago = documentoRelacionadoCFDI.getMetodoPago().getFechaPago();//ESTE DATO ES IMPORTANTE PARA PAGOS 2.0
                // The three amounts are copied as returned, and their consistency is not checked.
                // For example, 1000, 400 and 600 are stored as they come, and 1000, 400 and 700
                // would be stored just the same.
                documentoRelacionado.ImporteSaldoAnterior = documentoRelacionadoCFDI.getDetalleMontoPagado().getImpuestoSaldoAnterior();
                documentoRelacionado.ImportePagado = documentoRelacionadoCFDI.getDetalleMontoPagado().getImpuestoPagado();
                documentoRelacionado.ImporteSaldoInsoluto = documentoRelacionadoCFDI.getDetalleMontoPagado().getImpuestoSaldoInsoluto();
                documentoRelacionado.EquivalenciaDR = documentoRelacionadoCFDI.getEquivalenciaDR();
                documentoRelacionado.ObjetoImpDR = documentoRelacionadoCFDI.getObjetoImpDR();
                documentoRelacionado.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                documentoRelacionado.UUID = uuid;
                // The related-document key is set only here, so rows from the other overload have
                // it empty.
                documentoRelacionado.IdGuidDR = guidDR;
                // Both keys are stored together: the caller supplies IdGuidPago for the parent
                // payment and guidDR for this row.
                documentoRelacionado.IdGuidPago = IdGuidPago;
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear DocumentoRelacionado | " + ex.Message, TipoLog.LOG_INFO);
                // Rethrows like the first entity overload, so a half-read Pago20 document is never
                // returned.
                throw;
            }

            return documentoRelacionado;
        }

        /// <summary>
        /// Model version without UUID, origin or parent keys.
        /// </summary>
        public static DocumentoRelacionadoModel MapingCFDIToModel(this DocumentoRelacionado documentoRelacionadoCFDI)
        {
            // Unlike the entity readers, this one swallows failures. If getMonetario() fails, for
            // example, IdDocumento, Serie and Folio are already set, while Moneda and every later
            // field stay at their defaults.
            DocumentoRelacionadoModel documentoRelacionado = new DocumentoRelacionadoModel();
            try
            {
                documentoRelacionado.IdDocumento = documentoRelacionadoCFDI.getIDDocumento();
                documentoRelacionado.Serie = documentoRelacionadoCFDI.getFolioFiscal().getSerie();
                documentoRelacionado.Folio = documentoRelacionadoCFDI.getFolioFiscal().getFolio();
                documentoRelacionado.Moneda = documentoRelacionadoCFDI.getMonetario().getMoneda();
                documentoRelacionado.TipoCambio = documentoRelacionadoCFDI.getMonetario().getTipoCambio();
                documentoRelacionado.MetodoPago = documentoRelacionadoCFDI.getMetodoPago().getMetodoPago();
                documentoRelacionado.NumeroParcialidad = documentoRelacionadoCFDI.getNumeroParcialidad();
                // These are the same three amounts as in the entity readers; no payment date is
                // read here.
                documentoRelacionado.ImporteSaldoAnterior = documentoRelacionadoCFDI.getDetalleMontoPagado().getImpuestoSaldoAnterior();
                documentoRelacionado.ImportePagado = documentoRelacionadoCFDI.getDetalleMontoPagado().getImpuestoPagado();
                documentoRelacionado.ImporteSaldoInsoluto = documentoRelacionadoCFDI.getDetalleMontoPagado().getImpuestoSaldoInsoluto();
                documentoRelacionado.EquivalenciaDR = documentoRelacionadoCFDI.getEquivalenciaDR();
                documentoRelacionado.ObjetoImpDR = documentoRelacionadoCFDI.getObjetoImpDR();
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear Documento Relacionado | " + ex.Message, TipoLog.LOG_INFO);
            }

            // This line is reached both on success and after a logged failure, so callers cannot
            // tell a complete model from a partial one.
            return documentoRelacionado;
        }
        #region  Entities
        /// <summary>
        /// Entity and model must share property names for the default mapping to copy a field.
        /// </summary>
        public static Common.src.Entidades.Pago.DocumentoRelacionado MapingModelToEntities(this DocumentoRelacionadoModel model)
        {
            // Returned unchanged, with every property at its default, when configuring or mapping
            // throws, because the assignment below happens only after Map returns.
            Common.src.Entidades.Pago.DocumentoRelacionado documentoRelacionado = new Common.src.Entidades.Pago.DocumentoRelacionado();
            try
            {
                // A new configuration and mapper are created on every call; nothing is cached
                // between calls.
                IMapper iMapper = new MapperConfiguration(cfg => cfg.CreateMap<DocumentoRelacionadoModel, Common.src.Entidades.Pago.DocumentoRelacionado>()).CreateMapper();
                // Map builds a new entity object rather than filling the one created above.
                documentoRelacionado = iMapper.Map<DocumentoRelacionadoModel, Common.src.Entidades.Pago.DocumentoRelacionado>(model);
            }
            catch (Exception e)
            {
                // After a logged failure the caller gets a default entity rather than an
                // exception.
                LoggerService.LogError("Error en mapear PagoDocumentoRelacionado | " + e.Message, TipoLog.LOG_INFO);
            }

            return documentoRelacionado;
        }

        public static DocumentoRelacionadoModel MapingEntitiesToModel(this Common.src.Entidades.Pago.DocumentoRelacionado entidad)
        {
            DocumentoRelacionadoModel documentoRelacionado = new DocumentoRelacionadoModel();
            try
            {
                IMapper iMapper = new MapperConfiguration(cfg => cfg.CreateMap<Common.src.Entidades.Pago.DocumentoRelacionado, DocumentoRelacionadoModel>()).CreateMapper();
                documentoRelacionado = iMapper.Map<Common.src.Entidades.Pago.DocumentoRelacionado, DocumentoRelacionadoModel>(entidad);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear PagoDocumentoRelacionado | " + e.Message, TipoLog.LOG_INFO);
            }

            return documentoRelacionado;
        }

        public static IEnumerable<DocumentoRelacionadoModel> MapingIEnumerableEntitiesToModel(this IEnumerable<Common.src.Entidades.Pago.DocumentoRelacionado> entidad)
        {
            // Stays null on failure, not empty.
            IEnumerable<DocumentoRelacionadoModel> documentoRelacionados = null;
            try
            {
                IMapper iMapper = new MapperConfiguration(cfg => cfg.CreateMap<Common.src.Entidades.Pago.DocumentoRelacionado, DocumentoRelacionadoModel>()).CreateMapper();
                // Asking for an IEnumerable of the model lets AutoMapper map each element with the
                // single element map defined above.
                documentoRelacionados = iMapper.Map<IEnumerable<DocumentoRelacionadoModel>>(entidad);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en mapear PagoDocumentoRelacionado | " + e.Message, TipoLog.LOG_INFO);
            }

            return documentoRelacionados;
        }

        #endregion
    }
}
