/*
 * Fills an RDLC report template for a version 4.0 CFDI with the receipt's data and writes it out
 * as a PDF. The constructor picks the template from the receipt status unless a report object is
 * injected. generar then clears the report's data sources, sets the 36 header parameters and adds
 * the five named data sets. Per-rate IVA totals are summed into instance fields while the concepts
 * are read, and the totals table is built from them afterwards. save, saveAsync and getUrlPdf hand
 * the work to the report object, and Dispose releases it.
 */
using CFDI.src.Utils;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using Common.Utilerias.CadenaOriginalExtractor;
using Microsoft.Reporting.WinForms;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using VersionImpresaPDF.Contracts;
using VersionImpresaPDF.src.Helpers;
using VersionImpresaPDF.src.Impl;
using VersionImpresaPDF.src.Qr;

namespace VersionImpresaPDF.src.IO.PDF.Completo.V4._0
{
    /// <summary>
    /// Each instance is bound to one receipt and one report object, which are fixed at
    /// construction.
    /// </summary>
    public class PDFCompletoV40 : IPDF, IDisposable
    {
        private readonly ComprobanteModel _comprobante;
        private readonly Configuracion _configuracion;
        private readonly ILocalReportPDF _localReportPDF;
        /// <summary>
        /// Set while scanning concepts when a 0% IVA line is found. The totals table uses it as the
        /// switch for the 0% row, and does not use the 0% importe for that test.
        /// </summary>
        private double _baseIVACero;
        /// <summary>
        /// Running sums, one per IVA rate, filled by addDataSourceConcepto and read by
        /// addDataSourceTotalModel.
        /// </summary>
        private double _totalIVACero;
        private double _totalIVAOcho;
        private double _totalIVADieciseis;
        private double _totalIEPSCero;
        private double _totalIEPS;
        private double _totalIEPSDieciseis;

        /// <summary>
        /// When localReportPDF is null, a report is built from the template that matches the
        /// receipt status. Otherwise the given object is used as it is.
        /// </summary>
        public PDFCompletoV40(ComprobanteModel comprobante, Configuracion configuracion, ILocalReportPDF localReportPDF = null)
        {
            // Both assignments must come before selectPlantilla, because it reads the status and
            // the template folder from these fields.
            _comprobante = comprobante;
            _configuracion = configuracion;

            _localReportPDF = selectPlantilla(localReportPDF);

        }

