/*
 * Builds a CFDI_SatModel from the SAT web-service metadata held by the builder (getCFDIMetaWSSat).
 * Movement, origin, data type, query UUID and download type come from the builder itself. Data the
 * metadata lacks, such as series, folio, payment details and tax totals, is set to empty text or
 * zero, and the validity fields are fixed to "Valido"/"Metadata". The cancellation date and the
 * emission text are prepared first, then fields are assigned in order. An exception leaves later
 * fields at their defaults, is logged, and the partial model is returned. CFDI_SATXML_DtoExtension
 * declares the same Maping extension in this namespace, so call it through the class name to avoid
 * an ambiguous call.
 */
using CFDI.src;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Utilerias;
using Negocio.src.Builder;
using Negocio.src.Mappers;
using Negocio.src.Models;
using System;

namespace Negocio.src.Mappers.Listados.dtos
{
    public static class CFDI_SATMetadata_DtoExtension
    {

        /// <summary>
        /// Mapeo de un CFDI_SatModel desde los metadatos del SAT
        /// </summary>
        public static CFDI_SatModel Maping(this ParametrosManagerCSReporterSATBuilder parametrosManager)
        {
            CFDI_SatModel cfdi = new CFDI_SatModel();
            try
            {

                // Holds the resolved cancellation date that is assigned near the end.
                DateTime massive;

                // A cancellation date of "No Disponible" or empty maps to 01/01/0001, the minimum
                // DateTime. That literal reads the same whether the culture parses day-first or
                // month-first.
                if (parametrosManager.getCFDIMetaWSSat()?.fechaCancelacion == "No Disponible" || parametrosManager.getCFDIMetaWSSat()?.fechaCancelacion == "")
                {
                    massive = Convert.ToDateTime("01/01/0001");
                }else
                {
                    // Otherwise the text is parsed with the current culture. A null value,
                    // including one from a null metadata object, gives the minimum DateTime.
                    // Unparseable text throws into the catch.
                    massive = Convert.ToDateTime(parametrosManager.getCFDIMetaWSSat()?.fechaCancelacion);
                }
                // A string argument ignores the format specifier, so fecha is just the trimmed
                // fechaEmision text, time part included. A null metadata object throws here.
                string fecha = string.Format("{0:yyyy-MM-dd 00:00:00}", parametrosManager.getCFDIMetaWSSat().fechaEmision.Trim().ToString());

                cfdi.Version = "";
                cfdi.Movimiento = parametrosManager.getMovimiento();
                cfdi.RFC_Emisor = parametrosManager.getCFDIMetaWSSat().emisor.rfc;
                cfdi.RazonSocialEmisor = parametrosManager.getCFDIMetaWSSat().emisor.razonSocial;
                cfdi.RFC_Receptor = parametrosManager.getCFDIMetaWSSat().receptor.rfc;
                cfdi.RazonSocialReceptor = parametrosManager.getCFDIMetaWSSat().receptor.razonSocial;
                cfdi.PacCertificador = parametrosManager.getCFDIMetaWSSat().PACCertificador.rfc;
                cfdi.TipoComprobante = PaseTipoComprobante.parseCadenaToClave(parametrosManager?.getCFDIMetaWSSat()?.tipo);
                cfdi.Serie = "";
                cfdi.Folio = "";
                cfdi.Status = parametrosManager.getCFDIMetaWSSat().status;
                cfdi.MetodoPago = "";
                cfdi.FormaPago = "";
                cfdi.CondicionesPago = "";
                cfdi.Descripcion = "";
                cfdi.Moneda = "";
                cfdi.TipoCambio = "";
                cfdi.LugarExpedicion = "";
                cfdi.SubTotal = (0F);
                cfdi.Descuento = (0F);
                cfdi.Total = parametrosManager.getCFDIMetaWSSat().total;
                cfdi.TotalTrasladado = (0F);
                cfdi.TotalTrasladadoIEPS = (0F);
                cfdi.TotalTrasladadoIVA = (0F);
                cfdi.TotalRetenidos = (0F);
                cfdi.TotalRetenidoIEPS = (0F);
                cfdi.TotalRetenidoISR = (0F);
                cfdi.TotalRetenidoIVA = (0F);
                cfdi.TipoValidez = "Valido";
                cfdi.DescripcionValidez = "Metadata";
                cfdi.IndexImagen = "1";
                // The metadata is not read for related CFDIs, so the flag is the converted false
                // value and the related counts are "0".
                cfdi.IsCFDI_Relacionado = IsNodosCFDI.isNodoConvertBoolToInt(false);
                cfdi.NumeroCFDI_Relacionados = "0";
                cfdi.IsCFDI_Relacionado = IsNodosCFDI.isNodoConvertBoolToInt(false);
                cfdi.NumeroDocumentoRelacionado = "0";
                cfdi.NumeroPagoRelacionado = "0";
                cfdi.PathFull = "";
                cfdi.Origen = ParseTipoOrigen.parceTipoOrigenToString(parametrosManager.getTipoOrigen());
                cfdi.TipoDato = ParseTipoDatoInformacion.parceParseTipoDatoInformacionToString(parametrosManager.TipoOrigenInformacion);
                // "2" is the same IsBlackList value the XML dto writes.
                cfdi.IsBlackList = "2";
                cfdi.UUIDConsulta = parametrosManager.getUUIDConsulta();
                // The metadata folio field is stored as the UUID.
                cfdi.UUID = parametrosManager.getCFDIMetaWSSat().folio;
                // Parsed only after the text fields are set, so an unparseable emission date
                // leaves Fecha and every field after it at their defaults.
                cfdi.Fecha = Convert.ToDateTime(fecha);
                cfdi.FechaCancelacion = Convert.ToDateTime(massive);
                cfdi.TipoDescargaWS = Common.Enum.TipoDescargaWSParse.parseEnumToStringNum(parametrosManager.getTipoDescargaWS());
                // DateTime.Parse throws on null or unparseable certification text, which ends the
                // mapping here.
                cfdi.FechaCertificacion = DateTime.Parse(parametrosManager.getCFDIMetaWSSat().fechaCertificacion);
                // The usage comes from the builder's parsed comprobante, not from the metadata,
                // and is null when no comprobante is loaded.
                cfdi.UsoCFDI = parametrosManager.getComprobanteCFDI()?.getReceptor()?.getUsoCFDI();
                cfdi.Cancelable = parametrosManager.getCFDIMetaWSSat()?.cancelacion?.cancelable;
                cfdi.EstatusCancelacion = parametrosManager.getCFDIMetaWSSat()?.cancelacion?.status;
                cfdi.Motivo = parametrosManager.getCFDIMetaWSSat()?.cancelacion?.motivo;
                cfdi.UUIDSustitucion = parametrosManager.getCFDIMetaWSSat()?.cancelacion?.uuidSustitucion;




            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en mapear CFDI_SATMetadata_DtoExtension | " + ex.Message, TipoLog.LOG_INFO);
            }
            return cfdi;
        }


    }
}
