/*
 * Fills a report template with the data of a payroll comprobante and saves it as a PDF through an
 * ILocalReportPDF. The constructor picks the template from the comprobante status, unless a report
 * object is passed in. generar clears the report's data sources and registers one list per
 * section: totals, concepts, overtime, deductions, disabilities, perceptions, other payments and
 * global information. It then adds the report parameters. The data-source methods set the section
 * flags that addParametros sends to the report, so the parameters must be added last. save,
 * saveAsync, getUrlPdf and Dispose all forward to the same report object.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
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

namespace VersionImpresaPDF.src.IO.PDF.Nomina.V1._2._4._0
{
    /// <summary>
    /// One instance serves one comprobante. The section flags are only ever set to true and are
    /// never reset, so once a flag is set it stays set for every later generar call on the same
    /// instance.
    /// </summary>
    public class PDFNomina12 : IPDF, IDisposable
    {
        /// <summary>
        /// The comprobante being printed. addDataSourceConcepto rewrites the ObjetoImp of its
        /// concepts in place, so the object is changed by generating the report.
        /// </summary>
        private Common.src.Model.ComprobanteModel _comprobante;
        /// <summary>
        /// Supplies Storage.PathPlantillas for locating the template and Storage.PathXLST for
        /// extracting the cadena original parameter.
        /// </summary>
        private readonly Common.src.Model.Configuraciones.Configuracion _configuracion;
        /// <summary>
        /// Receives every data source and parameter. It is either injected or built from a template
        /// path in selectPlantilla, and Dispose disposes it in both cases.
        /// </summary>
        private readonly ILocalReportPDF _localReportPDF;
        /// <summary>
        /// Section flags. Each one turns true while its data source is filled, and addParametros
        /// passes it to the report as the string "true" or "false".
        /// </summary>
        private bool isHorasExtras = false;
        private bool isIncapacidad = false;
        private bool isDeducciones = false;
        private bool isOtrosPagos = false;

        /// <summary>
        /// The report argument is optional. Passing null makes the instance load the template that
        /// matches the comprobante status.
        /// </summary>
        public PDFNomina12(Common.src.Model.ComprobanteModel comprobante, Common.src.Model.Configuraciones.Configuracion configuracion, ILocalReportPDF localReportPDF = null)
        {
            _comprobante = comprobante;
            _configuracion = configuracion;
            // This must run after both fields above are assigned, because selectPlantilla reads
            // the status from _comprobante and the template folder from _configuracion.
            _localReportPDF = selectPlantilla(localReportPDF);
        }

        public void generar()
        {
            _localReportPDF.isExternalImages(true);
            _localReportPDF.clearDataSource();
            addDataSourceTotalModel();
            addDataSourceConcepto();
            addDataSourceHorasExtra();
            addDataSourceDeduccion();
            addDataSourceIncapacidad();
            addDataSourcePercepcion();
            addDataSourceOtroPago();
            addDataSourceInformacionGlobal();
            // Parameters go last because addParametros reads isHorasExtras, isIncapacidad,
            // isDeducciones and isOtrosPagos, which only the data-source calls above can set to
            // true. Swapping this call with any of them would send "false" for a section that has
            // rows.
            addParametros();
        }

        /// <summary>
        /// Returns the given report unchanged when one was injected. Otherwise the status is
        /// compared case-insensitively. "cancelado" selects the Nomina12Cancelado template, while
        /// "vigente", any other value and a null status all select the Vigente template. Each path
        /// is combined under Storage.PathPlantillas.
        /// </summary>
        private ILocalReportPDF selectPlantilla(ILocalReportPDF localReportPDF)
        {
            var path = "";
            if (localReportPDF == null)
            {
                if (_comprobante.Status?.ToLower()
                    == "vigente") //Normal, los archivos XML que no han sido cancelados y se imprimirán
                {
                    path = System.IO.Path.Combine(_configuracion.Storage.PathPlantillas,
                        "Nomina12\\4.0\\Nomina12\\Vigente\\VersionImpresaNomina12.rdlc");
                }
                else if (_comprobante.Status?.ToLower()
                             == "cancelado") //Cuando el XML descargado del SAT este como cancelado al momento de descargar u obtenerlo
                {
                    path = System.IO.Path.Combine(_configuracion.Storage.PathPlantillas,
                        "Nomina12\\4.0\\Nomina12Cancelado\\VersionImpresaNomina12.rdlc");
                }
                else
                {
                    path = System.IO.Path.Combine(_configuracion.Storage.PathPlantillas,
                        "Nomina12\\4.0\\Nomina12\\Vigente\\VersionImpresaNomina12.rdlc");
                }

                localReportPDF = new LocalReportPDF(path);
            }

            return localReportPDF;
        }

        /// <summary>
        /// Builds every report parameter in one array. Catalog codes are turned into text through
        /// CFDIUtil, and dates are formatted as dd/MM/yyyy HH:mm:ss. Amounts use "#,0.00", so
        /// 12345.6 becomes 12,345.60 in a culture with comma grouping and a point decimal.
        /// Exceptions here propagate to the caller of generar, unlike the data-source methods,
        /// which only log.
        /// </summary>
        private void addParametros()
        {
            try
            {
                // fechaDescarga is the last entry and is declared with no value, at index 62, the
                // 63rd slot. The branch below replaces that slot, so adding or removing any entry
                // before it means the index must change too. The four section flags are sent as
                // the strings "true" or "false".
                ReportParameter[] parameters =
                {
                    new ReportParameter("tipoNomina", CFDIUtil.convertTipoNomina(_comprobante.Nomina12.TipoNomina)),
                    new ReportParameter("nombreEmisor", _comprobante?.Emisor?.Nombre),
                    new ReportParameter("rfcEmisor", _comprobante?.Emisor.RFC),
                    new ReportParameter("regimenFiscalEmisor", CFDIUtil.convertRegimenFiscalUtil(_comprobante?.Emisor?.RegimenFiscal)),
                    new ReportParameter("cadenaOriginal",
                        CadenaOriginalFactory.extratorCadenaOriginalTimbreFiscal(_configuracion?.Storage?.PathXLST,
                            _comprobante.Version, _comprobante?.PathFull)),
                    new ReportParameter("selloEmisor", _comprobante.Sello),
                    new ReportParameter("selloSAT", _comprobante?.TimbreFiscal?.SelloSAT),
                    new ReportParameter("curp", _comprobante?.Nomina12?.Receptor?.CURP),
                    new ReportParameter("cerSAT", _comprobante.TimbreFiscal?.NumeroCertificadoSAT),
                    new ReportParameter("tipoJornada",
                        CFDIUtil.convertTipoJornadaUtil(_comprobante?.Nomina12?.Receptor?.TipoJornada)),
                    new ReportParameter("tipoDocumento",
                        CFDIUtil.convertTipoComprobante(_comprobante.TipoComprobante)),
                    new ReportParameter("serie", _comprobante.Serie),
                    new ReportParameter("folioFiscal", _comprobante.UUID),
                    new ReportParameter("validezSello", _comprobante.Status?.ToUpper()),
                    new ReportParameter("folio", _comprobante.Folio),
                    new ReportParameter("cerNo", _comprobante.NumeroCertificado),
                    new ReportParameter("cerSAT", _comprobante.TimbreFiscal?.NumeroCertificadoSAT),
                    new ReportParameter("fechaCertificacion",
                        _comprobante?.TimbreFiscal?.FechaTimbrado.ToString("dd/MM/yyyy HH:mm:ss")),
                    new ReportParameter("fechaComprobante", _comprobante?.Fecha.ToString("dd/MM/yyyy HH:mm:ss")),
                    new ReportParameter("rfcReceptor", _comprobante.Receptor?.RFC),
                    new ReportParameter("nombreReceptor", _comprobante.Receptor?.Nombre),
                    new ReportParameter("formaPago", CFDIUtil.convertFormaPagoUtil(_comprobante.FormaPago)),
                    new ReportParameter("departamento", _comprobante?.Nomina12?.Receptor?.Departamento),
                    new ReportParameter("tipoContrato",
                        CFDIUtil.convertTipoContratoUtil(_comprobante?.Nomina12?.Receptor?.TipoContracto)),
                    new ReportParameter("riesgoPuesto",
                        CFDIUtil.convertRiesgoPuestoUtil(_comprobante?.Nomina12?.Receptor?.RiesgoPuesto)),
                    new ReportParameter("fechaFinalPago",
                        _comprobante?.Nomina12?.FechaFinalPago.ToString("dd/MM/yyyy HH:mm:ss")),
                    new ReportParameter("puesto", _comprobante?.Nomina12?.Receptor?.Puesto),
                    new ReportParameter("numSeguroSocial", _comprobante?.Nomina12?.Receptor?.NumeroSeguridadSocial),
                    new ReportParameter("numEmpleado", _comprobante?.Nomina12?.Receptor?.NumeroEmpleado),
                    new ReportParameter("image", _comprobante.URILogoPDF),
                    new ReportParameter("imageQR", addQr()),
                    new ReportParameter("totalSueldo",
                        _comprobante?.Nomina12?.Percepciones?.TotalSueldos.ToString("#,0.00")),
                    new ReportParameter("totalGravado",
                        _comprobante?.Nomina12?.Percepciones?.TotalGravado.ToString("#,0.00")),
                    new ReportParameter("totalExento",
                        _comprobante?.Nomina12?.Percepciones?.TotalExento.ToString("#,0.00")),
                    new ReportParameter("totalPercepcion", _comprobante?.Nomina12?.TotalPercepciones.ToString("#,0.00")),
                    new ReportParameter("totalDeduccion", _comprobante?.Nomina12?.TotalDeducciones.ToString("#,0.00")),
                    new ReportParameter("totalOtrosGastos", _comprobante?.Nomina12?.TotalOtrosPagos.ToString("#,0.00")),
                    new ReportParameter("version", _comprobante?.Version),
                    new ReportParameter("montoTotalTexto",
                        ConversionNumeroALetraUtils.valorNumericoEnPalabras(
                            _comprobante.Total, ConvertidorMonedaLetra.convertir(_comprobante.Moneda))),
                    new ReportParameter("otrasDeducciones",
                        _comprobante?.Nomina12?.Deducciones?.TotalOtrasDeducciones.ToString("#,0.00")),
                    new ReportParameter("impuestosRetenidos",
                        _comprobante?.Nomina12?.Deducciones?.TotalImpuestosRetenidos.ToString("#,0.00")),
                    new ReportParameter("usoCFDIReceptor",
                        CFDIUtil.convertUsoCFDIUtil(_comprobante?.Receptor?.UsoCFDI)),
                    new ReportParameter("lugarExpedicion", _comprobante.LugarExpedicion),
                    new ReportParameter("metodoPago", CFDIUtil.convertMetodoPago(_comprobante.MetodoPago)),
                    new ReportParameter("moneda", CFDIUtil.convertMoneda(_comprobante.Moneda)),
                    new ReportParameter("numDiasPagados", _comprobante.Nomina12?.NumeroDiasPagados),
                    new ReportParameter("fechaPago",
                        _comprobante.Nomina12?.FechaPago.ToString("dd/MM/yyyy HH:mm:ss")),
                    new ReportParameter("fechaInicioRelLaboral",
                        _comprobante.Nomina12?.Receptor.FechaInicioRelacionLaboral.ToString()),
                    new ReportParameter("antiguedad", _comprobante.Nomina12?.Receptor?.Antiguedad),
                    new ReportParameter("tipoRegimen",
                        CFDIUtil.convertTipoRegimenUtil(_comprobante.Nomina12?.Receptor?.TipoRegimen)),
                    new ReportParameter("periodicidadPago",
                        CFDIUtil.convertPeriodicidadPagoUtil(_comprobante.Nomina12?.Receptor
                            ?.PeriodicidadPago)),
                    new ReportParameter("salarioBaseCotApor",
                        _comprobante.Nomina12?.Receptor?.SalarioBaseCoutaAportacion.ToString()),
                    new ReportParameter("salarioDiarioIntegrado",
                        _comprobante.Nomina12?.Receptor?.SalarioDiarioIntegrado.ToString()),
                    new ReportParameter("claveEntidad", _comprobante.Nomina12?.Receptor?.ClaveEntidadFederativa),
                    new ReportParameter("isHorasExtras", isHorasExtras ? "true" : "false"),
                    new ReportParameter("isIncapacidades", isIncapacidad ? "true" : "false"),
                    new ReportParameter("isDeducciones", isDeducciones ? "true" : "false"),
                    new ReportParameter("isOtrosPagos", isOtrosPagos ? "true" : "false"),
                    new ReportParameter("fechaInicialPago",
                        _comprobante?.Nomina12?.FechaInicialPago.ToString("dd/MM/yyyy HH:mm:ss")),
                    new ReportParameter("Exportacion",
                        Common.src.Utilerias.NullUtil.selectStringNull(
                            CFDIUtil.convertExportacionUtil(_comprobante?.Exportacion))),
                    new ReportParameter("motivo",
                        Common.src.Utilerias.NullUtil.selectStringNull(
                            CFDIUtil.convertMotivoUtil(_comprobante?.Motivo))),
                    new ReportParameter("uuidSustitucion",
                        Common.src.Utilerias.NullUtil.selectStringNull(_comprobante?.UUIDSutitucion)),
                    new ReportParameter("fechaDescarga")
                };

                // fechaDescarga depends on the status. A cancelled comprobante carries its
                // cancellation date, and any other status carries the moment the PDF is generated.
                if (_comprobante.Status?.ToLower() == "cancelado")
                {
                    // A cancellation date that prints as DateTime's default value (year one) is
                    // treated as having no date, so an empty string goes through selectStringNull
                    // instead of a year-one date.
                    if (_comprobante?.FechaCancelacion.ToString() == "01/01/0001 00:00:00")
                    {
                        parameters[62] = new ReportParameter("fechaDescarga",
                            Common.src.Utilerias.NullUtil.selectStringNull(""));
                    }
                    else
                    {
                        parameters[62] = new ReportParameter("fechaDescarga",
                            Common.src.Utilerias.NullUtil.selectStringNull(_comprobante?.FechaCancelacion.ToString(
                                "dd/MM/yyyy HH:mm:ss")));
                    }
                }
                else
                {
                    // Uses the local clock at generation time, so two runs on the same comprobante
                    // give different values.
                    parameters[62] = new ReportParameter("fechaDescarga",
                        Common.src.Utilerias.NullUtil.selectStringNull(
                            DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss")));
                }

                // The parameters reach the report only after the whole array is built. An
                // exception in any conversion above means none of them are added.
                _localReportPDF.addParameters(parameters);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Builds the QR content from the emisor and receptor RFC, sello, UUID, total and version,
        /// and returns whatever QRUtil.QRCadena produces. addParametros passes this string to the
        /// report as imageQR.
        /// </summary>
        private string addQr()
        {
            string qrImage = "";
            var parametros = new ParametrosQr()
            {
                RFCEmisor = _comprobante?.Emisor?.RFC,
                RFCReceptor = _comprobante?.Receptor?.RFC,
                Sello = _comprobante.Sello,
                UUID = _comprobante.UUID,
                Total = _comprobante.Total,
                Version = _comprobante.Version
            };
            qrImage = QRUtil.QRCadena(parametros);
            return qrImage;
        }


        /// <summary>
        /// Copies the concepts into the DSetConceptos list. Each concept's ObjetoImp code is
        /// replaced with its converted text on the comprobante's own objects, so later readers of
        /// _comprobante see the converted value. A second call feeds that converted value into
        /// convertObjetoImpuestoUtil again. Null Conceptos yields an empty but still registered
        /// source.
        /// </summary>
        public void addDataSourceConcepto()
        {
            try
            {
                var list = new List<Common.src.Model.ConceptoModel>();
                if (_comprobante.Conceptos != null)
                {
                    foreach (var item in _comprobante.Conceptos)
                    {
                        item.ObjetoImp = CFDIUtil.convertObjetoImpuestoUtil(item?.ObjetoImp);
                        list.Add(item);
                    }
                }

                _localReportPDF.addDataSource(new ReportDataSource("DSetConceptos", list));
            }
            catch (Exception e)
            {
                // Errors are logged and swallowed, so generar continues with the next section. If
                // the failure happens before addDataSource, DSetConceptos is not registered at
                // all.
                LoggerService.LogError(
                    "Error guardar los importes del concepto en el pdf de nómina 1.2 DSetConceptos |  Error: " +
                    e.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Flattens the HorasExtras of every percepción into one DSetHorasExtras list. For example,
        /// two percepciones holding two and zero overtime entries give two rows and set
        /// isHorasExtras. A flag raised here stays raised even if a later entry throws.
        /// </summary>
        public void addDataSourceHorasExtra()
        {
            var list = new List<Common.src.Model.Nomina._1_2.HorasExtraModel>();
            try
            {
                if (_comprobante?.Nomina12?.Percepciones?.Percepciones != null)
                {
                    // A Nomina12 without Percepciones, or a percepción without HorasExtras,
                    // contributes no overtime rows.
                    foreach (var item in _comprobante?.Nomina12?.Percepciones.Percepciones)
                    {
                        if (item?.HorasExtras == null) continue;
                        foreach (var horaExtra in item.HorasExtras)
                        {
                            list.Add(horaExtra);
                            // The flag is raised only when a row is actually added, so
                            // percepciones with empty overtime lists leave it false.
                            isHorasExtras = true;
                        }
                    }
                }

                // The list is declared outside the try, but the source is only registered if the
                // loop finishes without an exception.
                _localReportPDF.addDataSource(new ReportDataSource("DSetHorasExtras", list));
            }
            catch (Exception e)
            {
                LoggerService.LogError(
                    "Error guardar los importes de las horas extras en el pdf de nómina 1.2 DSetHorasExtras |  Error: " +
                    e.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Produces at most one row. When InformacionGlobal exists, it is copied into a new model
        /// with Periodicidad and Meses converted to text, leaving the comprobante's own object
        /// unchanged. Otherwise the list is empty.
        /// </summary>
        private void addDataSourceInformacionGlobal()
        {
            try
            {
                var list = new List<Common.src.Model.InformacionGlobalModel>();
                if (_comprobante.InformacionGlobal != null)
                {
                    var item = new Common.src.Model.InformacionGlobalModel();
                    item.Ano = _comprobante.InformacionGlobal?.Ano;
                    item.Periodicidad = CFDIUtil.convertPeriodicidalInformacionGlobalUtil(_comprobante.InformacionGlobal?.Periodicidad);
                    item.Meses = CFDIUtil.convertMesesUtil(_comprobante.InformacionGlobal?.Meses);
                    list.Add(item);
                }

                _localReportPDF.addDataSource(new ReportDataSource("DSetInformacionGlobal", list));
            }
            catch (Exception e)
            {
                LoggerService.LogError(
                    "Error guardar la información global en el DSetInformacionGlobal |  Error: " +
                    e.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Copies the percepciones into DSetPercepcion. No section flag is set here. If reading the
        /// inner list throws, the catch logs it and DSetPercepcion is not registered.
        /// </summary>
        public void addDataSourcePercepcion()
        {
            var list = new List<Common.src.Model.Nomina._1_2.PercepcionModel>();
            try
            {
                if (_comprobante?.Nomina12?.Percepciones != null)
                {
                    foreach (var item in _comprobante?.Nomina12?.Percepciones?.Percepciones)
                    {
                        list.Add(item);
                    }
                }

                _localReportPDF.addDataSource(new ReportDataSource("DSetPercepcion", list));
            }
            catch (Exception e)
            {
                LoggerService.LogError(
                    "Error guardar los importes de las percepciones en el pdf de nómina 1.2 DSetPercepcion |  Error: " +
                    e.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Copies each deduction into DSetDeduccion. isDeducciones turns true as soon as at least
        /// one deduction exists, and an empty list leaves it false.
        /// </summary>
        public void addDataSourceDeduccion()
        {
            var list = new List<Common.src.Model.Nomina._1_2.DeduccionModel>();
            try
            {
                // A missing Deducciones leaves the list empty, and DSetDeduccion is still
                // registered.
                if (_comprobante?.Nomina12?.Deducciones?.DeduccionModel != null)
                {
                    foreach (var item in _comprobante?.Nomina12?.Deducciones?.DeduccionModel)
                    {
                        list.Add(item);
                        isDeducciones = true;
                    }
                }

                _localReportPDF.addDataSource(new ReportDataSource("DSetDeduccion", list));
            }
            catch (Exception e)
            {
                LoggerService.LogError(
                    "Error guardar los importes de las deducciones en el pdf de nómina 1.2 DSetDeduccion |  Error: " +
                    e.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Copies the incapacidades into DSetIncapacidades. isIncapacidad is true only when the
        /// list has at least one entry, so an empty non-null list leaves it false.
        /// </summary>
        public void addDataSourceIncapacidad()
        {
            var list = new List<Common.src.Model.Nomina._1_2.IncapacidadModel>();
            try
            {
                if (_comprobante?.Nomina12?.Incapacidades != null)
                {
                    foreach (var item in _comprobante?.Nomina12?.Incapacidades)
                    {
                        list.Add(item);
                        isIncapacidad = true;
                    }
                }

                _localReportPDF.addDataSource(new ReportDataSource("DSetIncapacidades", list));
            }
            catch (Exception e)
            {
                LoggerService.LogError(
                    "Error guardar los importes de las incapacidades en el pdf de nómina 1.2 DSetIncapacidades |  Error: " +
                    e.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Copies the otros pagos into DSetOtrosPagos. isOtrosPagos follows the same rule: it is
        /// set only when at least one entry is copied.
        /// </summary>
        public void addDataSourceOtroPago()
        {
            var list = new List<Common.src.Model.Nomina._1_2.OtroPagoModel>();
            try
            {
                if (_comprobante?.Nomina12?.OtrosPagos != null)
                {
                    foreach (var item in _comprobante?.Nomina12?.OtrosPagos)
                    {
                        list.Add(item);
                        isOtrosPagos = true;
                    }
                }

                _localReportPDF.addDataSource(new ReportDataSource("DSetOtrosPagos", list));
            }
            catch (Exception e)
            {
                LoggerService.LogError(
                    "Error guardar los importes de las otrosPagos en el pdf de nómina 1.2 DSetOtrosPagos |  Error: " +
                    e.Message, TipoLog.LOG_INFO);
            }
        }


        /// <summary>
        /// Builds the totals table in display order. SubTotal comes first and Total last. Between
        /// them come Descuento with SubTotal-Descuento, Total Trasladados, Total Retenidos and the
        /// two local-tax rows, each only when its amount is above zero. Take SubTotal 1000,
        /// Descuento 200, TotalRetenidos 50 and Total 750: the rows are SubTotal 1000, Descuento
        /// 200, SubTotal-Descuento 800, Total Retenidos 50 and Total 750.
        /// </summary>
        public void addDataSourceTotalModel()
        {
            double total = 0.0d;
            double subtotal = 0.0d;
            double descuento = 0.0d;
            double retenido = 0.0d;
            double trasladado = 0.0d;
            double localRentenido = 0.0d;
            double localTrasladado = 0.0d;
            try
            {
                List<Common.src.Model.TotalModel> list = new List<Common.src.Model.TotalModel>();
                // Zero or negative totals are shown as 0, because the locals keep their 0.0 start
                // unless the stored amount is positive.
                if (_comprobante.Total > 0)
                {
                    total = _comprobante.Total;
                }

                if (_comprobante.SubTotal > 0)
                {
                    subtotal = _comprobante.SubTotal;
                }

                list.Add(new Common.src.Model.TotalModel()
                    { Descripcion = "SubTotal", Importe = subtotal });

                if (_comprobante.Descuento > 0)
                {
                    descuento = _comprobante.Descuento;
                    list.Add(new Common.src.Model.TotalModel()
                        { Descripcion = "Descuento", Importe = descuento });
                    var subDescuento = 0.0;
                    // Uses the clamped subtotal. With a non-positive SubTotal and a discount of
                    // 200, this row shows -200.
                    subDescuento = subtotal - descuento;
                    list.Add(new Common.src.Model.TotalModel()
                        { Descripcion = "SubTotal-Descuento", Importe = subDescuento });
                }

                if (_comprobante.TotalTrasladado > 0)
                {
                    trasladado = _comprobante.TotalTrasladado;
                    list.Add(new Common.src.Model.TotalModel()
                        { Descripcion = "Total Trasladados", Importe = trasladado });
                }

                if (_comprobante.TotalRetenidos > 0)
                {
                    retenido = _comprobante.TotalRetenidos;
                    list.Add(new Common.src.Model.TotalModel()
                        { Descripcion = "Total Retenidos", Importe = retenido });
                }

                // The two local-tax rows come after the federal ones and are added independently
                // of each other.
                if (_comprobante.ImpuestoLocalModel.TotalImpuestosTrasladados > 0)
                {
                    localTrasladado = _comprobante.ImpuestoLocalModel.TotalImpuestosTrasladados;
                    list.Add(new Common.src.Model.TotalModel()
                        { Descripcion = "Total Impuesto Local Trasladados", Importe = localTrasladado });
                }

                if (_comprobante.ImpuestoLocalModel.TotalImmpuestosRetenidos > 0)
                {
                    localRentenido = _comprobante.ImpuestoLocalModel.TotalImmpuestosRetenidos;
                    list.Add(new Common.src.Model.TotalModel()
                        { Descripcion = "Total Impuesto Local Retenidos", Importe = localRentenido });
                }

                // Total is not recomputed from the rows above. It is the comprobante's own Total,
                // or 0, so the table shows the amounts as stored.
                list.Add(new Common.src.Model.TotalModel()
                    { Descripcion = "Total", Importe = total });

                _localReportPDF.addDataSource(new ReportDataSource("DSetTotalModel", list));
            }
            catch (Exception e)
            {
                // A failure anywhere above is only logged. DSetTotalModel is then not registered
                // and generar carries on.
                LoggerService.LogError(
                    "Error generar los importes del pdf nomina 1.1 v32 |  Error: " + e.Message,
                    TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// A null path throws before the report is touched. Any other value, including an empty
        /// string, is passed to the report unchanged.
        /// </summary>
        public void save(string path)
        {
            if (path == null)
                throw new ArgumentNullException("La ruta en donde se va guardar el archivo es requerido.");
            _localReportPDF.save(path);
        }

        /// <summary>
        /// Makes the same null check as save. Because the method is async, the
        /// ArgumentNullException is placed on the returned task rather than thrown at the call
        /// site.
        /// </summary>
        public async Task saveAsync(string path)
        {
            if (path == null)
                throw new ArgumentNullException("La ruta en donde se va guardar el archivo es requerido.");
            await _localReportPDF.saveAsync(path);
        }

        /// <summary>
        /// Disposes the report object even when it was passed in through the constructor, so a
        /// caller must not reuse an injected report afterwards.
        /// </summary>
        public void Dispose()
        {
            _localReportPDF.Dispose();
        }

        /// <summary>
        /// Forwards to the report's getURLpdf. Nothing here checks that save or saveAsync ran
        /// first.
        /// </summary>
        public string getUrlPdf()
        {
            return _localReportPDF.getURLpdf();
        }
    }
}
