/*
 * Builds the printable PDF of a payroll (Nomina12) comprobante by filling an RDLC report template
 * with the comprobante's data. The constructor picks a template from the comprobante's Status
 * unless a report object is passed in. generar then clears the report, binds seven data sources
 * (totals, conceptos, overtime, deducciones, incapacidades, percepciones and otros pagos), and
 * adds the named parameters last. Four of the data-source methods set boolean fields that
 * addParametros sends to the template as isHorasExtras, isIncapacidades, isDeducciones and
 * isOtrosPagos, so the parameters have to come after them. save, saveAsync and getUrlPdf pass
 * straight through to the report, and Dispose releases it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Nomina._1_2;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using Common.Utilerias;
using Microsoft.Reporting.WinForms;

using VersionImpresaPDF.src.Helpers;
using VersionImpresaPDF.src.Impl;
using VersionImpresaPDF.src.Qr;

namespace VersionImpresaPDF.IO.PDF.Nomina.V32.V1._2
{
    /// <summary>
    /// Each instance works on the single comprobante and report it was built with; nothing here
    /// swaps them afterwards.
    /// </summary>
    public class PDFNomina12 : Contracts.IPDF, IDisposable
    {
        /// <summary>
        /// This is the source of every printed value. Its Status also chooses the template and
        /// decides how the fechaDescarga parameter is filled.
        /// </summary>
        private ComprobanteModel _comprobante;
        private readonly Common.src.Model.Configuraciones.Configuracion _configuracion;
        /// <summary>
        /// The report is either passed in or built by selectPlantilla. Dispose releases it in both
        /// cases, so a report handed to the constructor belongs to this object from then on.
        /// </summary>
        private readonly ILocalReportPDF _localReportPDF;

        /// <summary>
        /// Section flags. Each becomes true as soon as its addDataSource method adds one row, and
        /// addParametros reads them. Nothing sets them back to false.
        /// </summary>
        bool isHorasExtras = false;
        bool isIncapacidad = false;
        bool isDeducciones = false;
        bool isOtrosPagos = false;

        /// <summary>
        /// When localReportPDF is omitted or null, a LocalReportPDF is created from the template
        /// that matches the comprobante's Status.
        /// </summary>
        public PDFNomina12(ComprobanteModel comprobante, Common.src.Model.Configuraciones.Configuracion configuracion, ILocalReportPDF localReportPDF = null)
        {
            _comprobante = comprobante;
            _configuracion = configuracion;
            // This call must stay after the two assignments above, because selectPlantilla reads
            // _comprobante.Status and _configuracion.Storage when it has to build the report
            // itself.
            _localReportPDF = selectPlantilla(localReportPDF);
        }

        #region Metodos
        public void generar()
        {
            // The image and imageQR parameters added later carry strings that the template uses
            // for its pictures.
            _localReportPDF.isExternalImages(true);
            // Clearing first means each generar call binds its data sources to an emptied report.
            _localReportPDF.clearDataSource();
            // The data sources go in before the parameters. addParametros reads the flags that
            // addDataSourceHorasExtra, addDataSourceDeduccion, addDataSourceIncapacidad and
            // addDataSourceOtroPago set.
            addDataSourceTotalModel();
            addDataSourceConcepto();
            addDataSourceHorasExtra();
            addDataSourceDeduccion();
            addDataSourceIncapacidad();
            addDataSourcePercepcion();
            addDataSourceOtroPago();
            // This must stay last. If it ran before the data-source methods, every is* parameter
            // would be sent as "false" and the template would get no signal to show those
            // sections.
            addParametros();
        }
        #endregion

        #region Metodos privados
        /// <summary>
        /// An injected report is returned untouched. Otherwise the template path is PathPlantillas
        /// plus a Nomina12 subfolder chosen from the Status.
        /// </summary>
        private ILocalReportPDF selectPlantilla(ILocalReportPDF localReportPDF)
        {
            string pathPlantilla = "";
            if (localReportPDF == null)
            {
                // The comparison ignores case. For example, "Vigente" and "VIGENTE" both pick the
                // Vigente folder, and "CANCELADO" picks the Cancelado folder.
                if (_comprobante.Status?.ToLower() == "vigente")
                {
                    pathPlantilla = Path.Combine(_configuracion.Storage.PathPlantillas, "Nomina12\\Vigente\\VersionImpresaNomina12.rdlc");
                }
                else if (_comprobante.Status?.ToLower() == "cancelado")
                {
                    pathPlantilla = Path.Combine(_configuracion.Storage.PathPlantillas, "Nomina12\\Cancelado\\VersionImpresaNomina12.rdlc");
                }
                else
                {
                    // A null Status, or any value other than vigente or cancelado, falls back to
                    // the Vigente template.
                    pathPlantilla = Path.Combine(_configuracion.Storage.PathPlantillas, "Nomina12\\Vigente\\VersionImpresaNomina12.rdlc");
                }

                localReportPDF = new LocalReportPDF(pathPlantilla);
            }

            return localReportPDF;
        }

        /// <summary>
        /// Any exception raised while building the parameters or adding them reaches the caller of
        /// generar. This differs from the data-source methods, which log the error and continue.
        /// </summary>
        private void addParametros()
        {
            try
            {
                // The array has 62 slots. The trailing null at index 61 is a placeholder that
                // fechaDescarga fills below, so adding or removing an entry above it shifts that
                // index. Amounts use "#,0.00": with the current culture's separators, 12345.6
                // prints as 12,345.60. When a null-conditional link is null, the parameter value
                // is null.
                var parametrs = new ReportParameter[]
                {
                    new ReportParameter("tipoNomina",CFDIUtil.convertTipoNomina(_comprobante.Nomina12.TipoNomina)),
                    new ReportParameter("nombreEmisor",_comprobante?.Emisor?.Nombre),
                    new ReportParameter("rfcEmisor",_comprobante?.Emisor.RFC),
                    new ReportParameter("regimenFiscalEmisor",CFDIUtil.convertRegimenFiscalUtil(_comprobante?.Emisor?.RegimenFiscal)),
                    new ReportParameter("cadenaOriginal",Common.Utilerias.CadenaOriginalExtractor.CadenaOriginalFactory.extratorCadenaOriginalTimbreFiscal(_configuracion?.Storage?.PathXLST, _comprobante.Version,_comprobante.PathFull)),

                    new ReportParameter("selloEmisor", _comprobante.Sello),
                    new ReportParameter("selloSAT", _comprobante?.TimbreFiscal?.SelloSAT),
                    new ReportParameter("curp", _comprobante?.Nomina12?.Receptor?.CURP),
                    new ReportParameter("cerSAT", _comprobante.TimbreFiscal?.NumeroCertificadoSAT),
                    new ReportParameter("tipoJornada",CFDIUtil.convertTipoJornadaUtil(_comprobante?.Nomina12?.Receptor?.TipoJornada)),

                    new ReportParameter("tipoDocumento", CFDIUtil.convertTipoComprobante(_comprobante.TipoComprobante)),
                    new ReportParameter("serie", _comprobante.Serie),
                    new ReportParameter("folioFiscal", _comprobante.UUID),
                    new ReportParameter("validezSello",_comprobante.Status?.ToUpper()),
                    new ReportParameter("folio", _comprobante.Folio),

                    new ReportParameter("cerNo", _comprobante.NumeroCertificado),
                    new ReportParameter("cerSAT",_comprobante.TimbreFiscal?.NumeroCertificadoSAT),
                    new ReportParameter("fechaCertificacion",_comprobante?.TimbreFiscal?.FechaTimbrado.ToString("dd/MM/yyyy HH:mm:ss")),
                    new ReportParameter("fechaComprobante", _comprobante?.Fecha.ToString("dd/MM/yyyy HH:mm:ss")),
                    new ReportParameter("rfcReceptor", _comprobante.Receptor?.RFC),

                    new ReportParameter("nombreReceptor",_comprobante.Receptor?.Nombre),
                    new ReportParameter("formaPago", CFDIUtil.convertFormaPagoUtil(_comprobante.FormaPago)),
                    new ReportParameter("departamento", _comprobante?.Nomina12?.Receptor?.Departamento),
                    new ReportParameter("tipoContrato",CFDIUtil.convertTipoContratoUtil(_comprobante?.Nomina12?.Receptor?.TipoContracto)),
                    new ReportParameter("riesgoPuesto",CFDIUtil.convertRiesgoPuestoUtil(_comprobante?.Nomina12?.Receptor?.RiesgoPuesto)),

                    new ReportParameter("fechaFinalPago", _comprobante.Nomina12?.FechaFinalPago.ToString("dd/MM/yyyy HH:mm:ss")),
                    new ReportParameter("puesto", _comprobante?.Nomina12?.Receptor?.Puesto),
                    new ReportParameter("numSeguroSocial", _comprobante?.Nomina12?.Receptor?.NumeroSeguridadSocial),
                    new ReportParameter("numEmpleado", _comprobante?.Nomina12?.Receptor.NumeroEmpleado),

                    new ReportParameter("image",_comprobante.URILogoPDF),
                    new ReportParameter("imageQR", addQr()),
                    new ReportParameter("totalSueldo", _comprobante?.Nomina12?.Percepciones?.TotalSueldos.ToString("#,0.00")),

                    new ReportParameter("totalGravado",_comprobante?.Nomina12?.Percepciones?.TotalGravado.ToString("#,0.00")),
                    new ReportParameter("totalExento", _comprobante?.Nomina12?.Percepciones?.TotalExento.ToString("#,0.00")),
                    new ReportParameter("totalPercepcion", _comprobante?.Nomina12?.TotalPercepciones.ToString("#,0.00")),
                    new ReportParameter("totalDeduccion", _comprobante?.Nomina12?.TotalDeducciones.ToString("#,0.00")),
                    new ReportParameter("totalOtrosGastos",_comprobante?.Nomina12?.TotalOtrosPagos.ToString("#,0.00")),

                    new ReportParameter("version", _comprobante?.Version),
                    new ReportParameter("montoTotalTexto",ConversionNumeroALetraUtils.valorNumericoEnPalabras(_comprobante.Total,ConvertidorMonedaLetra.convertir(_comprobante.Moneda)) ),
                    new ReportParameter("otrasDeducciones", _comprobante?.Nomina12?.Deducciones?.TotalOtrasDeducciones.ToString("#,0.00")),
                    new ReportParameter("impuestosRetenidos", _comprobante?.Nomina12?.Deducciones?.TotalImpuestosRetenidos.ToString("#,0.00")),

                    new ReportParameter("usoCFDIReceptor", CFDIUtil.convertUsoCFDIUtil(_comprobante?.Receptor?.UsoCFDI)),
                    new ReportParameter("lugarExpedicion", _comprobante.LugarExpedicion),
                    new ReportParameter("metodoPago",CFDIUtil.convertMetodoPago(_comprobante.MetodoPago)),
                    new ReportParameter("moneda",CFDIUtil.convertMoneda(_comprobante.Moneda)),
                    new ReportParameter("numDiasPagados",_comprobante.Nomina12?.NumeroDiasPagados),

                    new ReportParameter("fechaPago",_comprobante.Nomina12?.FechaPago.ToString("dd/MM/yyyy HH:mm:ss")),
                    new ReportParameter("fechaInicioRelLaboral",_comprobante.Nomina12?.Receptor.FechaInicioRelacionLaboral.ToString()),
                    new ReportParameter("antiguedad",_comprobante.Nomina12?.Receptor?.Antiguedad),
                    new ReportParameter("tipoRegimen",CFDIUtil.convertTipoRegimenUtil(_comprobante.Nomina12?.Receptor?.TipoRegimen)),
                    new ReportParameter("periodicidadPago",CFDIUtil.convertPeriodicidadPagoUtil(_comprobante.Nomina12?.Receptor?.PeriodicidadPago)),

                    new ReportParameter("salarioBaseCotApor",_comprobante.Nomina12?.Receptor?.SalarioBaseCoutaAportacion.ToString()),
                    new ReportParameter("salarioDiarioIntegrado",_comprobante.Nomina12?.Receptor?.SalarioDiarioIntegrado.ToString()),
                    new ReportParameter("claveEntidad",_comprobante.Nomina12?.Receptor?.ClaveEntidadFederativa),
                    new ReportParameter("isHorasExtras",isHorasExtras?"true":"false"),
                    new ReportParameter("isIncapacidades",isIncapacidad?"true":"false"),

                    new ReportParameter("isDeducciones",isDeducciones?"true":"false"),
                    new ReportParameter("isOtrosPagos",isOtrosPagos?"true":"false"),
                    new ReportParameter("fechaInicialPago",_comprobante?.Nomina12?.FechaInicialPago.ToString("dd/MM/yyyy HH:mm:ss")),
                    new ReportParameter("motivo",NullUtil.selectStringNull(CFDIUtil.convertMotivoUtil(_comprobante?.Motivo))),
                    new ReportParameter("uuidSustitucion",NullUtil.selectStringNull(_comprobante?.UUIDSutitucion)),
                    null
                };


                // Cancelled comprobantes print their cancellation date as fechaDescarga, while all
                // other comprobantes print the moment of generation.
                if (_comprobante.Status?.ToLower() == "cancelado")
                {
                   // This compares the default (unset) DateTime, as formatted by the current
                   // culture's ToString(), against that literal. A match means no cancellation
                   // date was recorded.
                   if(_comprobante?.FechaCancelacion.ToString() == "01/01/0001 00:00:00")
                    {
                        // The literal "01/01/0001 00:00:00" is never printed; the empty string
                        // goes through NullUtil.selectStringNull instead.
                        parametrs[61] = new ReportParameter("fechaDescarga", NullUtil.selectStringNull(""));
                    }
                    else
                    {
                        // A real cancellation date uses the same day-first 24-hour format as the
                        // other dates.
                        parametrs[61] = new ReportParameter("fechaDescarga", NullUtil.selectStringNull(_comprobante?.FechaCancelacion.ToString("dd/MM/yyyy HH:mm:ss")));
                    }  
                }
                else
                {
                    // For a non-cancelled comprobante the value changes on every generar call,
                    // because it comes from the local clock at that moment.
                    parametrs[61] = new ReportParameter("fechaDescarga", NullUtil.selectStringNull(DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss")));
                }

                // The placeholder at index 61 has been replaced on every branch above, so the
                // array passed here holds no null entry.
                _localReportPDF.addParameters(parametrs);
            }
            catch (Exception)
            {
                // The bare throw keeps the original stack trace.
                throw;
            }
        }

        /// <summary>
        /// The QR inputs come from emisor and receptor RFC, Sello, UUID, Total and Version. Emisor
        /// and Receptor may be null, and then their RFC is null.
        /// </summary>
        private string addQr()
        {
            string imagen = "";

            var parametrosQr = new ParametrosQr
            {
                RFCEmisor = _comprobante?.Emisor?.RFC,
                RFCReceptor = _comprobante?.Receptor?.RFC,
                Sello = _comprobante.Sello,
                UUID = _comprobante.UUID,
                Total = _comprobante.Total,
                Version = _comprobante.Version
            };

            // The string from QRUtil.QRCadena is what the imageQR report parameter receives.
            imagen = QRUtil.QRCadena(parametrosQr);

            return imagen;
        }

        #region Agregar DS
        /// <summary>
        /// The conceptos are copied into a new list, so DSetConceptos is bound even when Conceptos
        /// is null, in which case the list is empty.
        /// </summary>
        public void addDataSourceConcepto()
        {
            try
            {
                var dataSourceConc = new List<ConceptoModel>();
                if (_comprobante.Conceptos != null)
                {
                    foreach (var c in _comprobante.Conceptos)
                    {
                        dataSourceConc.Add(c);
                    }
                }

                // A ReportDataSource name must match the dataset name in the RDLC template.
                _localReportPDF.addDataSource(new ReportDataSource("DSetConceptos", dataSourceConc));
            }
            catch (Exception ex)
            {
                // On failure only the error is logged. DSetConceptos is then not added, and
                // generar goes on with the next data source.
                LoggerService.LogError("Error guardar los importes del concepto en el pdf de nómina 1.2 DSetConceptos |  Error: " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// This flattens the HorasExtras of every percepción into one DSetHorasExtras list and sets
        /// isHorasExtras once at least one row exists.
        /// </summary>
        public void addDataSourceHorasExtra()
        {
            List<HorasExtraModel> horasExtraModel = new List<HorasExtraModel>();

            try
            {
                if (_comprobante?.Nomina12?.Percepciones?.Percepciones != null)
                {
                    // A Nomina12 without Percepciones, or a percepción without HorasExtras,
                    // contributes no overtime rows.
                    foreach (var h in _comprobante?.Nomina12?.Percepciones.Percepciones)
                    {
                        // Null percepciones are skipped too, because h?.HorasExtras yields null
                        // for them.
                        if (h?.HorasExtras == null) continue;
                        foreach (var percepcionH in h.HorasExtras)
                        {
                            horasExtraModel.Add(percepcionH);
                            isHorasExtras = true;
                        }
                    }
                }

                // The data source is bound even when the list is empty, so the template's dataset
                // always exists, while isHorasExtras stays false.
                _localReportPDF.addDataSource(new ReportDataSource("DSetHorasExtras", horasExtraModel));

            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error guardar los importes de las horas extras en el pdf de nómina 1.2 DSetHorasExtras |  Error: " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Percepciones have no matching flag, so the template gets no isPercepciones parameter.
        /// </summary>
        public void addDataSourcePercepcion()
        {
            List<PercepcionModel> percepcionModel = new List<PercepcionModel>();
            try
            {
                // Only the Percepciones container is checked for null. The inner list is iterated
                // as it is, and any exception ends in the log below with DSetPercepcion not bound.
                if (_comprobante?.Nomina12?.Percepciones != null)
                {
                    foreach (var p in _comprobante?.Nomina12?.Percepciones?.Percepciones)
                    {
                        percepcionModel.Add(p);
                    }
                }

                _localReportPDF.addDataSource(new ReportDataSource("DSetPercepcion", percepcionModel));
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error guardar los importes de las percepciones en el pdf de nómina 1.2 DSetPercepcion |  Error: " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// This copies Deducciones.DeduccionModel into DSetDeduccion. A null container or a null
        /// list leaves the list empty and isDeducciones false.
        /// </summary>
        public void addDataSourceDeduccion()
        {
            List<DeduccionModel> deduccionModel = new List<DeduccionModel>();

            try
            {
                if (_comprobante?.Nomina12?.Deducciones?.DeduccionModel != null)
                {
                    foreach (var d in _comprobante?.Nomina12?.Deducciones?.DeduccionModel)
                    {
                        deduccionModel.Add(d);
                        // The flag is set on each row, which has the same effect as setting it
                        // once when the list is non-empty.
                        isDeducciones = true;
                    }
                }

                _localReportPDF.addDataSource(new ReportDataSource("DSetDeduccion", deduccionModel));
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error guardar los importes de las deducciones en el pdf de nómina 1.2 DSetDeduccion |  Error: " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// This copies Nomina12.Incapacidades into DSetIncapacidades. isIncapacidad becomes true
        /// only if at least one item exists.
        /// </summary>
        public void addDataSourceIncapacidad()
        {
            List<IncapacidadModel> incapacidadModel = new List<IncapacidadModel>();

            try
            {
                if (_comprobante?.Nomina12?.Incapacidades != null)
                {
                    foreach (var i in _comprobante?.Nomina12?.Incapacidades)
                    {
                        incapacidadModel.Add(i);
                        isIncapacidad = true;
                    }
                }

                _localReportPDF.addDataSource(new ReportDataSource("DSetIncapacidades", incapacidadModel));
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error guardar los importes de las incapacidades en el pdf de nómina 1.2 DSetIncapacidades |  Error: " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// This copies Nomina12.OtrosPagos into DSetOtrosPagos. isOtrosPagos becomes true only if
        /// at least one item exists.
        /// </summary>
        public void addDataSourceOtroPago()
        {
            List<OtroPagoModel> otroPagoModel = new List<OtroPagoModel>();

            try
            {
                if (_comprobante?.Nomina12?.OtrosPagos != null)
                {
                    foreach (var otro in _comprobante?.Nomina12?.OtrosPagos)
                    {
                        otroPagoModel.Add(otro);
                        isOtrosPagos = true;
                    }
                }

                _localReportPDF.addDataSource(new ReportDataSource("DSetOtrosPagos", otroPagoModel));
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error guardar los importes de las otrosPagos en el pdf de nómina 1.2 DSetOtrosPagos |  Error: " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// This builds the rows of the totals table in display order. SubTotal is first and Total
        /// is last, and both are always present. Each row in between appears only when its amount
        /// is greater than zero.
        /// </summary>
        public void addDataSourceTotalModel()
        {
            // totalImpuestoLocalRetenidos has no initial value. It is only read after its
            // assignment inside the last if, which the compiler's definite-assignment check
            // accepts.
            double total = 0, subTotal = 0, descuento = 0, totalConDescuento = 0, totalTrasladados = 0, totalRetenidos = 0, totalImpuestoLocalTrasladados = 0, totalImpuestoLocalRetenidos;
            try
            {
                List<TotalModel> totalModels = new List<TotalModel>();
                // A zero or negative Total or SubTotal is printed as 0 because the variable keeps
                // its initial value.
                if (_comprobante.Total > 0)
                {
                    total = _comprobante.Total;
                }

                if (_comprobante.SubTotal > 0)
                {
                    subTotal = _comprobante.SubTotal;
                }
                totalModels.Add(new TotalModel() { Descripcion = "SubTotal", Importe = subTotal });

                // Example: SubTotal 1000, Descuento 100, TotalRetenidos 160 and Total 740 give
                // these rows: SubTotal 1000, Descuento 100, SubTotal-Descuento 900, Total
                // Retenidos 160 and Total 740. The Total row copies _comprobante.Total and is not
                // recalculated from the rows.
                if (_comprobante.Descuento > 0)
                {
                    descuento = _comprobante.Descuento;
                    totalModels.Add(new TotalModel() { Descripcion = "Descuento", Importe = descuento });
                    totalConDescuento = subTotal - descuento;
                    totalModels.Add(new TotalModel() { Descripcion = "SubTotal-Descuento", Importe = totalConDescuento });
                }

                if (_comprobante.TotalTrasladado > 0)
                {
                    totalTrasladados = _comprobante.TotalTrasladado;
                    totalModels.Add(new TotalModel() { Descripcion = "Total Trasladados", Importe = totalTrasladados });
                }

                if (_comprobante.TotalRetenidos > 0)
                {
                    totalRetenidos = _comprobante.TotalRetenidos;
                    totalModels.Add(new TotalModel() { Descripcion = "Total Retenidos", Importe = totalRetenidos });
                }

                // ImpuestoLocalModel is dereferenced without a null check. If it is null, the
                // exception is logged below and no DSetTotalModel is bound.
                if (_comprobante.ImpuestoLocalModel.TotalImpuestosTrasladados > 0)
                {
                    totalImpuestoLocalTrasladados = _comprobante.ImpuestoLocalModel.TotalImpuestosTrasladados;
                    totalModels.Add(new TotalModel() { Descripcion = "Total Impuesto Local Trasladados", Importe = totalImpuestoLocalTrasladados });
                }

                if (_comprobante.ImpuestoLocalModel.TotalImmpuestosRetenidos > 0)
                {
                    totalImpuestoLocalRetenidos = _comprobante.ImpuestoLocalModel.TotalImmpuestosRetenidos;
                    totalModels.Add(new TotalModel() { Descripcion = "Total Impuesto Local Retenidos", Importe = totalImpuestoLocalRetenidos });
                }

                // Total is added after every optional row so that it always closes the table.
                totalModels.Add(new TotalModel() { Descripcion = "Total", Importe = total });


                // The list is bound only after all rows are built, so any failure above leaves the
                // report with no totals dataset at all.
                _localReportPDF.addDataSource(new ReportDataSource("DSetTotalModel", totalModels));
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error generar los importes del pdf nomina 1.1 v32 |  Error: " + ex.Message, TipoLog.LOG_INFO);
            }
        }
        #endregion

        /// <summary>
        /// Only a null path is rejected. An empty or invalid path goes on to the report's save, and
        /// that save produces the file.
        /// </summary>
        public void save(string path)
        {
            if (path == null)
                throw new ArgumentNullException("La ruta en donde se va guardar el archivo es requerido.");

            _localReportPDF.save(path);
        }

        /// <summary>
        /// This is the asynchronous form of save and applies the same null check before awaiting
        /// the report's saveAsync.
        /// </summary>
        public async Task saveAsync(string path)
        {
            if (path == null)
                throw new ArgumentNullException("La ruta en donde se va guardar el archivo es requerido.");

            await _localReportPDF.saveAsync(path);
        }

        /// <summary>
        /// The report is disposed even when it was supplied from outside through the constructor.
        /// </summary>
        public void Dispose()
        {
            _localReportPDF.Dispose();
        }

        #region Metodos de retorno
        /// <summary>
        /// This returns whatever URL the report exposes for the generated PDF.
        /// </summary>
        public string getUrlPdf()
        {
            return _localReportPDF.getURLpdf();
        }
        #endregion
        #endregion
    }
}