        /// <summary>
        /// The order matters: addDataSourceConcepto fills the IVA fields that
        /// addDataSourceTotalModel reads, so the concepts must be added before the totals.
        /// clearDataSource runs first so that only the data sets added in this call are on the
        /// report.
        /// </summary>
        public void generar()
        {
            // Turns on external images, which the logo parameter passes in as a URI.
            _localReportPDF.isExternalImages(true);
            _localReportPDF.clearDataSource();
            // This is the one step whose exceptions reach the caller. The data-source methods log
            // their errors and let generation go on.
            addParametros();
            addDataSourceConcepto();
            addDataSourceCFDIRelacionado();
            addDataSourceTotalModel();
            addDataSourceListaCFDIRelacionado();
            addDataSourceInformacionGlobal();
        }
        /// <summary>
        /// Status is compared without regard to case. "cancelado" selects the cancelled template,
        /// while "vigente", any other value or a null status selects the valid template. An
        /// injected report is returned unchanged and no path is built.
        /// </summary>
        private ILocalReportPDF selectPlantilla(ILocalReportPDF localReportPDF)
        {
            string pathPlantilla = "";
            if (localReportPDF == null)
            {
                if (_comprobante.Status?.ToLower() == "vigente")
                {
                    // The template path is relative to the configured templates folder, with
                    // backslash separators written into the string.
                    pathPlantilla = Path.Combine(_configuracion.Storage.PathPlantillas, "4.0\\Vigente\\VersionImpresaCompleta40.rdlc");
                }
                else if (_comprobante.Status?.ToLower() == "cancelado")
                {
                    pathPlantilla = Path.Combine(_configuracion.Storage.PathPlantillas, "4.0\\Cancelado\\VersionImpresaCompleta40Cancelado.rdlc");
                }
                else
                {
                    pathPlantilla = Path.Combine(_configuracion.Storage.PathPlantillas, "4.0\\Vigente\\VersionImpresaCompleta40.rdlc");
                }
                // The new report object belongs to this instance and is released by Dispose.
                localReportPDF = new LocalReportPDF(pathPlantilla);
            }

            return localReportPDF;
        }
        private void addParametros()
        {
            try
            {
                // The array size must match the number of slots filled below, indexes 0 to 35. A
                // slot left unset would be passed to addParameters as null.
                ReportParameter[] reportParameters = new ReportParameter[36];
                reportParameters[0] = new ReportParameter("lugarExpedicion", NullUtil.selectStringNull(_comprobante.LugarExpedicion));
                reportParameters[1] = new ReportParameter("nombreEmisor", NullUtil.selectStringNull(_comprobante.Emisor?.Nombre));
                reportParameters[2] = new ReportParameter("rfcEmisor", NullUtil.selectStringNull(_comprobante.Emisor?.RFC));
                reportParameters[3] = new ReportParameter("regimenFiscal", NullUtil.selectStringNull(CFDIUtil.convertRegimenFiscalUtil(_comprobante.Emisor?.RegimenFiscal)));
                // The original string is pulled from the stamped XML at PathFull using the XSLT
                // folder and the CFDI version. It is not wrapped in selectStringNull like the
                // other parameters.
                reportParameters[4] = new ReportParameter("cadenaOriginal", CadenaOriginalFactory.extratorCadenaOriginalTimbreFiscal(_configuracion.Storage.PathXLST, _comprobante.Version, _comprobante.PathFull));
                reportParameters[5] = new ReportParameter("selloEmisor", NullUtil.selectStringNull(_comprobante.Sello));
                reportParameters[6] = new ReportParameter("selloSAT", NullUtil.selectStringNull(_comprobante.TimbreFiscal?.SelloSAT));
                // For a cancelled receipt, fechaDescarga shows the cancellation date. For any
                // other status it shows the current local time, in the format dd/MM/yyyy HH:mm:ss.
                if (_comprobante.Status?.ToLower() == "cancelado")
                {
                    // A cancellation date that prints as the default minimum date is treated as
                    // unset, and an empty string is sent in its place.
                    if (_comprobante?.FechaCancelacion.ToString() == "01/01/0001 00:00:00")
                    {

                        reportParameters[7] = new ReportParameter("fechaDescarga", NullUtil.selectStringNull(""));
                    }
                    else
                    {
                        reportParameters[7] = new ReportParameter("fechaDescarga", NullUtil.selectStringNull(_comprobante?.FechaCancelacion.ToString("dd/MM/yyyy HH:mm:ss")));
                    }
                }
                else
                {
                    reportParameters[7] = new ReportParameter("fechaDescarga", NullUtil.selectStringNull(DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss")));
                }
                // The amount in words is built from Total and the currency name converted from
                // Moneda.
                reportParameters[8] = new ReportParameter("montoTotalTexto", ConversionNumeroALetraUtils.valorNumericoEnPalabras(_comprobante.Total, ConvertidorMonedaLetra.convertir(_comprobante.Moneda)));
                reportParameters[9] = new ReportParameter("version", NullUtil.selectStringNull(_comprobante.Version));
                // Joins the raw type code, a hyphen and its converted description, so a null code
                // still yields a string that starts with the hyphen.
                reportParameters[10] = new ReportParameter("tipo", _comprobante.TipoComprobante + "-" + CFDIUtil.convertTipoComprobante(_comprobante.TipoComprobante));
                reportParameters[11] = new ReportParameter("serie", NullUtil.selectStringNull(_comprobante.Serie));
                reportParameters[12] = new ReportParameter("folioFiscal", NullUtil.selectStringNull(_comprobante.UUID));
                // A null Status is passed on as null to selectStringNull.
                reportParameters[13] = new ReportParameter("validezSello", NullUtil.selectStringNull(_comprobante.Status?.ToUpper()));
                reportParameters[14] = new ReportParameter("folio", NullUtil.selectStringNull(_comprobante.Folio));
                reportParameters[15] = new ReportParameter("cerNO", NullUtil.selectStringNull(_comprobante.NumeroCertificado));
                reportParameters[16] = new ReportParameter("cerSAT", NullUtil.selectStringNull(_comprobante.TimbreFiscal?.NumeroCertificadoSAT));
                // When TimbreFiscal is null, the null-conditional gives null here, and
                // selectStringNull receives null instead of a formatted date.
                reportParameters[17] = new ReportParameter("fechaCertificacion", NullUtil.selectStringNull(_comprobante.TimbreFiscal?.FechaTimbrado.ToString("dd/MM/yyyy HH:mm:ss")));
                reportParameters[18] = new ReportParameter("fechaComprobante", NullUtil.selectStringNull(_comprobante.Fecha.ToString("dd/MM/yyyy HH:mm:ss")));
                reportParameters[19] = new ReportParameter("rfcReceptor", NullUtil.selectStringNull(_comprobante.Receptor?.RFC));
                reportParameters[20] = new ReportParameter("nombreReceptor", NullUtil.selectStringNull(_comprobante.Receptor?.Nombre));
                reportParameters[21] = new ReportParameter("metodoPago", CFDIUtil.convertMetodoPago(_comprobante.MetodoPago));
                reportParameters[22] = new ReportParameter("formaPago", NullUtil.selectStringNull(CFDIUtil.convertFormaPagoUtil(_comprobante.FormaPago)));
                reportParameters[23] = new ReportParameter("usoCFDIReceptor", CFDIUtil.convertUsoCFDIUtil(_comprobante.Receptor?.UsoCFDI));
                reportParameters[24] = new ReportParameter("numRegIdTribReceptor", NullUtil.selectStringNull(_comprobante.Receptor?.NumeroRegistroTributario));
                reportParameters[25] = new ReportParameter("residenciaFiscalReceptor", NullUtil.selectStringNull(_comprobante.Receptor?.ResidenciaFiscal));
                // Receives the heading text from selectTipo, or an empty string when there is no
                // relation block or no relation type.
                reportParameters[26] = new ReportParameter("tipoRelacion", NullUtil.selectStringNull(selectTipo()));
                reportParameters[27] = new ReportParameter("moneda", CFDIUtil.convertMoneda(_comprobante.Moneda));
                reportParameters[28] = new ReportParameter("tipoCambio", NullUtil.selectStringNull(_comprobante.TipoCambio));
                reportParameters[29] = new ReportParameter("Image", NullUtil.selectStringNull(_comprobante.URILogoPDF));
                // addQr runs during parameter setup, so the QR text is computed on every call of
                // generar.
                reportParameters[30] = new ReportParameter("imagenQR", NullUtil.selectStringNull(addQr()));
                reportParameters[31] = new ReportParameter("domicilioFiscalReceptor", NullUtil.selectStringNull(_comprobante.Receptor?.DomicilioFiscalReceptor));
                reportParameters[32] = new ReportParameter("regimenFiscalReceptor", NullUtil.selectStringNull(CFDIUtil.convertRegimenFiscalUtil(_comprobante.Receptor?.RegimenFiscalReceptor)));
                reportParameters[33] = new ReportParameter("Exportacion", NullUtil.selectStringNull(CFDIUtil.convertExportacionUtil(_comprobante?.Exportacion)));
                reportParameters[34] = new ReportParameter("motivo", NullUtil.selectStringNull(CFDIUtil.convertMotivoUtil(_comprobante?.Motivo)));
                reportParameters[35] = new ReportParameter("uuidSustitucion", NullUtil.selectStringNull(_comprobante?.UUIDSutitucion));

                // All 36 parameters are added in a single call once the array is full.
                _localReportPDF.addParameters(reportParameters);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Builds the heading text that includes a line break, for example "CFDI RELACIONADOS", a
        /// newline, then "Tipo Relación: " and the converted type. Both the related block and its
        /// TipoRelacion must be non-null, or an empty string is returned.
        /// </summary>
        private string selectTipo()
        {
            string tipoRelacion = "";
            if (_comprobante.CFDIRelacionados != null)
            {
                if (_comprobante.CFDIRelacionados.TipoRelacion != null)
                {
                    tipoRelacion = "CFDI RELACIONADOS \nTipo Relación: " + CFDIUtil.convertTipoRelacionUtil(_comprobante.CFDIRelacionados.TipoRelacion);
                }
            }

            return tipoRelacion;
        }
        /// <summary>
        /// Converts one relation type code to its description. A null code, or a conversion that
        /// gives null, returns an empty string, so the rows built from it never carry null.
        /// </summary>
        private String selectTipoRelacion(string tipoRelacion)
        {
            string tipo = "";
            if (tipoRelacion != null)
            {
                tipo = (CFDIUtil.convertTipoRelacionUtil(tipoRelacion)) ?? "";
            }
            return tipo;
        }

        /// <summary>
        /// Copies the emitter and receiver RFCs, seal, UUID, total and version into ParametrosQr.
        /// QRUtil.QRCadena turns them into the string passed as the imagenQR parameter.
        /// </summary>
        private string addQr()
        {
            string datosQRCodigo = "";

            ParametrosQr parametrosQr = new ParametrosQr
            {
                RFCEmisor = _comprobante?.Emisor?.RFC,
                RFCReceptor = _comprobante?.Receptor?.RFC,
                Sello = _comprobante.Sello,
                UUID = _comprobante.UUID,
                Total = _comprobante.Total,
                Version = _comprobante.Version

            };
            datosQRCodigo = QRUtil.QRCadena(parametrosQr);

            return datosQRCodigo;
        }

        /// <summary>
        /// Each concept model is changed in place, so after this runs the receipt's own concepts
        /// hold the converted Descripcion and ObjetoImp text. Any exception is logged, and the
        /// report is left without DSetConceptos.
        /// </summary>
        private void addDataSourceConcepto()
        {
            try
            {
                List<ConceptoModel> listaConceptosModel = new List<ConceptoModel>();
                foreach (ConceptoModel conceptoModel in _comprobante.Conceptos)
                {
                    // The description is replaced by the text that getDescripcionClaveImpuestosV33
                    // builds from the concept.
                    conceptoModel.Descripcion = conceptoModel.getDescripcionClaveImpuestosV33();
                    conceptoModel.ObjetoImp = CFDIUtil.convertObjetoImpuestoUtil(conceptoModel?.ObjetoImp);
                    listaConceptosModel.Add(conceptoModel);
                    // Only concepts with at least one transferred tax are added to the IVA sums.
                    // For example, a concept with one 16% line of importe 160 adds 160 to
                    // _totalIVADieciseis.
                    if (conceptoModel.ConceptoImpuestosTrasladados != null)
                    {
                        if (conceptoModel.ConceptoImpuestosTrasladados.Count() > 0)
                        {
                            _totalIVACero += calcularImpuestoTrasladadoIVACero(conceptoModel.ConceptoImpuestosTrasladados.ToList());
                            _totalIVAOcho += calcularImpuestoTrasladadoIVAOcho(conceptoModel.ConceptoImpuestosTrasladados.ToList());
                            _totalIVADieciseis += calcularImpuestoTrasladadoIVADieciseis(conceptoModel.ConceptoImpuestosTrasladados.ToList());
                        }
                    }
                    if (conceptoModel.ConceptoImpuestosRetenidos != null)
                    {
                        if (conceptoModel.ConceptoImpuestosRetenidos.Count() > 0)
                        {
                        }
                    }
                }
                // A receipt with no concepts still gives an empty DSetConceptos data set.
                _localReportPDF.addDataSource(new ReportDataSource("DSetConceptos", listaConceptosModel));
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error guardar los conceptos en el DataSourceConcepto |  Error: " + ex.Message);
            }
        }
        /// <summary>
        /// Sets Descripcion to "UUID" on each related CFDI of the single relation block, changing
        /// the receipt's objects in place. When there are none, an empty DSetCFDIRelacionado is
        /// still added.
        /// </summary>
        private void addDataSourceCFDIRelacionado()
        {
            try
            {
                List<CFDIRelacionadoModel> listaCFDIRelacionadoModels = new List<CFDIRelacionadoModel>();
                if (_comprobante.CFDIRelacionados?.CFDIRelacionado != null)
                {
                    foreach (CFDIRelacionadoModel cfdiRelacionadoModel in _comprobante.CFDIRelacionados?.CFDIRelacionado)
                    {
                        cfdiRelacionadoModel.Descripcion = "UUID";
                        listaCFDIRelacionadoModels.Add(cfdiRelacionadoModel);
                    }

                }

                _localReportPDF.addDataSource(new ReportDataSource("DSetCFDIRelacionado", listaCFDIRelacionadoModels));
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error guardar los cfdiRelacionados en el DSetCFDIRelacionado |  Error: " + ex.Message);
            }
        }
        /// <summary>
        /// Turns the list of relation groups into one row per related UUID. A group with type code
        /// T and two UUIDs gives two rows, each with the converted text of T. The type is converted
        /// once per group and shared by that group's rows.
        /// </summary>
        private void addDataSourceListaCFDIRelacionado()
        {
            try
            {
                List<CFDIRelacionadosModel> listaCFDIRelacionadoModels = new List<CFDIRelacionadosModel>();
                if (_comprobante.ListaCFDIRelacionads != null)
                {
                    foreach (CFDIRelacionadosModel cfdiRelacionadosModel in _comprobante.ListaCFDIRelacionados)
                    {
                        string tipoRelacion = selectTipoRelacion(cfdiRelacionadosModel.TipoRelacion);
                        if (cfdiRelacionadosModel.CFDIRelacionado != null)
                        {
                            // Groups whose CFDIRelacionado is null add no rows.
                            foreach (var item in cfdiRelacionadosModel.CFDIRelacionado)
                            {
                                CFDIRelacionadosModel cfdiRelacionadoModel = new CFDIRelacionadosModel();
                                cfdiRelacionadoModel.TipoRelacion = tipoRelacion;
                                cfdiRelacionadoModel.UUID = item.UUIDRelacionado;

                                listaCFDIRelacionadoModels.Add(cfdiRelacionadoModel);
                            }
                           
                        }
                    }

                }

                // This data set is added even when empty, so the template always finds
                // DSetRelacionados.
                _localReportPDF.addDataSource(new ReportDataSource("DSetRelacionados", listaCFDIRelacionadoModels));
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error guardar los cfdiRelacionados en el DSetCFDIRelacionado |  Error: " + ex.Message);
            }
        }

        /// <summary>
        /// Produces a list with zero or one row. The row holds the year as given and the period and
        /// months converted to their descriptions.
        /// </summary>
        private void addDataSourceInformacionGlobal()
        {
            try
            {
                List<InformacionGlobalModel> informacionGlobalModel = new List<InformacionGlobalModel>();
                if (_comprobante.InformacionGlobal != null)
                {
                    InformacionGlobalModel informacion = new InformacionGlobalModel();
                    informacion.Ano = _comprobante.InformacionGlobal?.Ano;
                    informacion.Periodicidad = CFDIUtil.convertPeriodicidalInformacionGlobalUtil(_comprobante.InformacionGlobal?.Periodicidad);
                    informacion.Meses = CFDIUtil.convertMesesUtil(_comprobante.InformacionGlobal?.Meses);
                    informacionGlobalModel.Add(informacion);
                }
                _localReportPDF.addDataSource(new ReportDataSource("DSetInformacionGlobal", informacionGlobalModel));
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error guardar la información global en el DSetInformacionGlobal |  Error: " + ex.Message);
            }
        }


        /// <summary>
        /// Builds the rows of the totals table in a fixed order. SubTotal comes first, then any
        /// discount rows, the IVA rows at 16%, 8% and 0%, the retained-tax rows, IEPS and the local
        /// taxes, and Total comes last. Rows other than SubTotal and Total appear only when their
        /// amount is positive. Any exception is logged and no DSetTotalModel is added.
        /// </summary>
        public void addDataSourceTotalModel()
        {
            double total = 0;
            double subtotal = 0;
            double descuento = 0;
            double totalRetenidos = 0;
            double totalTrasladados = 0;
            double totalIVARetenidosIVA = 0;
            double totalIVARetenidosISR = 0;
            double totalIeps = 0;
            double totalImpuestoLocalTrasladados = 0;
            double totalImpuestoLocalRetenidos = 0;
            try
            {
                List<TotalModel> listaTotalImportes = new List<TotalModel>();
                // A Total or SubTotal of zero or less is shown as 0.
                if (_comprobante.Total > 0)
                {
                    total = _comprobante.Total;
                }
                if (_comprobante.SubTotal > 0)
                {
                    subtotal = _comprobante.SubTotal;

                }

                listaTotalImportes.Add(new TotalModel()
                {
                    Descripcion = "SubTotal",
                    Importe = subtotal,
                });

                // With a discount, two rows follow SubTotal. For example, SubTotal 1000 and
                // Descuento 100 give a Descuento row of 100 and a SubTotal-Descuento row of 900.
                if (_comprobante.Descuento > 0)
                {
                    descuento = _comprobante.Descuento;
                    listaTotalImportes.Add(new TotalModel()
                    {
                        Descripcion = "Descuento",
                        Importe = descuento,
                    });
                    double subTotal = 0;
                    subTotal = subtotal - descuento;

                    listaTotalImportes.Add(new TotalModel()
                    {
                        Descripcion = "SubTotal-Descuento",
                        Importe = subTotal,
                    });

                }
                // These three rows read the fields filled by addDataSourceConcepto, so they are
                // empty unless generar ran that step first.
                if (_totalIVADieciseis > 0)
                {
                    listaTotalImportes.Add(new TotalModel()
                    {
                        Descripcion = "Total Trasladados IVA 16.00%",
                        Importe = _totalIVADieciseis,
                    });
                }
                if (_totalIVAOcho > 0)
                {
                    listaTotalImportes.Add(new TotalModel()
                    {
                        Descripcion = "Total Trasladados IVA 8.00%",
                        Importe = _totalIVAOcho,
                    });
                }
                if (_baseIVACero > 0)
                {
                    listaTotalImportes.Add(new TotalModel()
                    {
                        Descripcion = "Total Trasladados IVA 0.00%",
                        Importe = _totalIVACero,
                    });
                }
                // Retained taxes are split by code when the receipt-level retained list has items.
                // Code "002" is shown as IVA and "001" as ISR, so retentions of 160 and 100 give
                // two rows. Without itemized retentions, a single "Total Retenidos" row shows
                // TotalRetenidos.
                if (_comprobante?.TotalRetenidos > 0)
                {

                    totalRetenidos = _comprobante.TotalRetenidos;

                    if (_comprobante?.ImpuestoModel?.ImpuestosRetenidos?.Count() > 0)
                    {
                        totalIVARetenidosIVA = _comprobante.ImpuestoModel.ImpuestosRetenidos.Where(p => p.Impuesto == "002").Sum(p => p.Importe);
                        totalIVARetenidosISR = _comprobante.ImpuestoModel.ImpuestosRetenidos.Where(p => p.Impuesto == "001").Sum(p => p.Importe);

                        if (totalIVARetenidosIVA > 0)
                        {
                            listaTotalImportes.Add(new TotalModel()
                            {
                                Descripcion = "Total Retenidos IVA",
                                Importe = totalIVARetenidosIVA,
                            });

                        }
                        if (totalIVARetenidosISR > 0)
                        {
                            listaTotalImportes.Add(new TotalModel()
                            {
                                Descripcion = "Total Retenidos ISR",
                                Importe = totalIVARetenidosISR,
                            });
                        }
                    }
                    else
                    {
                        totalRetenidos = _comprobante.TotalRetenidos;

                        listaTotalImportes.Add(new TotalModel()
                        {
                            Descripcion = "Total Retenidos",
                            Importe = totalRetenidos,
                        });
                    }
                }
                // The IEPS shown is summed again from the receipt-level transferred taxes with
                // code "003", not taken from TotalTrasladadoIEPS. That property only decides
                // whether the row appears.
                if (_comprobante?.TotalTrasladadoIEPS > 0)
                {
                    totalIeps = calcularImpuestoTrasladadoIEPSTotal();
                    listaTotalImportes.Add(new TotalModel()
                    {
                        Descripcion = "Total Trasladados IEPS",
                        Importe = totalIeps,
                    });
                }

                // ImpuestoLocalModel is read without a null check. A null value throws here, the
                // error goes to the catch below, and DSetTotalModel is not added.
                if (_comprobante.ImpuestoLocalModel.TotalImpuestosTrasladados > 0)
                {
                    totalImpuestoLocalTrasladados = _comprobante.ImpuestoLocalModel.TotalImpuestosTrasladados;
                    listaTotalImportes.Add(new TotalModel()
                    {
                        Descripcion = "Total Impuesto Local Trasladados",
                        Importe = totalImpuestoLocalTrasladados,
                    });
                }
                if (_comprobante.ImpuestoLocalModel.TotalImmpuestosRetenidos > 0)
                {
                    totalImpuestoLocalRetenidos = _comprobante.ImpuestoLocalModel.TotalImmpuestosRetenidos;
                    listaTotalImportes.Add(new TotalModel()
                    {
                        Descripcion = "Total Impuesto Local Retenidos",
                        Importe = totalImpuestoLocalRetenidos,
                    });
                }

                // The Total row is added last, whatever rows came before it.
                listaTotalImportes.Add(new TotalModel()
                {
                    Descripcion = "Total",
                    Importe = total,
                });

                _localReportPDF.addDataSource(new ReportDataSource("DSetTotalModel", listaTotalImportes));
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error generar los importes del pdf completo v33 |  Error: " + ex.Message);
            }
        }

        /// <summary>
        /// Sums Importe over the receipt-level transferred taxes whose code is exactly "003", with
        /// no trim or case change. A null ImpuestoModel or list makes the foreach throw.
        /// </summary>
        public double calcularImpuestoTrasladadoIEPSTotal()
        {
            double ieps = 0;
            foreach (ImpuestosTrasladadosModel impuestosTrasladados in _comprobante?.ImpuestoModel?.ImpuestosTrasladados)
            {
                if (impuestosTrasladados.Impuesto == "003")
                {
                    ieps += impuestosTrasladados.Importe;
                }
            }

            return ieps;
        }

        /// <summary>
        /// Counts a line as 0% IVA only when TasaCouta is exactly "0", the trimmed and lowercased
        /// tax code is "002", and TipoFactor is not "exento". A null TipoFactor counts as not
        /// exempt, and spellings such as "0.000000" are not matched.
        /// </summary>
        public double calcularImpuestoTrasladadoIVACero(List<ConceptoImpuestoTrasladadoModel> impuestosTrasladados)
        {
            double impuesto = 0;

            foreach (ConceptoImpuestoTrasladadoModel item in impuestosTrasladados)
            {
                if ((item.TasaCouta == "0" && item.Impuesto?.Trim().ToLower() == "002" && item.TipoFactor?.Trim().ToLower() != "exento"))
                {
                    _baseIVACero = 1;
                    impuesto += item.Importe;
                    _baseIVACero += item.Base;
                }
            }

            return impuesto;
        }
        /// <summary>
        /// Returns the 8% IVA importe of one concept's transferred lines. addDataSourceConcepto
        /// adds the result into _totalIVAOcho.
        /// </summary>
        public double calcularImpuestoTrasladadoIVAOcho(List<ConceptoImpuestoTrasladadoModel> impuestosTrasladados)
        {
            double impuesto = 0;
            foreach (ConceptoImpuestoTrasladadoModel item in impuestosTrasladados)
            {
                // Rates are matched as exact strings, so every spelling listed counts as 8% and
                // any other spelling adds nothing. Only lines whose tax code is
                // "002" are summed.
                if (item.TasaCouta == "0.000008" ||
                    item.TasaCouta == "0.00008" ||
                    item.TasaCouta == "0.0008" ||
                    item.TasaCouta == "0.008" ||
                    item.TasaCouta == "0.08" ||
                    item.TasaCouta == "0.8" ||
                    item.TasaCouta == "0.080" ||
                    item.TasaCouta == "0.0800" ||
                    item.TasaCouta == "0.08000" ||
                    item.TasaCouta == "0.080000" ||
                   item.TasaCouta == ".8")
                {
                    string iva = item.Impuesto?.Trim().ToLower();
                    if (iva == "002")
                    {
                        impuesto += item.Importe;
                    }
                }
            }
            return impuesto;
        }

        public double calcularImpuestoTrasladadoIEPSOcho(List<ConceptoImpuestoTrasladadoModel> impuestosTrasladados)
        {
            double impuesto = 0;

            foreach (ConceptoImpuestoTrasladadoModel item in impuestosTrasladados)
            {
                if (item.TasaCouta == "0.000008" ||
                    item.TasaCouta == "0.00008" ||
                    item.TasaCouta == "0.0008" ||
                    item.TasaCouta == "0.008" ||
                    item.TasaCouta == "0.08" ||
                    item.TasaCouta == "0.8" ||
                    item.TasaCouta == "0.080" ||
                    item.TasaCouta == "0.0800" ||
                    item.TasaCouta == "0.08000" ||
                    item.TasaCouta == "0.080000" ||
                   item.TasaCouta == ".8")
                {
                    string iva = item.Impuesto?.Trim().ToLower();
                    if (iva == "003")
                    {
                        impuesto += item.Importe;
                    }
                }
            }
            return impuesto;
        }

        /// <summary>
        /// Returns the 16% IVA importe of one concept's transferred lines. The rate is matched as
        /// an exact string from the listed spellings, and the tax code must be "002" after
        /// trimming. addDataSourceConcepto adds the result into _totalIVADieciseis.
        /// </summary>
        public double calcularImpuestoTrasladadoIVADieciseis(List<ConceptoImpuestoTrasladadoModel> impuestosTrasladados)
        {
            double totalIVADieciseis = 0;

            foreach (ConceptoImpuestoTrasladadoModel item in impuestosTrasladados)
            {
                if (item.TasaCouta == "0.000016" ||
                    item.TasaCouta == "0.00016" ||
                    item.TasaCouta == "0.0016" ||
                    item.TasaCouta == "0.016" ||
                    item.TasaCouta == "0.16" ||
                    item.TasaCouta == "0.160000" ||
                    item.TasaCouta == "0.16000" ||
                    item.TasaCouta == "0.1600" ||
                    item.TasaCouta == "0.160" ||
                    item.TasaCouta == "0.16" ||
                    item.TasaCouta == ".16")
                {
                    string iva = item.Impuesto?.Trim().ToLower();
                    if (iva == "002")
                    {
                        totalIVADieciseis += item.Importe;
                    }
                }
            }

            return totalIVADieciseis;
        }
        public double calcularImpuestoTrasladadoIEPS(List<ConceptoImpuestoTrasladadoModel> impuestosTrasladados)
        {
            double ieps = 0;

            foreach (ConceptoImpuestoTrasladadoModel item in impuestosTrasladados)
            {
                if (item.Impuesto == "003")
                {
                    ieps += calcularImporte(item.Base, item.TasaCouta);
                }
            }

            return ieps;
        }
        public double calcularImporte(double baseCon, string tasaCuata)
        {
            double importe = Double.Parse(tasaCuata) * baseCon;


            return CFDIUtils.convertDoubleGlobalizationUSD(importe);
        }

        /// <summary>
        /// A null path throws before the report is touched. generar must run first for its
        /// parameters and data sources to be on the report that gets written.
        /// </summary>
        public void save(string path)
        {
            if (path == null) throw new ArgumentNullException("La ruta en donde se va guardar el archivo es requerido.");
            _localReportPDF.save(path);
        }

        /// <summary>
        /// Does the same check as save, then waits for the report object's asynchronous save.
        /// </summary>
        public async Task saveAsync(string path)
        {
            if (path == null) throw new ArgumentNullException("La ruta en donde se va guardar el archivo es requerido.");
            await _localReportPDF.saveAsync(path);
        }

        /// <summary>
        /// Disposes the report object, including one passed to the constructor, so the caller
        /// should not use an injected report after this.
        /// </summary>
        public void Dispose()
        {
            _localReportPDF.Dispose();
        }

        /// <summary>
        /// Returns whatever URL the report object reports for the PDF.
        /// </summary>
        public string getUrlPdf()
        {
            return _localReportPDF.getURLpdf();
        }
    }
}
