/*
 * Fills an RDLC report with a version 2.0 withholding record of the interest kind and writes it
 * out as a PDF. The constructor stores the withholding model and configuration, then picks a
 * report wrapper: the one passed in, or a new one loaded from a template chosen by the record's
 * status. generar loads that wrapper with report parameters and three data sources, DSetRetencion,
 * DSetImpuestoRetencion and DSetIntereses. save, saveAsync and getUrlPdf then act on the filled
 * report, and Dispose releases it.
 */
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Retencion;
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
using VersionImpresaPDF.src.Helpers;
using VersionImpresaPDF.src.Impl;
using VersionImpresaPDF.src.Qr;
using Common.Loggin;

namespace VersionImpresaPDF.src.IO.PDF.Retenciones.V20
{
    /// <summary>
    /// Implements IPDF. All state is the withholding model, the configuration and the report
    /// wrapper, each set once in the constructor.
    /// </summary>
    public class PDFCompletoV20Intereses : IPDF
    {

        private readonly RetencionModel _retencion;
        private readonly Configuracion _configuracion;
        private readonly ILocalReportPDF _localReportPDF;

        /// <summary>
        /// _retencion and _configuracion are assigned before selectPlantilla runs because that
        /// method reads the status and the template folder from them.
        /// </summary>
        public PDFCompletoV20Intereses(RetencionModel retencion, Configuracion configuracion, ILocalReportPDF localReportPDF = null)
        {
            _retencion = retencion;
            _configuracion = configuracion;
            _localReportPDF = selectPlantilla(localReportPDF);
        }

        public void generar()
        {
            // Enables external images on the report, which the imagen parameter's logo URI relies
            // on.
            _localReportPDF.isExternalImages(true);
            // Clears earlier data sources so that a repeated generar call does not keep sources
            // from a previous fill.
            _localReportPDF.clearDataSource();

            addParametros();

            addDataSourceRetencion();

            addDataSourceImpuestosRetecion();

            addDataSourceIntereses();

        }

        /// <summary>
        /// An injected wrapper is returned unchanged and the status is ignored. Otherwise the
        /// status is lowercased and compared: "Cancelado" in any casing picks the Cancelado
        /// template. Every other value, including null or an unknown status, picks the Vigente
        /// template. For example, Estatus "VIGENTE" lowercases to "vigente" and loads
        /// VersionImpresaRetencionInteresesVigente.rdlc under PathPlantillas.
        /// </summary>
        private ILocalReportPDF selectPlantilla(ILocalReportPDF localReportPDF)
        {
            var dynamicPath = "";

            if (localReportPDF == null)
            {
                // With a null Estatus the ?. yields null, so both comparisons fail and the else
                // branch applies.
                if (_retencion.Estatus?.ToLower() == "vigente")
                {
                    dynamicPath = Path.Combine(_configuracion.Storage.PathPlantillas, "Retenciones\\2.0\\Vigente\\VersionImpresaRetencionInteresesVigente.rdlc");
                }
                else if (_retencion.Estatus?.ToLower() == "cancelado")
                {
                    dynamicPath = Path.Combine(_configuracion.Storage.PathPlantillas, "Retenciones\\2.0\\Cancelado\\VersionImpresaRetencionInteresesCancelado.rdlc");
                }
                else
                {
                    dynamicPath = Path.Combine(_configuracion.Storage.PathPlantillas, "Retenciones\\2.0\\Vigente\\VersionImpresaRetencionInteresesVigente.rdlc");
                }

                localReportPDF = new LocalReportPDF(dynamicPath);
            }

            return localReportPDF;
        }

