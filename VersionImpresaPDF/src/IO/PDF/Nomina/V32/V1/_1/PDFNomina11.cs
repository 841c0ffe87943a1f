/*
 * Fills a payroll (nómina 1.1) report template from a ComprobanteModel and renders it as a PDF
 * through ILocalReportPDF. The constructor picks the template, generar clears the report's data
 * sources, loads the totals, concepts, overtime, deductions, sick-leave and perception datasets,
 * and adds the report parameters last. The row-loading methods set the isHorasExtras,
 * isIncapacidad and isDeducciones flags, which addParametros then reads. So generar must run
 * before save, saveAsync or getUrlPdf. Most dataset failures are logged and skipped, but parameter
 * failures propagate to the caller.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Nomina._1_1;
using Common.src.Utilerias.CFDI;
using Common.Utilerias.CadenaOriginalExtractor;
using Microsoft.Reporting.WinForms;
using System;
using System.Threading.Tasks;
using VersionImpresaPDF.Contracts;
using VersionImpresaPDF.src.Helpers;
using VersionImpresaPDF.src.Impl;
using VersionImpresaPDF.src.Qr;

namespace VersionImpresaPDF.IO.PDF.Nomina.V32.V1._1
{
    /// <summary>
    /// Implements IPDF for a single comprobante. One instance owns one report object, which it
    /// releases in Dispose.
    /// </summary>
    public class PDFNomina11 : IPDF
    {
        /// <summary>
        /// Source of every value shown in the PDF. Every method reads it and none replaces it after
        /// construction.
        /// </summary>
        private ComprobanteModel _comprobante;
        private readonly Common.src.Model.Configuraciones.Configuracion _configuracion;
        /// <summary>
        /// Report wrapper that collects data sources and parameters and does the rendering. It
        /// comes either from the caller or from selectPlantilla.
        /// </summary>
        private readonly ILocalReportPDF _localReportPDF;

        /// <summary>
        /// Visibility flags for optional report sections. Each starts false and is set to true by
        /// its add method only when at least one row is copied. It is sent to the template as the
        /// text "true" or "false".
        /// </summary>
        private bool isHorasExtras = false, isIncapacidad = false, isOtrosPagos = false, isDeducciones = false;

        public PDFNomina11(ComprobanteModel comprobante, Common.src.Model.Configuraciones.Configuracion configuracion, ILocalReportPDF localReportPDF = null)
        {
            _comprobante = comprobante;
            _configuracion = configuracion;
            // selectPlantilla reads _comprobante and _configuracion, so both assignments above
            // must come first. Reversing the order would hit null fields when no report is
            // supplied.
            _localReportPDF = selectPlantilla(localReportPDF);
        }

        public void generar()
        {
            // Turned on before any parameter is added; the logo and QR parameters below carry
            // image values.
            _localReportPDF.isExternalImages(true);

            // Empties the data sources first, so a repeated generar call on the same report adds
            // fresh datasets.
            _localReportPDF.clearDataSource();

            addDataSourceTotalModel();
            addDataSourceHorasExtra();
            addDataSourceConcepto();
            addDataSourceHorasExtra();
            addDataSourceDeduccion();
            addDataSourceIncapacidad();
            addDataSourcePercepcion();
            // Must stay after the dataset methods, because the section flags it sends are only set
            // while those methods copy rows.
            addParametros();
        }

        /// <summary>
        /// Returns a supplied report unchanged. Otherwise it builds one from the template under
        /// Storage.PathPlantillas that matches the status.
        /// </summary>
        private ILocalReportPDF selectPlantilla(ILocalReportPDF localReportPDF)
        {
            string path = "";
            if (localReportPDF == null)
            {
                // Status is compared in lower case, so "VIGENTE" or "Vigente" also matches. A null
                // Status makes both comparisons false.
                if (_comprobante.Status?.ToLower() == "vigente")
                {
                    path = System.IO.Path.Combine(_configuracion.Storage.PathPlantillas, "Nomina11\\Vigente\\VersionImpresaNomina11.rdlc");
                }
                else if (_comprobante.Status?.ToLower() == "cancelado")
                {
                    path = System.IO.Path.Combine(_configuracion.Storage.PathPlantillas, "Nomina11\\Cancelado\\VersionImpresaNomina11.rdlc");
                }
                else
                {
                    // Any other status, including null, falls back to the same template as
                    // vigente. Only "cancelado" gets the Cancelado template.
                    path = System.IO.Path.Combine(_configuracion.Storage.PathPlantillas, "Nomina11\\Vigente\\VersionImpresaNomina11.rdlc");
                }

                localReportPDF = new LocalReportPDF(path);
            }

            return localReportPDF;
        }

        /// <summary>
        /// Sends all header, employee and stamp fields as report parameters in one call. Nulls from
        /// the ?. chains pass through as parameter values.
        /// </summary>
        private void addParametros()
        {
            try
            {
                _localReportPDF.addParameters(new ReportParameter[] {
                    new ReportParameter("codigoPostalEmisor",""),
                    new ReportParameter("nombreEmisor",_comprobante?.Emisor?.Nombre),
                    new ReportParameter("rfcEmisor",_comprobante?.Emisor?.RFC),
                    new ReportParameter("regimenEmisor",CFDIUtil.convertRegimenFiscalUtil(_comprobante.Emisor?.RegimenFiscal)),
                    new ReportParameter("cadenaOriginal",CadenaOriginalFactory.extratorCadenaOriginalTimbreFiscal(_configuracion?.Storage?.PathXLST, _comprobante.Version, _comprobante.PathFull)),
                    new ReportParameter("selloEmisor",_comprobante.Sello),
                    new ReportParameter("selloSAT",_comprobante?.TimbreFiscal?.SelloSAT),
                    new ReportParameter("clabe",_comprobante?.Nomina11?.Clabe),
                    new ReportParameter("tipoJornada",CFDIUtil.convertTipoJornadaUtil(_comprobante?.Nomina11?.TipoJornada)),
                    new ReportParameter("tipoDocumento",_comprobante.TipoComprobante),
                    new ReportParameter("serie",_comprobante.Serie),
                    new ReportParameter("folioFiscal",_comprobante.UUID),
                    new ReportParameter("validezSello",_comprobante.Status == null ? "" : _comprobante.Status.ToUpper()),
                    new ReportParameter("folio",_comprobante.Folio),
                    new ReportParameter("cerNo",_comprobante.NumeroCertificado),
                    new ReportParameter("cerSAT",_comprobante.TimbreFiscal?.NumeroCertificadoSAT),
                    new ReportParameter("fechaCertificacion",_comprobante.TimbreFiscal?.FechaTimbrado.ToString("dd/MM/yyyy HH:mm:ss")),
                    new ReportParameter("fechaComprobante",_comprobante.Fecha.ToString("dd/MM/yyyy HH:mm:ss")),
                    new ReportParameter("rfcReceptor",_comprobante?.Receptor?.RFC),
                    new ReportParameter("nombreReceptor",_comprobante.Receptor?.Nombre),
                    new ReportParameter("antiguedad",_comprobante?.Nomina11?.Antiguedad),
                    new ReportParameter("departamento",_comprobante?.Nomina11?.Departamento),
                    new ReportParameter("tipoContrato",CFDIUtil.convertTipoContratoUtil(_comprobante?.Nomina11?.TipoContracto)),
                    new ReportParameter("salarioBase",_comprobante?.Nomina11?.SalarioBaseCoutaAportacion.ToString()),
                    new ReportParameter("fechaFinalPago",_comprobante?.Nomina11?.FechaFinalPago.ToString("dd/MM/yyyy HH:mm:ss")),
                    new ReportParameter("puesto",_comprobante?.Nomina11?.Puesto),
                    new ReportParameter("numSeguroSocial",_comprobante?.Nomina11?.NumeroSeguridadSocial),
                    new ReportParameter("curpEmpleado",_comprobante?.Nomina11?.CURP),
                    new ReportParameter("image",_comprobante?.URILogoPDF),
                    new ReportParameter("imageQR",addQr()),
                    new ReportParameter("isHorasExtras", isHorasExtras ? "true" : "false"),
                    new ReportParameter("isIncapacidades",isIncapacidad ? "true" : "false"),
                    new ReportParameter("isDeducciones",isDeducciones ? "true" : "false"),
                    new ReportParameter("numEmpleado",_comprobante?.Nomina11?.NumeroEmpleado),
                    new ReportParameter("tipoRegimen",_comprobante?.Nomina11?.TipoRegimen),
                    new ReportParameter("fechaInicioRelLaboral",_comprobante?.Nomina11.FechaInicialRelacionLaboral.ToString()),
                    new ReportParameter("numDiasPagados",_comprobante?.Nomina11?.NumeroDiasPagados),
                    new ReportParameter("fechaPago",_comprobante?.Nomina11?.FechaPago.ToString("dd/MM/yyyy HH:mm:ss")),
                    new ReportParameter("fechaInicialPago",_comprobante?.Nomina11?.FechaInicialPago.ToString("dd/MM/yyyy HH:mm:ss")),
                    new ReportParameter("salarioDiario",_comprobante?.Nomina11?.SalarioDiarioIntegreso.ToString()),
                    new ReportParameter("periodicidadPago",_comprobante?.Nomina11?.PeriodicidadPago)
                });
            }
            catch (Exception)
            {
                // Rethrows unchanged, so a failure here, such as in reading the original string or
                // building the QR, reaches the caller of generar.
                throw;
            }
        }

        /// <summary>
        /// Copies the emitter and receptor RFC, seal, UUID, total and version into ParametrosQr. It
        /// returns QRUtil's result, which becomes the imageQR parameter.
        /// </summary>
        private string addQr()
        {
            string qrImage = "";

            ParametrosQr parametrosQr = new ParametrosQr()
            {
                RFCEmisor = _comprobante?.Emisor?.RFC,
                RFCReceptor = _comprobante?.Receptor?.RFC,
                Sello = _comprobante.Sello,
                UUID = _comprobante.UUID,
                Total = _comprobante.Total,
                Version = _comprobante.Version
            };

            qrImage = QRUtil.QRCadena(parametrosQr);

            return qrImage;
        }

        /// <summary>
        /// Builds the totals table as rows of description and amount. SubTotal always comes first
        /// and Total always comes last. Zero or negative amounts show as 0, and the optional rows
        /// appear only when their amount is above zero.
        /// </summary>
        public void addDataSourceTotalModel()
        {
            double total = 0, subTotal = 0, descuento = 0, totalTrasladados = 0, totalRetenidos = 0, impLocalTrasladados = 0, impLocalRetenidos = 0;

            try
            {
                var list = new System.Collections.Generic.List<TotalModel>();
                // A Total of zero or less stays at the initial 0, so a negative total is shown as
                // 0.
                if (_comprobante.Total > 0)
                {
                    total = _comprobante.Total;
                }

                if (_comprobante.SubTotal > 0)
                {
                    subTotal = _comprobante.SubTotal;
                }
                list.Add(new TotalModel { Descripcion = "SubTotal", Importe = subTotal });

                // Example: SubTotal 1000 and Descuento 150 add the rows Descuento 150 and
                // SubTotal-Descuento 850. With no discount neither row appears.
                if (_comprobante.Descuento > 0)
                {
                    descuento = _comprobante.Descuento;
                    list.Add(new TotalModel { Descripcion = "Descuento", Importe = descuento });

                    double totalDescontado = 0;
                    totalDescontado = subTotal - descuento;
                    list.Add(new TotalModel { Descripcion = "SubTotal-Descuento", Importe = totalDescontado });
                }

                if (_comprobante.TotalTrasladado > 0)
                {
                    totalTrasladados = _comprobante.TotalTrasladado;
                    list.Add(new TotalModel { Descripcion = "Total Trasladados", Importe = totalTrasladados });
                }

                if (_comprobante.TotalRetenidos > 0)
                {
                    totalRetenidos = _comprobante.TotalRetenidos;
                    list.Add(new TotalModel { Descripcion = "Total Retenidos", Importe = totalRetenidos });
                }

                // ImpuestoLocalModel is not null-checked. If it is null, the exception is caught
                // below and DSetTotalModel is never added to the report.
                if (_comprobante.ImpuestoLocalModel.TotalImpuestosTrasladados > 0)
                {
                    impLocalTrasladados = _comprobante.ImpuestoLocalModel.TotalImpuestosTrasladados;
                    list.Add(new TotalModel { Descripcion = "Total Impuesto Local Trasladados", Importe = impLocalTrasladados });
                }

                if (_comprobante.ImpuestoLocalModel.TotalImmpuestosRetenidos > 0)
                {
                    impLocalRetenidos = _comprobante.ImpuestoLocalModel.TotalImmpuestosRetenidos;
                    list.Add(new TotalModel { Descripcion = "Total Impuesto Local Retenidos", Importe = impLocalRetenidos });
                }

                list.Add(new TotalModel { Descripcion = "Total", Importe = total });

                _localReportPDF.addDataSource(new ReportDataSource("DSetTotalModel", list));
            }
            catch (Exception ex)
            {
                // Errors are logged at LOG_INFO and swallowed. generar continues and the report is
                // rendered without whatever this dataset failed to add.
                LoggerService.LogError("Error generar los importes del pdf nomina 1.1 v32 |  Error: " + ex.Message, TipoLog.LOG_INFO);
            }
        }
        /// <summary>
        /// Copies every concept into DSetConceptos. A null Conceptos collection throws inside the
        /// try, is logged, and leaves the dataset unregistered.
        /// </summary>
        public void addDataSourceConcepto()
        {
            try
            {
                var list = new System.Collections.Generic.List<ConceptoModel>();
                foreach (var item in _comprobante.Conceptos)
                {
                    list.Add(item);
                }
                _localReportPDF.addDataSource(new ReportDataSource("DSetConceptos", list));
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error guardar los conceptos en el DataSourceConcepto |  Error: " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Registers DSetHorasExtras even when Nomina11 or its list is null, with an empty list in
        /// that case. isHorasExtras becomes true only if one or more items are copied.
        /// </summary>
        public void addDataSourceHorasExtra()
        {
            var list = new System.Collections.Generic.List<HorasExtraModel>();
            try
            {
                if (_comprobante.Nomina11?.HorasExtras != null)
                {
                    foreach (var item in _comprobante.Nomina11?.HorasExtras)
                    {
                        list.Add(item);
                        // Set inside the loop, so an empty but non-null list leaves the section
                        // flag false.
                        isHorasExtras = true;
                    }
                }
                _localReportPDF.addDataSource(new ReportDataSource("DSetHorasExtras", list));
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error guardar las horas extras de la nómina 1.1 DSetHorasExtras |  Error: " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Copies the inner Percepciones list of Nomina11.Percepciones into DSetPercepcion. A null
        /// at any level gives an empty dataset. This method sets no section flag.
        /// </summary>
        public void addDataSourcePercepcion()
        {
            var list = new System.Collections.Generic.List<PercepcionModel>();
            try
            {
                if (_comprobante.Nomina11?.Percepciones?.Percepciones != null)
                {
                    foreach (var item in _comprobante.Nomina11?.Percepciones.Percepciones)
                    {
                        list.Add(item);
                    }
                }
                _localReportPDF.addDataSource(new ReportDataSource("DSetPercepcion", list));
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error guardar las percepciones de la nómina 1.1 DSetPercepcion |  Error: " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Same pattern for deductions. The dataset is always registered, and isDeducciones turns
        /// true only for a non-empty list.
        /// </summary>
        public void addDataSourceDeduccion()
        {
            var list = new System.Collections.Generic.List<DeduccionModel>();
            try
            {
                if (_comprobante.Nomina11?.Deducciones?.Deducciones != null)
                {
                    foreach (var item in _comprobante.Nomina11?.Deducciones.Deducciones)
                    {
                        list.Add(item);
                        isDeducciones = true;
                    }
                }
                _localReportPDF.addDataSource(new ReportDataSource("DSetDeduccion", list));
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error guardar las deducciones de la nómina 1.1 DSetDeduccion |  Error: " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Same pattern for sick-leave entries under DSetIncapacidades. It drives the
        /// isIncapacidades parameter through isIncapacidad.
        /// </summary>
        public void addDataSourceIncapacidad()
        {
            var list = new System.Collections.Generic.List<IncapacidadModel>();
            try
            {
                if (_comprobante.Nomina11?.Incapacidades != null)
                {
                    foreach (var item in _comprobante.Nomina11?.Incapacidades)
                    {
                        list.Add(item);
                        isIncapacidad = true;
                    }
                }
                _localReportPDF.addDataSource(new ReportDataSource("DSetIncapacidades", list));
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error guardar las incapacidades de la nómina 1.1 DSetIncapacidades |  Error: " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Only a null path is rejected here. Any other path, including an empty string, is handed
        /// to the report wrapper as is.
        /// </summary>
        public void save(string path)
        {
            if (path == null) throw new ArgumentNullException("La ruta en donde se va guardar el archivo es requerido.");
            _localReportPDF.save(path);
        }

        /// <summary>
        /// Async version of save with the same null check. It awaits the wrapper's own saveAsync.
        /// </summary>
        public async Task saveAsync(string path)
        {
            if (path == null) throw new ArgumentNullException("La ruta en donde se va guardar el archivo es requerido.");

            await _localReportPDF.saveAsync(path);
        }

        /// <summary>
        /// Disposes the report even when the caller supplied it through the constructor, so that
        /// instance cannot be used afterwards.
        /// </summary>
        public void Dispose()
        {
            _localReportPDF.Dispose();
        }

        /// <summary>
        /// Returns whatever PDF location the report wrapper reports.
        /// </summary>
        public string getUrlPdf()
        {
            return _localReportPDF.getURLpdf();
        }
    }
}
