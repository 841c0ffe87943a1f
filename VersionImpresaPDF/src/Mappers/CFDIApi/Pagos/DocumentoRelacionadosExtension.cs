/*
 * Fills related-document records from a parsed CFDI payment complement node and converts them
 * between DocumentoRelacionadoModel and the DocumentoRelacionado entity. Two hand-written
 * overloads read the CFDI node's getters. The entity overload also stamps the caller's UUID,
 * payment GUID and a Procedencia code, and rethrows after logging. The model overload logs and
 * returns whatever was filled so far. The remaining methods rely on AutoMapper with a
 * configuration built per call, logging failures and returning an empty object (single) or null
 * (sequence).
 */
using System;
using System.Collections.Generic;
using Common.Loggin;
using Common.src.Entidades.Pago;
using Common.src.Enum;
using Common.src.Model.Pago;

namespace VersionImpresaPDF.src.Mappers.CFDIApi.Pagos
{
    public class DocumentoRelacionadosExtension
    {
        /// <summary>
        /// Copies each field from the CFDI node in the order shown, then adds the caller-supplied
        /// identifiers; TipoProcedencia becomes the stored Procedencia value through
        /// ParseTipoProcedencia.parceTipoProcedenciaToStringnumero.
        /// </summary>
        public static DocumentoRelacionado MapingCFDIToModel(CFDI.src.Complementos.Pagos.DocumentoRelacionado documentoRelacionadoCFDI, string uuid, TipoProcedencia TipoProcedencia, string IdGuidPago)
        {
            DocumentoRelacionado documentoRelacionado = new DocumentoRelacionado();
            try
            {
                documentoRelacionado.IdDocumento = documentoRelacionadoCFDI.getIDDocumento();
                // The folio, currency, payment method and paid-amount groups are read without null
                // checks; if one is missing the exception is logged and passed on to the caller.
                documentoRelacionado.Serie = documentoRelacionadoCFDI.getFolioFiscal().getSerie();
                documentoRelacionado.Folio = documentoRelacionadoCFDI.getFolioFiscal().getFolio();
                documentoRelacionado.Moneda = documentoRelacionadoCFDI.getMonetario().getMoneda();
                documentoRelacionado.TipoCambio = documentoRelacionadoCFDI.getMonetario().getTipoCambio();
                documentoRelacionado.MetodoPago = documentoRelacionadoCFDI.getMetodoPago().getMetodoPago();
                documentoRelacionado.NumeroParcialidad = documentoRelacionadoCFDI.getNumeroParcialidad();
                // ImporteSaldoAnterior, ImportePagado and ImporteSaldoInsoluto are filled from the
                // getImpuesto... getters of the getDetalleMontoPagado() group, which is fetched
                // again for each of the three.
                documentoRelacionado.ImporteSaldoAnterior = documentoRelacionadoCFDI.getDetalleMontoPagado().getImpuestoSaldoAnterior();
                documentoRelacionado.ImportePagado = documentoRelacionadoCFDI.getDetalleMontoPagado().getImpuestoPagado();
                documentoRelacionado.ImporteSaldoInsoluto = documentoRelacionadoCFDI.getDetalleMontoPagado().getImpuestoSaldoInsoluto();
                documentoRelacionado.EquivalenciaDR = documentoRelacionadoCFDI.getEquivalenciaDR();
                documentoRelacionado.ObjetoImpDR = documentoRelacionadoCFDI.getObjetoImpDR();
                documentoRelacionado.Procedencia = ParseTipoProcedencia.parceTipoProcedenciaToStringnumero(TipoProcedencia);
                documentoRelacionado.UUID = uuid;
                documentoRelacionado.IdGuidPago = IdGuidPago;
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear DocumentoRelacionado | " + ex.Message);
                // Because the bare throw keeps the original exception and stack trace, this
                // overload never hands back a partly filled entity; it either returns a complete
                // one or fails.
                throw;
            }

            return documentoRelacionado;
        }
        /// <summary>
        /// Same field copy as the entity overload but without UUID, payment GUID or Procedencia,
        /// and errors are swallowed. Example: if getMonetario() returns null, IdDocumento, Serie
        /// and Folio are already set, the exception is logged, and Moneda through ObjetoImpDR keep
        /// their defaults in the returned model.
        /// </summary>
        public static DocumentoRelacionadoModel MapingCFDIToModel(CFDI.src.Complementos.Pagos.DocumentoRelacionado documentoRelacionadoCFDI)
        {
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
                documentoRelacionado.ImporteSaldoAnterior = documentoRelacionadoCFDI.getDetalleMontoPagado().getImpuestoSaldoAnterior();
                documentoRelacionado.ImportePagado = documentoRelacionadoCFDI.getDetalleMontoPagado().getImpuestoPagado();
                documentoRelacionado.ImporteSaldoInsoluto = documentoRelacionadoCFDI.getDetalleMontoPagado().getImpuestoSaldoInsoluto();
                documentoRelacionado.EquivalenciaDR = documentoRelacionadoCFDI.getEquivalenciaDR();
                documentoRelacionado.ObjetoImpDR = documentoRelacionadoCFDI.getObjetoImpDR();
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear DocumentoRelacionado | " + ex.Message);
            }

            return documentoRelacionado;
        }

        /// <summary>
        /// AutoMapper copies properties whose names match; any entity member without a same-named
        /// model property keeps its default. On failure the empty entity from the declaration is
        /// returned.
        /// </summary>
        public static DocumentoRelacionado MapingModelToEntities(DocumentoRelacionadoModel model)
        {
            DocumentoRelacionado documentoRelacionado = new DocumentoRelacionado();
            try
            {
                var config = new AutoMapper.MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<DocumentoRelacionadoModel, DocumentoRelacionado>();
                });
                var mapper = config.CreateMapper();
                documentoRelacionado = mapper.Map<DocumentoRelacionadoModel, DocumentoRelacionado>(model);

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear PagoDocumentoRelacionado | " + ex.Message);
            }
            return documentoRelacionado;
        }

        /// <summary>
        /// Reverse direction of the previous method with the same name-based matching; a failure
        /// yields the empty model created on the line below rather than null.
        /// </summary>
        public static DocumentoRelacionadoModel MapingEntitiesToModel(DocumentoRelacionado entidad)
        {
            DocumentoRelacionadoModel documentoRelacionadoModel = new DocumentoRelacionadoModel();
            try
            {
                var config = new AutoMapper.MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<DocumentoRelacionado, DocumentoRelacionadoModel>();
                });
                var mapper = config.CreateMapper();
                documentoRelacionadoModel = mapper.Map<DocumentoRelacionado, DocumentoRelacionadoModel>(entidad);

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear PagoDocumentoRelacionado | " + ex.Message);
            }
            return documentoRelacionadoModel;
        }

        public static IEnumerable<DocumentoRelacionadoModel> MapingIEnumerableEntitiesToModel(IEnumerable<DocumentoRelacionado> entidad)
        {
            // A null start value means a failed sequence mapping returns null, so callers
            // iterating the result need a null check.
            IEnumerable<DocumentoRelacionadoModel> documentoRelacionadoModel = null;
            try
            {
                var config = new AutoMapper.MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<DocumentoRelacionado, DocumentoRelacionadoModel>();
                });
                var mapper = config.CreateMapper();
                // Each element is mapped with the single DocumentoRelacionado-to-model map
                // registered just above; no separate collection map is declared.
                documentoRelacionadoModel = mapper.Map<IEnumerable<DocumentoRelacionadoModel>>(entidad);

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear PagoDocumentoRelacionado | " + ex.Message);
            }
            return documentoRelacionadoModel;
        }
    }
}
