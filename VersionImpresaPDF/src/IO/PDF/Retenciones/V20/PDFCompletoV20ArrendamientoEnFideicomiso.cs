/*
 * Builds the printable PDF of a version 2.0 withholding document that carries the trust-lease
 * complement, by filling an RDLC report from Microsoft.Reporting.WinForms. The constructor picks
 * the report template from the document's status unless a report object is passed in. generar must
 * run before save, saveAsync or getUrlPdf so that the report holds its parameters and data sets.
 * It adds the 41 scalar parameters first and then three named data sources. A parameter failure
 * propagates out of generar, while a data source failure is only logged and that data set is
 * skipped.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using Common.Utilerias;
using Common.Utilerias.CadenaOriginalExtractor;
using Microsoft.Reporting.WinForms;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using VersionImpresaPDF.Contracts;
using VersionImpresaPDF.src.Impl;
using VersionImpresaPDF.src.Qr;

namespace VersionImpresaPDF.src.IO.PDF.Retenciones.V20
{
    public class PDFCompletoV20ArrendamientoEnFideicomiso : IPDF, IDisposable
    {
        private readonly RetencionModel _retencion;
        private readonly Configuracion _configuracion;
        /// <summary>
        /// The report wrapper is owned by this instance: Dispose disposes it even when the caller
        /// supplied it through the constructor.
        /// </summary>
        private readonly ILocalReportPDF _localReportPDF;
        public PDFCompletoV20ArrendamientoEnFideicomiso(RetencionModel retencion
            , Configuracion configuracion
            , ILocalReportPDF localReportPDF = default(ILocalReportPDF))
        {
            _retencion = retencion;
            _configuracion = configuracion;
            // This must stay after the two assignments above, because selectPlantilla reads
            // _retencion.Estatus and _configuracion.Storage when no report is supplied.
            _localReportPDF = selectPlantilla(localReportPDF);
        }

        public void generar()
        {
            // External images are enabled before any parameter is added, since the logo reaches
            // the report through the imagen parameter as a URI rather than as embedded data.
            _localReportPDF.isExternalImages(true);
            _localReportPDF.clearDataSource();
            addParametros();
            addDataSourceRetencion();
            addDataSourceImpuestosRetecion();
            addDataSourceArrendamientoEnFideicomiso();
        }

        /// <summary>
        /// Status is compared after lowercasing, so "CANCELADO" and "Cancelado" both select the
        /// template in the Cancelado folder. A null or unknown status selects the Vigente template.
        /// A report passed in by the caller is returned unchanged and no path is built.
        /// </summary>
        private ILocalReportPDF selectPlantilla(ILocalReportPDF localReportPDF)
        {
            string plantilla = "";
            if (localReportPDF == null)
            {
                if (_retencion.Estatus?.ToLower() == "vigente")
                    plantilla = Path.Combine(_configuracion.Storage.PathPlantillas, "Retenciones\\2.0\\Vigente\\VersionImpresaRetencionArrendamientoEnFideicomisoVigente.rdlc");
                else if (_retencion.Estatus?.ToLower() == "cancelado")
                    plantilla = Path.Combine(_configuracion.Storage.PathPlantillas, "Retenciones\\2.0\\Cancelado\\VersionImpresaRetencionArrendamientoEnFideicomisoVigenteCancelado.rdlc");
                else
                    plantilla = Path.Combine(_configuracion.Storage.PathPlantillas, "Retenciones\\2.0\\Vigente\\VersionImpresaRetencionArrendamientoEnFideicomisoVigente.rdlc");
                localReportPDF = new LocalReportPDF(plantilla);
            }
            return localReportPDF;
        }

        private void addParametros()
        {
            try
            {
                // The array size must match the number of parameters filled below, indices 0 to
                // 40; any slot left unfilled would stay null. A new parameter needs a larger
                // array.
                ReportParameter[] parametros = new ReportParameter[41];

                parametros[0] = new ReportParameter("lugarExpedicion", _retencion.LugarExpedicion.selectStringNull());
                parametros[1] = new ReportParameter("nombreEmisor", _retencion.RazonSocialEmisor.selectStringNull());
                parametros[2] = new ReportParameter("rfcEmisor", _retencion.RFC_Emisor.selectStringNull());
                parametros[3] = new ReportParameter("regimenFiscalEmisor", (_retencion.Emisor?.RegimenFiscal).convertRegimenFiscalUtil().selectStringNull());
                parametros[4] = new ReportParameter("cadenaOriginal", CadenaOriginalFactory.extratorCadenaOriginalTimbreFiscal(_configuracion.Storage.PathXLST, _retencion.Version, _retencion.URL));
                parametros[5] = new ReportParameter("selloEmisor", _retencion.Sello.selectStringNull());
                parametros[6] = new ReportParameter("selloSAT", (_retencion?.TimbreFiscal?.SelloSAT).selectStringNull());
                // For a cancelled document, the download date is the cancellation date unless it
                // renders as year-1 midnight. The check covers two cultures: the 24-hour form and
                // the Spanish a. m. form. In that case an empty value goes through
                // selectStringNull instead. For every other status, the current local time is
                // used.
                if (_retencion.Estatus?.ToLower() == "cancelado")
                {
                    if (_retencion?.FechaCancelacion.ToString() == "01/01/0001 00:00:00" || _retencion?.FechaCancelacion.ToString() == "01/01/0001 12:00:00 a. m.")
                        parametros[7] = new ReportParameter("fechaDescarga", "".selectStringNull());
                    else
                        parametros[7] = new ReportParameter("fechaDescarga", (_retencion?.FechaCancelacion).selectStringNull());
                }
                else
                    parametros[7] = new ReportParameter("fechaDescarga", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss").selectStringNull());
                // TotalesRetencion is dereferenced without a null check here and for the amount
                // parameters, so it must be set. The amount in words always uses the MXN currency.
                parametros[8] = new ReportParameter("montoTotalTexto", ConversionNumeroALetraUtils.valorNumericoEnPalabras(_retencion.TotalesRetencion.MontoTotOperacion, ConvertidorMonedaLetra.convertir("MXN")));
                parametros[9] = new ReportParameter("version", _retencion.Version);
                parametros[10] = new ReportParameter("tipo", "Retención");
                parametros[11] = new ReportParameter("curp", (_retencion.Receptor?.CurpR).selectStringNull());
                parametros[12] = new ReportParameter("folioFiscal", _retencion.UUID.selectStringNull());
                parametros[13] = new ReportParameter("validezSello", (_retencion.Estatus?.ToUpper()).selectStringNull());
                parametros[14] = new ReportParameter("folio", _retencion.Folio.selectStringNull());
                parametros[15] = new ReportParameter("numeroCertificacion", _retencion.NoCertificado.selectStringNull());
                parametros[16] = new ReportParameter("cerSAT", (_retencion.TimbreFiscal?.NumeroCertificadoSAT).selectStringNull());
                // The stamping date comes from TimbreFiscal. If TimbreFiscal is null, the whole
                // expression is null before selectStringNull is applied.
                parametros[17] = new ReportParameter("fechaExpedicion", (_retencion.TimbreFiscal?.FechaTimbrado.ToString("dd/MM/yyyy HH:mm:ss")).selectStringNull());
                parametros[18] = new ReportParameter("fechaEmision", _retencion.FechaEmision.ToString("dd/MM/yyyy HH:mm:ss").selectStringNull());
                parametros[19] = new ReportParameter("rfcReceptor", _retencion.RFC_Receptor.selectStringNull());
                parametros[20] = new ReportParameter("nombreReceptor", _retencion.RazonSocialReceptor.selectStringNull());
                parametros[21] = new ReportParameter("nacionalidad", (_retencion.Receptor?.NacionalidadR).selectStringNull());
                parametros[22] = new ReportParameter("mesInicial", (_retencion.Periodo?.MesIni).convertMesesUtil().selectStringNull());
                parametros[23] = new ReportParameter("mesFinal", (_retencion.Periodo?.MesFin).convertMesesUtil().selectStringNull());
                parametros[24] = new ReportParameter("ejercicio", (_retencion.Periodo?.Ejercicio).selectStringNull());
                parametros[25] = new ReportParameter("domicilioFiscalReceptor", (_retencion.Receptor?.DomicilioFiscalReceptor).selectStringNull());
                parametros[26] = new ReportParameter("imagen", _retencion.URILogoPDF.selectStringNull());
                // The QR is built while the parameters are assembled, so an exception from it
                // leaves addParametros and generar without adding any data source.
                parametros[27] = new ReportParameter("imagenQR", addQr().selectStringNull());
                parametros[28] = new ReportParameter("cveRetenc", (_retencion?.CveRetenc).convertClavePagoRetencionUtil());
                parametros[29] = new ReportParameter("descRetenc", _retencion?.DescRetenc);
                parametros[30] = new ReportParameter("montoTotOperacion", _retencion.TotalesRetencion.MontoTotOperacion.ToString());
                parametros[31] = new ReportParameter("montoTotGrav", _retencion?.TotalesRetencion.MontoTotGrav.ToString());
                parametros[32] = new ReportParameter("montoTotExent", _retencion?.TotalesRetencion.MontoTotExent.ToString());
                parametros[33] = new ReportParameter("montoTotRet", _retencion?.TotalesRetencion.MontoTotRet.ToString());
                parametros[34] = new ReportParameter("utilidadBimestral", _retencion?.TotalesRetencion.UtilidadBimestral.ToString());
                parametros[35] = new ReportParameter("isrCorrespondiente", _retencion?.TotalesRetencion.ISRCorrespondiente.ToString());
                // The four per-tax parameters are fixed placeholders: "0" for the amounts and
                // empty strings for the types. The actual retained taxes reach the report as rows
                // of DSetImpuestoRetencion.
                parametros[36] = new ReportParameter("baseRet", "0");
                parametros[37] = new ReportParameter("tipoPagoRet", "");
                parametros[38] = new ReportParameter("montoRet", "0");
                parametros[39] = new ReportParameter("impuestoRet", "");
                parametros[40] = new ReportParameter("uuid", _retencion?.UUID);
                _localReportPDF.addParameters(parametros);
            }
            catch (Exception)
            {
                // The exception is rethrown, unlike in the data source methods, so a parameter
                // error stops generar.
                throw;
            }
        }

        /// <summary>
        /// Each retained tax's TipoPagoRet and ImpuestoRet are overwritten in place with their
        /// converted text, which changes the objects inside the withholding model itself. If the
        /// list is null, an empty data set is still registered under DSetImpuestoRetencion.
        /// </summary>
        private void addDataSourceImpuestosRetecion()
        {
            try
            {
                var impuestosRetenidos = new List<Common.src.Model.Retencion.TotalesRetencionImpuestoRetenidoModel>();
                if (_retencion?.TotalesRetencion?.ImpuestosRetenidos != null)
                    foreach (var ir in _retencion?.TotalesRetencion?.ImpuestosRetenidos)
                    {
                        ir.TipoPagoRet = Common.src.Utilerias.CFDI.CFDIUtil.convertTipoPagoRetencionUtil(ir.TipoPagoRet);
                        ir.ImpuestoRet = Common.src.Utilerias.CFDI.CFDIUtil.convertTipoImpuestoRetencionUtil(ir.ImpuestoRet);
                        impuestosRetenidos.Add(ir);
                    }
                _localReportPDF.addDataSource(new ReportDataSource("DSetImpuestoRetencion", impuestosRetenidos));
            }
            catch (Exception e)
            {
                // Errors are logged at the LOG_INFO level and swallowed, so the report is still
                // produced without this data set.
                LoggerService.LogError($"Error guardar la información global en el DSetImpuestoRetencion |  Error: {e.Message}", TipoLog.LOG_INFO);
            }
        }

        private string addQr()
        {
            string imagen = "";
            // The QR input combines both RFCs, the seal, the UUID, the total and the version. It
            // also adds the receiver's nationality and foreign tax registry number, which are null
            // when Receptor is null.
            ParametrosQr parametrosQr = new ParametrosQr()
            {
                RFCEmisor = _retencion?.RFC_Emisor,
                RFCReceptor = _retencion?.RFC_Receptor,
                Sello = _retencion.Sello,
                UUID = _retencion.UUID,
                Total = _retencion.Total,
                Version = _retencion.Version,
                Nacionalidad = _retencion?.Receptor?.NacionalidadR,
                NumeroRegistroTributario = _retencion?.Receptor?.NumeroRegistroTributario
            };
            imagen = src.Helpers.QRUtil.QRCadena(parametrosQr);
            return imagen;
        }

        private void addDataSourceRetencion()
        {
            // The report binds data sources to collections, so the single withholding record is
            // wrapped in a one-element list for DSetRetencion.
            List<RetencionModel> listRetencion = new List<RetencionModel> { };
            try
            {
                listRetencion.Add(_retencion);
                _localReportPDF.addDataSource(new ReportDataSource("DSetRetencion", listRetencion));
            }
            catch (Exception e)
            {
                LoggerService.LogError($"Error guardar DataSource Retencion |  Error: {e.Message}", TipoLog.LOG_INFO);
            }
        }

        private void addDataSourceArrendamientoEnFideicomiso()
        {
            try
            {
                // The list holds zero or one element. A missing complement still registers
                // DSetArrendamientoEnFideicomiso, empty, rather than leaving the data set out.
                var emisor = new List<Common.src.Model.Retencion.ArrendamientoEnFideicomisoModel>();
                if (_retencion.ArrendamientoEnFideicomiso != null)
                    emisor.Add(_retencion.ArrendamientoEnFideicomiso);
                _localReportPDF.addDataSource(new ReportDataSource("DSetArrendamientoEnFideicomiso", emisor));
            }
            catch (Exception e)
            {
                LoggerService.LogError($"Error guardar la información global en el DSetArrendamientoEnFideicomiso |  Error: {e.Message}", TipoLog.LOG_INFO);
            }
        }
        public void save(string path)
        {
            // Only null is rejected here; an empty path is passed on to the report wrapper.
            if (path == null) throw new ArgumentNullException("La ruta en donde se va guardar el archivo es requerido.");

            _localReportPDF.save(path);
        }

        public async Task saveAsync(string path)
        {
            // Because the method is async, this exception is stored in the returned Task and
            // surfaces when the Task is awaited, not at the call itself.
            if (path == null) throw new ArgumentNullException("La ruta en donde se va guardar el archivo es requerido.");

            await _localReportPDF.saveAsync(path);
        }

        public void Dispose()
        {
            // The wrapped report is disposed, so this object must not be used for save or
            // getUrlPdf afterwards.
            _localReportPDF.Dispose();
        }

        public string getUrlPdf()
        {
            // The URL is whatever the report wrapper reports for its PDF, and this class passes it
            // back unchanged.
            return _localReportPDF.getURLpdf();
        }
    }
}
