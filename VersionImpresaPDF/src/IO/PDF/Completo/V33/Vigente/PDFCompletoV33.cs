/*
 * Fills a 3.3 printed-invoice report with one invoice's data and saves it as a PDF. The
 * constructor picks the report template from the invoice status unless a report object is passed
 * in. generar then adds, in order, the header parameters, the concept rows, the related-invoice
 * rows and the totals rows. The concept step adds each line's IVA amounts to instance fields, and
 * the totals step reads those fields later to build its rows. After generar, call save, saveAsync
 * or getUrlPdf, and then Dispose, which releases the report object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using VersionImpresaPDF.src.Helpers;
using Common.Utilerias.CadenaOriginalExtractor;
using Common.src.Model;
using Common.Loggin;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using CFDI.src.Utils;
using Microsoft.Reporting.WinForms;
using VersionImpresaPDF.Contracts;
using VersionImpresaPDF.src.Impl;
using VersionImpresaPDF.src.Qr;
using Common.src.Enum;

namespace VersionImpresaPDF.IO.PDF.Completo.V33.Vigente
{
    /// <summary>
    /// Builds the full printed version of one invoice; each instance holds a single invoice, its
    /// configuration and one report object for its whole life.
    /// </summary>
    public class PDFCompletoV33 : IPDF, IDisposable
    {
        /// <summary>
        /// Invoice being printed. Its concept descriptions are overwritten while the concept rows
        /// are built, so code that reads the model after generar sees the changed text.
        /// </summary>
        private readonly ComprobanteModel _comprobante;
        private readonly Configuracion _configuracion;
        private readonly ILocalReportPDF _localReportPDF;
        /// <summary>
        /// Set above zero by calcularImpuestoTrasladadoIVACero when it finds a qualifying 0% IVA
        /// line. addDataSourceTotalModel adds the "IVA 0.00%" row only when this value is above
        /// zero.
        /// </summary>
        private double _baseIVACero;
        /// <summary>
        /// Running IVA sums over all concepts, filled by addDataSourceConcepto and read by
        /// addDataSourceTotalModel. They are never reset, so generar should run once per instance,
        /// or each run adds the concept taxes on top of the last.
        /// </summary>
        private double _totalIVACero;
        private double _totalIVAOcho;
        private double _totalIVADieciseis;
        private double _totalIEPSCero;
        private double _totalIEPS;
        private double _totalIEPSDieciseis;

        public PDFCompletoV33(ComprobanteModel comprobante, Configuracion configuracion, ILocalReportPDF localReportPDF = null)
        {
            // Both fields are set before selectPlantilla runs, because it reads the status and the
            // templates path from them.
            _comprobante = comprobante;
            _configuracion = configuracion;
            _localReportPDF = selectPlantilla(localReportPDF);
        }

        /// <summary>
        /// Order matters: addDataSourceConcepto must run before addDataSourceTotalModel, since the
        /// IVA rows come from sums the concept step builds. An error while building parameters
        /// comes out of this method, but errors in the three data-source steps are only logged, and
        /// that data set is then never added.
        /// </summary>
        public void generar()
        {
            _localReportPDF.isExternalImages(true);
            _localReportPDF.clearDataSource();

            addParametros();
            addDataSourceConcepto();
            addDataSourceCFDIRelacionado();
            addDataSourceTotalModel();
        }

        /// <summary>
        /// Returns the report passed to the constructor unchanged when there is one. Otherwise it
        /// opens a template under the configured templates folder. The status check ignores case:
        /// "Cancelado" picks the cancelled template, and every other value, null included, picks
        /// the current one.
        /// </summary>
        private ILocalReportPDF selectPlantilla(ILocalReportPDF localReportPDF)
        {
            string pathPlantilla = "";
            if (localReportPDF == null)
            {
                if (_comprobante.Status?.ToLower() == "vigente")
                {
                    pathPlantilla = Path.Combine(_configuracion.Storage.PathPlantillas, @"3.3\Vigente\VersionImpresaCompleta33.rdlc");
                }
                else if (_comprobante.Status?.ToLower() == "cancelado")
                {
                    pathPlantilla = Path.Combine(_configuracion.Storage.PathPlantillas, @"3.3\Cancelado\VersionImpresaCompleta33Cancelado.rdlc");
                }
                else
                {
                    pathPlantilla = Path.Combine(_configuracion.Storage.PathPlantillas, @"3.3\Vigente\VersionImpresaCompleta33.rdlc");
                }

                localReportPDF = new LocalReportPDF(pathPlantilla);
            }

            return localReportPDF;
        }

        private void addParametros()
        {
            try
            {
                // The array holds exactly 33 slots, indices 0 to 32. Any parameter added or
                // removed means changing this size and the index list together.
                ReportParameter[] parameters = new ReportParameter[33];
                parameters[0] = new ReportParameter("lugarExpedicion", NullUtil.selectStringNull(_comprobante.LugarExpedicion));
                parameters[1] = new ReportParameter("nombreEmisor", NullUtil.selectStringNull(_comprobante.Emisor?.Nombre));
                parameters[2] = new ReportParameter("rfcEmisor", NullUtil.selectStringNull(_comprobante.Emisor?.RFC));
                parameters[3] = new ReportParameter("regimenFiscal", NullUtil.selectStringNull(CFDIUtil.convertRegimenFiscalUtil(_comprobante.Emisor?.RegimenFiscal)));
                // The original-chain text comes from the XSLT folder in the configuration, the
                // invoice version and the file at PathFull. It is not passed through
                // selectStringNull like most of its neighbours.
                parameters[4] = new ReportParameter("cadenaOriginal", CadenaOriginalFactory.extratorCadenaOriginalTimbreFiscal(_configuracion.Storage.PathXLST, _comprobante.Version, _comprobante.PathFull));
                parameters[5] = new ReportParameter("selloEmisor", NullUtil.selectStringNull(_comprobante.Sello));
                parameters[6] = new ReportParameter("selloSAT", NullUtil.selectStringNull(_comprobante.TimbreFiscal?.SelloSAT));


                // For cancelled invoices the date slot shows the cancellation time. For every
                // other status it shows the local time at which the report is built.
                if (_comprobante.Status?.ToLower() == "cancelado")
                {
                    // If the cancellation date prints as the minimum date text, nothing has been
                    // set, so an empty value is sent instead of a year-0001 date.
                    if (_comprobante?.FechaCancelacion.ToString() == "01/01/0001 00:00:00")
                    {
                        parameters[7] = new ReportParameter("fechaDescarga", NullUtil.selectStringNull(""));
                    }
                    else
                    {
                        parameters[7] = new ReportParameter("fechaDescarga", NullUtil.selectStringNull(_comprobante?.FechaCancelacion.ToString("dd/MM/yyyy HH:mm:ss")));
                    }
                }
                else
                {
                    parameters[7] = new ReportParameter("fechaDescarga", NullUtil.selectStringNull(DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss")));
                }

                // The total is written out in words, using the currency wording that
                // ConvertidorMonedaLetra returns for the invoice currency.
                parameters[8] = new ReportParameter("montoTotalTexto", ConversionNumeroALetraUtils.valorNumericoEnPalabras(_comprobante.Total, ConvertidorMonedaLetra.convertir(_comprobante.Moneda)));
                parameters[9] = new ReportParameter("version", NullUtil.selectStringNull(_comprobante.Version));
                // Shows the type code followed by its text, for example "I-" plus whatever
                // convertTipoComprobante returns for "I".
                parameters[10] = new ReportParameter("tipo", _comprobante.TipoComprobante + "-" + CFDIUtil.convertTipoComprobante(_comprobante.TipoComprobante));
                parameters[11] = new ReportParameter("serie", NullUtil.selectStringNull(_comprobante.Serie));
                parameters[12] = new ReportParameter("folioFiscal", NullUtil.selectStringNull(_comprobante.UUID));
                // A null Status is passed on as null to selectStringNull.
                parameters[13] = new ReportParameter("validezSello", NullUtil.selectStringNull(_comprobante.Status?.ToUpper()));
                parameters[14] = new ReportParameter("folio", NullUtil.selectStringNull(_comprobante.Folio));
                parameters[15] = new ReportParameter("cerNO", NullUtil.selectStringNull(_comprobante.NumeroCertificado));
                parameters[16] = new ReportParameter("cerSAT", NullUtil.selectStringNull(_comprobante.TimbreFiscal?.NumeroCertificadoSAT));
                // If TimbreFiscal is null, the conditional access makes the whole expression null,
                // so selectStringNull receives null instead of the call throwing.
                parameters[17] = new ReportParameter("fechaCertificacion", NullUtil.selectStringNull(_comprobante.TimbreFiscal?.FechaTimbrado.ToString("dd/MM/yyyy HH:mm:ss")));
                parameters[18] = new ReportParameter("fechaComprobante", NullUtil.selectStringNull(_comprobante.Fecha.ToString("dd/MM/yyyy HH:mm:ss")));
                parameters[19] = new ReportParameter("rfcReceptor", NullUtil.selectStringNull(_comprobante.Receptor?.RFC));
                parameters[20] = new ReportParameter("nombreReceptor", NullUtil.selectStringNull(_comprobante.Receptor?.Nombre));
                parameters[21] = new ReportParameter("metodoPago", CFDIUtil.convertMetodoPago(_comprobante.MetodoPago));
                parameters[22] = new ReportParameter("formaPago", NullUtil.selectStringNull(CFDIUtil.convertFormaPagoUtil(_comprobante.FormaPago)));
                parameters[23] = new ReportParameter("usoCFDIReceptor", CFDIUtil.convertUsoCFDIUtil(_comprobante.Receptor?.UsoCFDI));
                parameters[24] = new ReportParameter("numRegIdTribReceptor", NullUtil.selectStringNull(_comprobante.Receptor?.NumeroRegistroTributario));
                parameters[25] = new ReportParameter("residenciaFiscalReceptor", NullUtil.selectStringNull(_comprobante.Receptor?.ResidenciaFiscal));
                // Gets either an empty string or a two-line "CFDI RELACIONADOS" heading with the
                // relation type; see selectTipo.
                parameters[26] = new ReportParameter("tipoRelacion", NullUtil.selectStringNull(selectTipo()));
                parameters[27] = new ReportParameter("moneda", CFDIUtil.convertMoneda(_comprobante.Moneda));
                parameters[28] = new ReportParameter("tipoCambio", NullUtil.selectStringNull(_comprobante.TipoCambio));
                parameters[29] = new ReportParameter("Image", NullUtil.selectStringNull(_comprobante.URILogoPDF));
                // The QR parameter is the string QRUtil builds from the issuer and receiver RFCs,
                // the seal, the UUID, the total and the version.
                parameters[30] = new ReportParameter("imagenQR", NullUtil.selectStringNull(addQr()));
                parameters[31] = new ReportParameter("motivo", NullUtil.selectStringNull(CFDIUtil.convertMotivoUtil(_comprobante?.Motivo)));
                parameters[32] = new ReportParameter("uuidSustitucion", NullUtil.selectStringNull(_comprobante?.UUIDSutitucion));

                _localReportPDF.addParameters(parameters);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns an empty string when the invoice has no related-invoice block or that block has
        /// no relation type. Otherwise it returns a heading line, a line break, and the relation
        /// type text from CFDIUtil.
        /// </summary>
        private string selectTipo()
        {
            string cfdiRelacionados = "";
            if (_comprobante.CFDIRelacionados != null)
            {
                if (_comprobante.CFDIRelacionados.TipoRelacion != null)
                {
                    cfdiRelacionados = "CFDI RELACIONADOS \n" + "Tipo Relación: " + CFDIUtil.convertTipoRelacionUtil(_comprobante.CFDIRelacionados.TipoRelacion);
                }
            }
            return cfdiRelacionados;
        }

        /// <summary>
        /// Copies the six values the QR needs into ParametrosQr and returns QRUtil's result as it
        /// is. A missing issuer or receiver becomes a null RFC instead of an error.
        /// </summary>
        private string addQr()
        {
            string qrImage = "";
            ParametrosQr parametrosQr = new ParametrosQr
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
        /// Adds every concept to the "DSetConceptos" set and, along the way, adds its transferred
        /// IVA at 0%, 8% and 16% to the instance totals. If an exception occurs mid-loop, the
        /// totals keep what was already added, the set is not added, and the error is only logged.
        /// </summary>
        private void addDataSourceConcepto()
        {
            try
            {
                List<ConceptoModel> conceptos = new List<ConceptoModel>();
                foreach (ConceptoModel concepto in _comprobante.Conceptos)
                {
                    // Replaces the concept's description in place with the text
                    // getDescripcionClaveImpuestosV33 builds. The report shows this text, and the
                    // original description is lost on the shared model.
                    concepto.Descripcion = concepto.getDescripcionClaveImpuestosV33();
                    conceptos.Add(concepto);

                    if (concepto.ConceptoImpuestosTrasladados != null)
                    {
                        if (concepto.ConceptoImpuestosTrasladados.Count() > 0)
                        {
                            // Each rate helper gets its own copy of the tax list and sums only its
                            // own rate. A line whose rate string matches none of them adds nothing
                            // to these totals.
                            _totalIVACero += calcularImpuestoTrasladadoIVACero(concepto.ConceptoImpuestosTrasladados.ToList());
                            _totalIVAOcho += calcularImpuestoTrasladadoIVAOcho(concepto.ConceptoImpuestosTrasladados.ToList());
                            _totalIVADieciseis += calcularImpuestoTrasladadoIVADieciseis(concepto.ConceptoImpuestosTrasladados.ToList());
                        }
                    }

                    if (concepto.ConceptoImpuestosRetenidos != null)
                    {
                        if (concepto.ConceptoImpuestosRetenidos.Count() > 0)
                        {

                        }
                    }
                }
                _localReportPDF.addDataSource(new ReportDataSource("DSetConceptos", conceptos));
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error guardar los conceptos en el DataSourceConcepto |  Error: " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Adds the related invoices to "DSetCFDIRelacionado" with each row's description set to
        /// "UUID". With no related block, an empty set is still added so the report always finds
        /// the data set.
        /// </summary>
        private void addDataSourceCFDIRelacionado()
        {
            try
            {
                List<CFDIRelacionadoModel> cfdiRelacionados = new List<CFDIRelacionadoModel>();

                if (_comprobante.CFDIRelacionados?.CFDIRelacionado != null)
                {
                    foreach (CFDIRelacionadoModel relacionados in _comprobante.CFDIRelacionados?.CFDIRelacionado)
                    {
                        relacionados.Descripcion = "UUID";
                        cfdiRelacionados.Add(relacionados);
                    }
                }

                _localReportPDF.addDataSource(new ReportDataSource("DSetCFDIRelacionado", cfdiRelacionados));
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error guardar los cfdiRelacionados en el DSetCFDIRelacionado |  Error: " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Builds the totals table in a fixed order. SubTotal comes first, then, when there is a
        /// discount, Descuento and the difference. Next come the IVA rows for 16%, 8% and 0%, the
        /// retentions, IEPS, local transferred and local retained, and last Total. Any exception,
        /// such as a null ImpuestoLocalModel, drops the whole table and is only logged.
        /// </summary>
        public void addDataSourceTotalModel()
        {
            double total = 0;
            double subTotal = 0;
            double descuento = 0;
            double totalRetenidos = 0;
            double totalTrasladadoIEPS = 0;
            double totalTrasladadoLocal = 0;
            double totalRetenidosLocal = 0;

            try
            {
                List<TotalModel> totalModels = new List<TotalModel>();

                // Zero or negative Total and SubTotal values stay at 0 on their rows. The SubTotal
                // and Total rows are always present.
                if (_comprobante.Total > 0)
                {
                    total = _comprobante.Total;
                }

                if (_comprobante.SubTotal > 0)
                {
                    subTotal = _comprobante.SubTotal;
                }

                totalModels.Add(new TotalModel { Descripcion = "SubTotal", Importe = subTotal });

                // Worked case: SubTotal 1000 and Descuento 100 add a "Descuento" row of 100 and a
                // "SubTotal-Descuento" row of 900.
                if (_comprobante.Descuento > 0)
                {
                    descuento = _comprobante.Descuento;
                    totalModels.Add(new TotalModel { Descripcion = "Descuento", Importe = descuento });

                    double subTotalMenosDescuento = 0;
                    subTotalMenosDescuento = subTotal - descuento;

                    totalModels.Add(new TotalModel { Descripcion = "SubTotal-Descuento", Importe = subTotalMenosDescuento });
                }

                if (_totalIVADieciseis > 0)
                {
                    totalModels.Add(new TotalModel { Descripcion = "Total Trasladados IVA 16.00%", Importe = _totalIVADieciseis });
                }

                if (_totalIVAOcho > 0)
                {
                    totalModels.Add(new TotalModel { Descripcion = "Total Trasladados IVA 8.00%", Importe = _totalIVAOcho });
                }

                if (_baseIVACero > 0)
                {
                    totalModels.Add(new TotalModel { Descripcion = "Total Trasladados IVA 0.00%", Importe = _totalIVACero });
                }

                // When the document-level retained list has entries, the rows are split into the
                // amounts under code "002" (labelled IVA) and "001" (labelled ISR), and a code
                // whose sum is 0 gets no row. Only when that list is null or empty does the
                // declared TotalRetenidos appear as one row.
                if (_comprobante.TotalRetenidos > 0)
                {
                    totalRetenidos = _comprobante.TotalRetenidos;
                    if (_comprobante.ImpuestoModel?.ImpuestosRetenidos?.Count() > 0)
                    {
                        double totalIvaRetenidos = _comprobante.ImpuestoModel.ImpuestosRetenidos.Where(p => p.Impuesto == "002").Sum(p => p.Importe);
                        double totalIsrRetenidos = _comprobante.ImpuestoModel.ImpuestosRetenidos.Where(p => p.Impuesto == "001").Sum(p => p.Importe);

                        if (totalIvaRetenidos > 0)
                        {
                            totalModels.Add(new TotalModel { Descripcion = "Total Retenidos IVA", Importe = totalIvaRetenidos });
                        }

                        if (totalIsrRetenidos > 0)
                        {
                            totalModels.Add(new TotalModel { Descripcion = "Total Retenidos ISR", Importe = totalIsrRetenidos });
                        }
                    }
                    else
                    {
                        totalRetenidos = _comprobante.TotalRetenidos;
                        totalModels.Add(new TotalModel { Descripcion = "Total Retenidos", Importe = totalRetenidos });
                    }
                }

                // The declared TotalTrasladadoIEPS only decides whether the row appears. The
                // amount shown is recomputed from the document-level transferred taxes with code
                // "003".
                if (_comprobante?.TotalTrasladadoIEPS > 0) 
                {
                    totalTrasladadoIEPS = calcularImpuestoTrasladadoIEPSTotal(); 
                    totalModels.Add(new TotalModel { Descripcion = "Total Trasladados IEPS", Importe = totalTrasladadoIEPS });
                }

                if (_comprobante.ImpuestoLocalModel.TotalImpuestosTrasladados > 0)
                {
                    totalTrasladadoLocal = _comprobante.ImpuestoLocalModel.TotalImpuestosTrasladados;
                    totalModels.Add(new TotalModel { Descripcion = "Total Impuesto Local Trasladados", Importe = totalTrasladadoLocal });
                }

                if (_comprobante.ImpuestoLocalModel.TotalImmpuestosRetenidos > 0)
                {
                    totalRetenidosLocal = _comprobante.ImpuestoLocalModel.TotalImmpuestosRetenidos;
                    totalModels.Add(new TotalModel { Descripcion = "Total Impuesto Local Retenidos", Importe = totalRetenidosLocal });
                }

                totalModels.Add(new TotalModel { Descripcion = "Total", Importe = total });

                _localReportPDF.addDataSource(new ReportDataSource("DSetTotalModel", totalModels));
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error generar los importes del pdf completo v33 |  Error: " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Sums the import of lines with rate text exactly "0", tax code "002" after trimming, and
        /// a factor other than "exento". A rate written as "0.000000" does not match. Each match
        /// also sets _baseIVACero above zero, which switches on the 0% row in the totals.
        /// </summary>
        public double calcularImpuestoTrasladadoIVACero(List<ConceptoImpuestoTrasladadoModel> impuestosTrasladados)
        {
            double totalIVACero = 0;

            foreach (ConceptoImpuestoTrasladadoModel tras in impuestosTrasladados)
            {

                if (tras.TasaCouta == "0" && tras.Impuesto?.Trim().ToLower() == "002" && tras.TipoFactor?.Trim().ToLower() != "exento")
                {
                    _baseIVACero = 1;

                    totalIVACero = totalIVACero + tras.Importe;
                    _baseIVACero += tras.Base;
                }

            }
            return totalIVACero;
        }

        /// <summary>
        /// Matches the 8% rate only through the exact strings listed, so a form not on the list,
        /// such as "0.0800000", is not counted. The tax code must be "002" after trimming.
        /// </summary>
        public double calcularImpuestoTrasladadoIVAOcho(List<ConceptoImpuestoTrasladadoModel> impuestosTrasladados)
        {
            double totalIVAOcho = 0;

            foreach (ConceptoImpuestoTrasladadoModel tras in impuestosTrasladados)
            {
                if (tras.TasaCouta == "0.000008" ||
                    tras.TasaCouta == "0.00008" ||
                    tras.TasaCouta == "0.0008" ||
                    tras.TasaCouta == "0.008" ||
                    tras.TasaCouta == "0.08" ||
                    tras.TasaCouta == "0.8" ||
                    tras.TasaCouta == "0.080" ||
                    tras.TasaCouta == "0.0800" ||
                    tras.TasaCouta == "0.08000" ||
                    tras.TasaCouta == "0.080000" ||
                    tras.TasaCouta == ".8")
                {
                    string impuesto = tras.Impuesto?.Trim().ToLower();
                    if (impuesto == "002")
                    {
                        totalIVAOcho = totalIVAOcho + tras.Importe;
                    }
                }
            }
            return totalIVAOcho;
        }

        /// <summary>
        /// Works like the 8% helper: exact string forms of 0.16, tax code "002" after trimming, and
        /// imports summed. For example, two lines of 16 and 32 give 48.
        /// </summary>
        public double calcularImpuestoTrasladadoIVADieciseis(List<ConceptoImpuestoTrasladadoModel> impuestosTrasladados)
        {
            double totalIVADieciseis = 0;

            foreach (ConceptoImpuestoTrasladadoModel tras in impuestosTrasladados)
            {

                if (tras.TasaCouta == "0.000016" ||
                tras.TasaCouta == "0.00016" ||
                tras.TasaCouta == "0.0016" ||
                tras.TasaCouta == "0.016" ||
                tras.TasaCouta == "0.16" ||
                tras.TasaCouta == "0.160000" ||
                tras.TasaCouta == "0.16000" ||
                tras.TasaCouta == "0.1600" ||
                tras.TasaCouta == "0.160" ||
                tras.TasaCouta == "0.16" ||
                tras.TasaCouta == ".16")
                {
                    string impuesto = tras.Impuesto?.Trim().ToLower();
                    if (impuesto == "002")
                        totalIVADieciseis = totalIVADieciseis + tras.Importe;
                }
            }
            return totalIVADieciseis;
        }

        /// <summary>
        /// Sums the import of document-level transferred taxes with code "003". If ImpuestoModel or
        /// its list is null, the foreach throws NullReferenceException. When this runs from
        /// addDataSourceTotalModel, that exception is caught there.
        /// </summary>
        public double calcularImpuestoTrasladadoIEPSTotal()
        {
            double totalImpuestoTrasladadoIEPS = 0;

            foreach (ImpuestosTrasladadosModel tras in _comprobante?.ImpuestoModel?.ImpuestosTrasladados)
            {
                if (tras.Impuesto == "003")
                {
                    totalImpuestoTrasladadoIEPS += tras.Importe;
                }
            }
            return totalImpuestoTrasladadoIEPS;
        }

        /// <summary>
        /// Unlike the document-level total, this works per concept line and recomputes each "003"
        /// amount from base and rate through calcularImporte, ignoring the stored import.
        /// </summary>
        public double calcularImpuestoTrasladadoIEPS(List<ConceptoImpuestoTrasladadoModel> impuestosTrasladados)
        {
            double totalImpuestoTrasladadoIEPS = 0;

            foreach (ConceptoImpuestoTrasladadoModel tras in impuestosTrasladados)
            {
                if (tras.Impuesto == "003")
                {
                    totalImpuestoTrasladadoIEPS += calcularImporte(tras.Base, tras.TasaCouta);
                }
            }
            return totalImpuestoTrasladadoIEPS;
        }

        /// <summary>
        /// Parses the rate text and multiplies it by the base; for example, base 250 at "0.08"
        /// gives 20. CFDIUtils then converts the result before it is returned. Rate text that does
        /// not parse throws FormatException.
        /// </summary>
        public double calcularImporte(double baseCon, string tasaCuata)
        {
            double totaltTrasladado = double.Parse(tasaCuata) * baseCon;

            return CFDIUtils.convertDoubleGlobalizationUSD(totaltTrasladado);
        }

        /// <summary>
        /// Only a null path is rejected. The report must already be filled by generar, or the saved
        /// file will lack the data.
        /// </summary>
        public void save(string path)
        {
            if (path == null)
                throw new ArgumentNullException("La ruta en donde se va guardar el archivo es requerido.");

            _localReportPDF.save(path);
        }

        /// <summary>
        /// Same check as save; the write itself is awaited on the report object.
        /// </summary>
        public async Task saveAsync(string path)
        {
            if (path == null)
                throw new ArgumentNullException("La ruta en donde se va guardar el archivo es requerido.");

            await _localReportPDF.saveAsync(path);
        }

        /// <summary>
        /// Releases the report object. It is shared by every other public method, so no other call
        /// should follow this one.
        /// </summary>
        public void Dispose()
        {
            _localReportPDF.Dispose();
        }

        /// <summary>
        /// Returns whatever location the report object reports for its PDF.
        /// </summary>
        public string getUrlPdf()
        {
            return _localReportPDF.getURLpdf();
        }

    }
}