        private void addParametros()
        {
            try
            {
                #region Conceptos de pagos - Parametos
                // Parameter names must match those declared in the RDLC template. Most values go
                // through NullUtil.selectStringNull, but version, descRetenc, uuid and the amount
                // fields are passed as they are. addQr runs while this array is built. For
                // fechaDescarga, a cancelled record shows FechaCancelacion unless its text equals
                // the DateTime default in one of two culture formats, in which case an empty
                // string is passed. Any other status shows the current time as dd/MM/yyyy
                // HH:mm:ss. montoTotalTexto spells out MontoTotOperacion in words as MXN. baseRet,
                // tipoPagoRet, montoRet and impuestoRet are fixed values, while the individual
                // withheld taxes reach the report as DSetImpuestoRetencion rows.
                var reporteParams = new ReportParameter[]
                {
                    new ReportParameter("lugarExpedicion", NullUtil.selectStringNull(_retencion.LugarExpedicion)), // 1
                    new ReportParameter("nombreEmisor", NullUtil.selectStringNull(_retencion.RazonSocialEmisor)), // 2
                    new ReportParameter("rfcEmisor", NullUtil.selectStringNull(_retencion.RFC_Emisor)), // 3
                    new ReportParameter("regimenFiscalEmisor", NullUtil.selectStringNull(CFDIUtil.convertRegimenFiscalUtil(_retencion.Emisor?.RegimenFiscal))), // 4

                    new ReportParameter("cadenaOriginal", CadenaOriginalFactory.extratorCadenaOriginalTimbreFiscal(_configuracion.Storage.PathXLST, _retencion.Version, _retencion.URL)), // 5

                    new ReportParameter("selloEmisor", NullUtil.selectStringNull(_retencion.Sello)), // 6
                    new ReportParameter("selloSAT", NullUtil.selectStringNull(_retencion?.TimbreFiscal?.SelloSAT)), // 7
                    new ReportParameter("fechaDescarga",
                        _retencion?.Estatus?.ToLower() == "cancelado"
                            ? (_retencion?.FechaCancelacion.ToString() == "01/01/0001 00:00:00" || _retencion?.FechaCancelacion.ToString() == "01/01/0001 12:00:00 a. m."
                                ? NullUtil.selectStringNull("")
                                : NullUtil.selectStringNull(_retencion?.FechaCancelacion))
                            : NullUtil.selectStringNull(DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"))
                    ), // 8


                    new ReportParameter("montoTotalTexto", NullUtil.selectStringNull(ConversionNumeroALetraUtils.valorNumericoEnPalabras(_retencion.TotalesRetencion.MontoTotOperacion, ConvertidorMonedaLetra.convertir("MXN")))), // 9
                    new ReportParameter("version", _retencion.Version), // 10
                    new ReportParameter("tipo", "Retención"), // 11
                    new ReportParameter("curp", NullUtil.selectStringNull(_retencion.Receptor?.CurpR)), // 12
                    new ReportParameter("folioFiscal", NullUtil.selectStringNull(_retencion.UUID)), // 13
                    new ReportParameter("validezSello", NullUtil.selectStringNull((_retencion.Estatus?.ToUpper()))), // 14
                    new ReportParameter("folio", NullUtil.selectStringNull(_retencion.Folio)), // 15
                    new ReportParameter("numeroCertificacion", NullUtil.selectStringNull(_retencion.NoCertificado)), // 16
                    new ReportParameter("cerSAT", NullUtil.selectStringNull(_retencion.TimbreFiscal?.NumeroCertificadoSAT)), // 17
                    new ReportParameter("fechaExpedicion", NullUtil.selectStringNull(_retencion.TimbreFiscal?.FechaTimbrado.ToString("dd/MM/yyyy HH:mm:ss"))), // 18
                    new ReportParameter("fechaEmision", NullUtil.selectStringNull(_retencion.FechaEmision.ToString("dd/MM/yyyy HH:mm:ss"))), // 19
                    new ReportParameter("rfcReceptor", NullUtil.selectStringNull(_retencion.RFC_Receptor)), // 20
                    new ReportParameter("nombreReceptor", NullUtil.selectStringNull(_retencion.RazonSocialReceptor)), // 21
                    new ReportParameter("nacionalidad", NullUtil.selectStringNull(_retencion.Receptor?.NacionalidadR)), // 22
                    new ReportParameter("mesInicial", NullUtil.selectStringNull(CFDIUtil.convertMesesUtil(_retencion.Periodo?.MesIni))), // 23
                    new ReportParameter("mesFinal", NullUtil.selectStringNull(CFDIUtil.convertMesesUtil(_retencion.Periodo?.MesFin))), // 24
                    new ReportParameter("ejercicio", NullUtil.selectStringNull(_retencion.Periodo?.Ejercicio)), // 25
                    new ReportParameter("domicilioFiscalReceptor", NullUtil.selectStringNull(_retencion.Receptor?.DomicilioFiscalReceptor)), // 26
                    new ReportParameter("imagen", NullUtil.selectStringNull(_retencion.URILogoPDF)), // 27
                    new ReportParameter("imagenQR", NullUtil.selectStringNull(addQr())), // 28


                    new ReportParameter("cveRetenc", CFDIUtil.convertClavePagoRetencionUtil(_retencion?.CveRetenc)), // 29
                    new ReportParameter("descRetenc", _retencion?.DescRetenc), // 30
                    new ReportParameter("montoTotOperacion", _retencion.TotalesRetencion.MontoTotOperacion.ToString()), // 31
                    new ReportParameter("montoTotGrav", _retencion?.TotalesRetencion?.MontoTotGrav.ToString()), // 32
                    new ReportParameter("montoTotExent", _retencion?.TotalesRetencion?.MontoTotExent.ToString()), // 33
                    new ReportParameter("montoTotRet", _retencion?.TotalesRetencion?.MontoTotRet.ToString()), // 34
                    new ReportParameter("utilidadBimestral", _retencion?.TotalesRetencion?.UtilidadBimestral.ToString()), // 35
                    new ReportParameter("isrCorrespondiente", _retencion?.TotalesRetencion?.ISRCorrespondiente.ToString()), // 36
                    new ReportParameter("baseRet", "0"), // 37
                    new ReportParameter("tipoPagoRet", ""), // 38
                    new ReportParameter("montoRet", "0"), // 39
                    new ReportParameter("impuestoRet", ""), // 40
                    new ReportParameter("uuid", _retencion?.UUID), // 41
                    new ReportParameter("nacionalidadReceptor", NullUtil.selectStringNull(_retencion.Receptor?.NacionalidadR)), // 42

                };
                // All parameters are handed to the wrapper in one call, after every value in the
                // array has been computed.
                _localReportPDF.addParameters(reporteParams);

                #endregion

            }
            catch (Exception)
            {
                // Rethrows, so a failure while building parameters stops generar and reaches its
                // caller. The data-source methods below log failures and carry on instead.
                throw;
            }
        }

        /// <summary>
        /// Gathers the emitter and receiver RFC, seal, UUID, total, version, receiver nationality
        /// and tax registration number into ParametrosQr. QRUtil.QRCadena turns them into the
        /// string that becomes the imagenQR parameter.
        /// </summary>
        private string addQr()
        {
            string qrImage = "";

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

            qrImage = QRUtil.QRCadena(parametrosQr);

            return qrImage;
        }

        private void addDataSourceRetencion()
        {
            // ReportDataSource takes a collection, so the single withholding record is wrapped in
            // a one-element list. The report reads its fields from that one row.
            List<RetencionModel> dsRetenciones = new List<RetencionModel>();

            try
            {
                dsRetenciones.Add(_retencion);
                _localReportPDF.addDataSource(new ReportDataSource("DSetRetencion", dsRetenciones));
            }
            catch (Exception ex)
            {
                // Logged at TipoLog.LOG_INFO and not rethrown, so generar goes on and the report
                // lacks the DSetRetencion source.
                LoggerService.LogError("Error en guardar DataSource Retencion |  Error: " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Builds the rows for the withheld taxes, one per entry in
        /// TotalesRetencion.ImpuestosRetenidos.
        /// </summary>
        private void addDataSourceImpuestosRetecion()
        {
            try
            {
                List<TotalesRetencionImpuestoRetenidoModel> dsImpuestosRetencion = new List<TotalesRetencionImpuestoRetenidoModel>();

                if (_retencion?.TotalesRetencion?.ImpuestosRetenidos != null)
                {
                    // The items are the model's own objects. The conversions below overwrite
                    // TipoPagoRet and ImpuestoRet in place, so after this call the model holds the
                    // converted text rather than the values it held before.
                    foreach (var item in _retencion?.TotalesRetencion?.ImpuestosRetenidos)
                    {
                        item.TipoPagoRet = CFDIUtil.convertTipoPagoRetencionUtil(item.TipoPagoRet);
                        item.ImpuestoRet = CFDIUtil.convertTipoImpuestoRetencionUtil(item.ImpuestoRet);

                        dsImpuestosRetencion.Add(item);
                    }
                }

                // The source is added even when there are no withheld taxes, as an empty list, so
                // the template always finds DSetImpuestoRetencion.
                _localReportPDF.addDataSource(new ReportDataSource("DSetImpuestoRetencion", dsImpuestosRetencion));
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error guardar la información global en el DSetImpuestoRetencion |  Error: " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        private void addDataSourceIntereses()
        {
            try
            {
                List<InteresModel> dsInteresesModels = new List<InteresModel>();
                // Intereses is a single object, so this data source has zero or one row. It is
                // registered either way.
                if (_retencion.Intereses != null)
                {
                    dsInteresesModels.Add(_retencion.Intereses);
                }

                _localReportPDF.addDataSource(new ReportDataSource("DSetIntereses", dsInteresesModels));

            }
            catch (Exception ex)
            {
                // As with the other sources, the error is logged and generar completes without
                // DSetIntereses.
                LoggerService.LogError("Error en guardar Datasorce DSetIntereses |  Error: " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Writes whatever generar put into the report. Only null is rejected here; other path
        /// values are left to the wrapper.
        /// </summary>
        public void save(string path)
        {
            if (path == null) throw new ArgumentNullException("La ruta en donde se va guardar el archivo es requerido.");

            _localReportPDF.save(path);
        }

        /// <summary>
        /// Asynchronous form of save with the same null check. The wrapper's saveAsync task is
        /// awaited, so its exceptions surface to the caller.
        /// </summary>
        public async Task saveAsync(string path)
        {
            if (path == null) throw new ArgumentNullException("La ruta en donde se va guardar el archivo es requerido.");

            await _localReportPDF.saveAsync(path);
        }

        /// <summary>
        /// Disposes the wrapper whether this class created it or it was injected through the
        /// constructor, so a caller must not reuse an injected wrapper after this.
        /// </summary>
        public void Dispose()
        {
            _localReportPDF.Dispose();
        }

        /// <summary>
        /// Returns the wrapper's getURLpdf result unchanged.
        /// </summary>
        public string getUrlPdf()
        {
            return _localReportPDF.getURLpdf();
        }
    }
}
