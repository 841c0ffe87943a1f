/*
 * Builds a CFDI_SatModel from the parsed XML Comprobante held by the builder. Status and
 * cancellation data come from the SAT metadata when present, falling back to the builder's own
 * Status, Cancelable and EstatusCancelacion. Tax totals come from the comprobante's
 * ImporteImpuesto node, the IVA totals by rate from the comprobante itself, and the validity
 * fields from ValidacionesAPICFDI. Status and cancellation date are resolved first and the rest
 * are assigned in order. A null node reached without ?. therefore throws, is logged, and leaves
 * every later field at its default in the returned model.
 */
using CFDI.src;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Utilerias;
using Common.Utilerias;
using Negocio.src.Builder;
using Negocio.src.Mappers.Ext;
using Negocio.src.Models;
using System;

namespace Negocio.src.Mappers.Listados.dtos
{
    public static class CFDI_SATXML_DtoExtension
    {

        /// <summary>
        /// Mapa de un CFDI_SATDto CFDI viene de un ParametrosManagerCSReporterSATBuilder
        /// </summary>
        public static CFDI_SatModel Maping(this ParametrosManagerCSReporterSATBuilder parametrosManager)
        {
            CFDI_SatModel cfdi = new CFDI_SatModel();
            try
            {
                string status = "";
                // With no metadata, or metadata whose status is null, the builder's Status is
                // used; otherwise the metadata status wins.
                if (parametrosManager.getCFDIMetaWSSat()?.status == null)
                {
                    status = parametrosManager.Status;
                }
                else
                {
                    status = parametrosManager.getCFDIMetaWSSat()?.status;
                }

                // Stays null only when the text cannot be parsed. A missing metadata object or
                // date passes null to Convert.ToDateTime, which yields the minimum DateTime
                // instead.
                DateTime? dtFechaCancelacionXMl = null;
                try
                {
                    dtFechaCancelacionXMl = Convert.ToDateTime(parametrosManager?.getCFDIMetaWSSat()?.fechaCancelacion);
                } catch(Exception)
                {

                }

                cfdi.Version = parametrosManager.getComprobanteCFDI()?.getVersion();
                cfdi.Movimiento = parametrosManager.getMovimiento();
                // getEmisor() is called without ?., so a comprobante with no emisor throws here.
                cfdi.RFC_Emisor = parametrosManager.getComprobanteCFDI()?.getEmisor().getRFC()?.getRFC();
                cfdi.RazonSocialEmisor = parametrosManager.getComprobanteCFDI()?.getEmisor()?.getNombre();
                cfdi.RFC_Receptor = parametrosManager.getComprobanteCFDI()?.getReceptor()?.getRFC()?.getRFC();
                cfdi.RazonSocialReceptor = parametrosManager.getComprobanteCFDI()?.getReceptor()?.getNombre();
                cfdi.PacCertificador = parametrosManager.getComprobanteCFDI()?.getTimbreFiscal()?.getRFCProovedorCertificador()?.getRFC();
                // getFecha is called without ?., so a null comprobante throws at this point. Only
                // the status and movement are then set, and the fields above hold nulls.
                cfdi.Fecha = parametrosManager.getComprobanteCFDI().getFecha();
                cfdi.TipoComprobante = PaseTipoComprobante.parseCadenaToClave(parametrosManager.getComprobanteCFDI()?.getTipoComprobante());
                cfdi.Serie = parametrosManager.getComprobanteCFDI()?.getFolioFiscal()?.getSerie();
                cfdi.Folio = parametrosManager.getComprobanteCFDI()?.getFolioFiscal()?.getFolio();
                cfdi.Status = status;
                cfdi.MetodoPago = parametrosManager.getComprobanteCFDI()?.getDetallePago()?.getMetodoPago();
                cfdi.FormaPago = parametrosManager.getComprobanteCFDI()?.getDetallePago()?.getFormaPago();
                cfdi.CondicionesPago = parametrosManager.getComprobanteCFDI()?.getDetallePago()?.getCondicionPago();

                // Descripcion is the concatenated concept text produced by
                // concatDescripcionConcepto.
                cfdi.Descripcion = parametrosManager.getComprobanteCFDI()?.concatDescripcionConcepto();
                cfdi.Moneda = parametrosManager.getComprobanteCFDI()?.getMoneda();
                cfdi.TipoCambio = parametrosManager.getComprobanteCFDI()?.getTipoCambio();
                cfdi.LugarExpedicion = parametrosManager.getComprobanteCFDI()?.getLugarExpedido();
                // The divisa amounts are read without null checks.
                cfdi.SubTotal = parametrosManager.getComprobanteCFDI().getDivisa().getSubTotal();
                cfdi.Descuento = parametrosManager.getComprobanteCFDI().getDivisa().getDescuento();
                cfdi.Total = parametrosManager.getComprobanteCFDI().getDivisa().getTotal();

                // Each tax total is 0 when the comprobante has no ImporteImpuesto node; otherwise
                // the node's calcular method supplies it, with getImporteImpuesto called twice per
                // line.
                cfdi.TotalRetenidoIVA = (parametrosManager.getComprobanteCFDI().getImporteImpuesto() == null) ? 0 : (parametrosManager.getComprobanteCFDI().getImporteImpuesto().calcularTotalRetenidoIVA());
                cfdi.TotalRetenidoIEPS = (parametrosManager.getComprobanteCFDI().getImporteImpuesto() == null) ? 0 : (parametrosManager.getComprobanteCFDI().getImporteImpuesto().calcularTotalRetenidoIEPS());
                cfdi.TotalRetenidoISR = (parametrosManager.getComprobanteCFDI().getImporteImpuesto() == null) ? 0 : (parametrosManager.getComprobanteCFDI().getImporteImpuesto().calcularTotalRetenidoISR());
                cfdi.TotalRetenidos = (parametrosManager.getComprobanteCFDI().getImporteImpuesto() == null) ? 0 : (parametrosManager.getComprobanteCFDI().getImporteImpuesto().calcularTotalRetenidos());
                cfdi.TotalTrasladadoIEPS = (parametrosManager.getComprobanteCFDI().getImporteImpuesto() == null) ? 0 : (parametrosManager.getComprobanteCFDI().getImporteImpuesto().calcularTotalTrasladadoIEPS());
                cfdi.TotalTrasladadoIVA = (parametrosManager.getComprobanteCFDI().getImporteImpuesto() == null) ? 0 : (parametrosManager.getComprobanteCFDI().getImporteImpuesto().calcularTotalTrasladadoIVA());
                cfdi.TotalTrasladado = (parametrosManager.getComprobanteCFDI().getImporteImpuesto() == null) ? 0 : (parametrosManager.getComprobanteCFDI().getImporteImpuesto().calcularTotalTrasladados());

                // Detalle del CFDI | Calcular IVAExento
                cfdi.TotalTrasladadoIVAExento = parametrosManager.getComprobanteCFDI().calcularTotalTrasladadoIVAExento();
                // These rate totals are computed on the comprobante itself, not on the
                // ImporteImpuesto node, so they do not depend on the null check used above.
                cfdi.TotalTrasladadoIVACero = parametrosManager.getComprobanteCFDI().calcularTotalTrasladadoIVACero();
                cfdi.TotalTrasladadoIVAOcho = parametrosManager.getComprobanteCFDI().calcularTotalTrasladadoIVAOcho();
                cfdi.TotalTrasladadoIVADieciseis = parametrosManager.getComprobanteCFDI().calcularTotalTrasladadoIVADiciseis();

                // ValidacionesAPICFDI is read without a null check. If it is null these lines
                // throw, and every later field stays at its default.
                cfdi.TipoValidez = parametrosManager.ValidacionesAPICFDI.TipoValidez;
                cfdi.DescripcionValidez = parametrosManager.ValidacionesAPICFDI.Descripcion;
                cfdi.IndexImagen = parametrosManager.ValidacionesAPICFDI.IndexImagen;

                // Flags go through isNodoConvertBoolToInt, and the counts are stored as text via
                // ToString.
                cfdi.IsCFDI_Relacionado = IsNodosCFDI.isNodoConvertBoolToInt(parametrosManager.getComprobanteCFDI().isCFDIRelaccionados());
                cfdi.NumeroCFDI_Relacionados = parametrosManager.getComprobanteCFDI().countTotalCFDIRelacionadosAsociados().ToString();
                cfdi.IsPagos = IsNodosCFDI.isNodoConvertBoolToInt(parametrosManager.getComprobanteCFDI().isPagos());
                cfdi.NumeroDocumentoRelacionado = parametrosManager.getComprobanteCFDI().countPagosDocumentosRelacionadosAsociados().ToString();
                cfdi.NumeroPagoRelacionado = parametrosManager.getComprobanteCFDI().countPagosAsociados().ToString();
                // The stored path is the XML path after replaceFormatoXMLDoble.
                cfdi.PathFull = AppPathUtils.replaceFormatoXMLDoble(parametrosManager.getPathXML());
                cfdi.Origen = ParseTipoOrigen.parceTipoOrigenToString(parametrosManager.getTipoOrigen());
                cfdi.TipoDato = ParseTipoDatoInformacion.parceParseTipoDatoInformacionToString(parametrosManager.TipoOrigenInformacion);
                cfdi.IsBlackList = "2";
                cfdi.UUIDConsulta = parametrosManager.getUUIDConsulta();
                cfdi.UUID = parametrosManager.getComprobanteCFDI()?.getTimbreFiscal()?.getUUID()?.getUUIDMayusculas();
                cfdi.TipoDescargaWS = Common.Enum.TipoDescargaWSParse.parseEnumToStringNum(parametrosManager.getTipoDescargaWS());
                // Takes the value resolved before the mapping, so it is null for unparseable text
                // or the minimum DateTime when no date was given.
                cfdi.FechaCancelacion = dtFechaCancelacionXMl;
                // The certification date here is the timbre's stamping date; the metadata dto
                // parses it from the SAT metadata instead.
                cfdi.FechaCertificacion = parametrosManager.getComprobanteCFDI()?.getTimbreFiscal()?.getFechaTimbrado();
                cfdi.UsoCFDI = parametrosManager.getComprobanteCFDI()?.getReceptor()?.getUsoCFDI();
                // ?? falls back to the builder's own value only when the metadata, its
                // cancellation node or the field is null. Motivo and UUIDSustitucion below have no
                // such fallback.
                cfdi.Cancelable = parametrosManager.getCFDIMetaWSSat()?.cancelacion?.cancelable ?? parametrosManager?.Cancelable;
                cfdi.EstatusCancelacion = parametrosManager.getCFDIMetaWSSat()?.cancelacion?.status ?? parametrosManager?.EstatusCancelacion;
                cfdi.Motivo = parametrosManager.getCFDIMetaWSSat()?.cancelacion?.motivo;
                cfdi.UUIDSustitucion = parametrosManager.getCFDIMetaWSSat()?.cancelacion?.uuidSustitucion;

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear CFDI_SATDtoExtension | " + ex.Message, TipoLog.LOG_INFO);
            }
            return cfdi;
        }


    }
}
