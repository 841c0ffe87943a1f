/*
 * Turns a parsed payment CFDI (ComprobanteModel) into a printable report by filling an RDLC
 * template through an ILocalReportPDF, which can then be saved as a PDF. The constructor picks the
 * template, and generar fills it: first the scalar report parameters, then one named data set
 * after another, each built from the same shared model. Several data-source steps rewrite fields
 * of the model's concepts and payments in place before handing them over, so the converted text
 * stays on the ComprobanteModel afterwards. A failure while building parameters stops generation,
 * while a failure in a data-source step is only logged, and that data set is then not registered.
 * save, saveAsync and getUrlPdf only forward to the report object, so generar must run before
 * them.
 */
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

namespace VersionImpresaPDF.src.IO.PDF.Pagos.V4._0
{
    /// <summary>
    /// IPDF implementation for payment receipts; one instance serves one comprobante and owns the
    /// report object it holds.
    /// </summary>
    public class PDFPagoV40 : IPDF, IDisposable
    {

        /// <summary>
        /// The model is read by every step and some of its collections are modified in place during
        /// generation.
        /// </summary>
        private ComprobanteModel _comprobante;
        private readonly Configuracion _configuracion;
        private readonly ILocalReportPDF _localReportPDF;

        /// <summary>
        /// localReportPDF is optional: when given, it is used as is and the template selection
        /// based on Status is skipped.
        /// </summary>
        public PDFPagoV40(ComprobanteModel comprobante, Configuracion configuracion, ILocalReportPDF localReportPDF = null)
        {
            _comprobante = comprobante;
            _configuracion = configuracion;
            // selectPlantilla reads _comprobante and _configuracion, so both fields must already
            // be assigned when this line runs.
            _localReportPDF = selectPlantilla(localReportPDF);
        }

        /// <summary>
        /// The order matters only in that external images are enabled and data sources cleared
        /// before anything is added; the data-source steps themselves are independent of each
        /// other.
        /// </summary>
        public void generar()
        {
            // External images are turned on before the parameters are added, because the Image
            // parameter carries the logo as a URI and not as embedded data.
            _localReportPDF.isExternalImages(true);
            // Clearing first means calling generar again on the same instance starts from an empty
            // set of data sources and does not stack a second copy of each data set.
            _localReportPDF.clearDataSource();
            // Parameters go first and, unlike the steps after them, let exceptions escape, so a
            // comprobante without the required sections never reaches the data sets.
            addParametros();
            addDataSourceTotalModel();
            addDataSourceConcepto();
            addDataSourcePagoModel();
            addDataSourceCFDIRelacionado();
            addDataSourcePagosTotales();
            addDataSourceInformacionGlobal();
            addDataSourceListaCFDIRelacionado();
        }

        /// <summary>
        /// Returns the injected report when there is one; otherwise builds a LocalReportPDF over a
        /// template file under Storage.PathPlantillas chosen from the comprobante status.
        /// </summary>
        private ILocalReportPDF selectPlantilla(ILocalReportPDF localReportPDF)
        {
            string plantilla = "";
            if (localReportPDF == null)
            {
                // Status is compared in lower case, so "Vigente", "VIGENTE" and "vigente" all
                // select the same template; a null Status falls through both comparisons to the
                // else branch.
                if (_comprobante.Status?.ToLower() == "vigente")
                {
                    plantilla = Path.Combine(_configuracion.Storage.PathPlantillas, $"Pago\\2.0\\Vigente\\VersionImpresaPagos20.rdlc");
                }
                else if (_comprobante.Status?.ToLower() == "cancelado")
                {
                    plantilla = Path.Combine(_configuracion.Storage.PathPlantillas, $"Pago\\2.0\\Cancelado\\VersionImpresaPagos20Cancelado.rdlc");
                }
                else
                {
                    // Any status other than "cancelado", including null or an unknown value, gets
                    // the vigente template, so only cancelled receipts use the cancelled layout.
                    plantilla = Path.Combine(_configuracion.Storage.PathPlantillas, $"Pago\\2.0\\Vigente\\VersionImpresaPagos20.rdlc");
                }
                // The path is not checked here; whether the template file exists is left to
                // LocalReportPDF.
                localReportPDF = new LocalReportPDF(plantilla);
            }

            return localReportPDF;
        }

        /// <summary>
        /// The parameter names must match those declared in the RDLC template. Unlike the
        /// data-source steps, any error here is rethrown, so a missing Emisor, TimbreFiscal or
        /// Receptor stops the whole generation.
        /// </summary>
        private void addParametros()
        {
            try
            {
                // The array size must equal the number of assigned slots; every index from 0 to 38
                // is filled below, so no null entry reaches addParameters.
                ReportParameter[] parametros = new ReportParameter[39];
                parametros[0] = new ReportParameter("lugarExpedicion", _comprobante.LugarExpedicion);
                parametros[1] = new ReportParameter("nombreEmisor", _comprobante.Emisor.Nombre);
                parametros[2] = new ReportParameter("rfcEmisor", _comprobante.Emisor.RFC);
                parametros[3] = new ReportParameter("regimenFiscal", CFDIUtil.convertRegimenFiscalUtil(_comprobante.Emisor.RegimenFiscal));
                // The original-chain text is produced from the XML file at PathFull with the XSLT
                // files found under Storage.PathXLST, chosen by the comprobante version.
                parametros[4] = new ReportParameter("cadenaOriginal", CadenaOriginalFactory.extratorCadenaOriginalTimbreFiscal(_configuracion.Storage.PathXLST, _comprobante.Version, _comprobante.PathFull));
                parametros[5] = new ReportParameter("selloEmisor", _comprobante.Sello);
                parametros[6] = new ReportParameter("selloSAT", _comprobante.TimbreFiscal.SelloSAT);

                // For cancelled receipts the fechaDescarga slot shows the cancellation date; for
                // every other status it shows the moment the PDF is generated.
                if (_comprobante.Status?.ToLower() == "cancelado")
                {
                    // A FechaCancelacion whose text equals the rendering of the default DateTime
                    // value is taken as "no cancellation date" and produces an empty value instead
                    // of a date in year 1.
                    if (_comprobante?.FechaCancelacion.ToString() == "01/01/0001 00:00:00")
                    {
                        parametros[7] = new ReportParameter("fechaDescarga", NullUtil.selectStringNull(""));
                    }
                    else
                    {
                        parametros[7] = new ReportParameter("fechaDescarga", NullUtil.selectStringNull($"{_comprobante?.FechaCancelacion:dd/MM/yyyy HH:mm:ss}"));
                    }
                }
                else
                {
                    // Uses the local clock at generation time, so two PDFs of the same receipt
                    // made on different days show different dates here.
                    parametros[7] = new ReportParameter("fechaDescarga", NullUtil.selectStringNull(DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss")));
                }

                // The total is written out in words using the currency taken from Moneda, for the
                // amount-in-letters field of the template.
                parametros[8] = new ReportParameter("montoTotalTexto", ConversionNumeroALetraUtils.valorNumericoEnPalabras(_comprobante.Total, ConvertidorMonedaLetra.convertir(_comprobante.Moneda)));
                parametros[9] = new ReportParameter("version", _comprobante.Version);
                parametros[10] = new ReportParameter("tipo", CFDIUtil.convertTipoComprobante(_comprobante.TipoComprobante));
                parametros[11] = new ReportParameter("serie", _comprobante.Serie);
                parametros[12] = new ReportParameter("folioFiscal", _comprobante.UUID);
                parametros[13] = new ReportParameter("validezSello", _comprobante.Status?.ToUpper());
                parametros[14] = new ReportParameter("folio", _comprobante.Folio);
                parametros[15] = new ReportParameter("cerNO", _comprobante.NumeroCertificado);
                parametros[16] = new ReportParameter("cerSAT", _comprobante.TimbreFiscal?.NumeroCertificadoSAT);
                // FechaTimbrado is formatted as day/month/year with 24-hour time, the same pattern
                // used for fechaComprobante and fechaDescarga.
                parametros[17] = new ReportParameter("fechaCertificacion", _comprobante?.TimbreFiscal?.FechaTimbrado.ToString("dd/MM/yyyy HH:mm:ss"));
                parametros[18] = new ReportParameter("fechaComprobante", _comprobante.Fecha.ToString("dd/MM/yyyy HH:mm:ss"));
                parametros[19] = new ReportParameter("rfcReceptor", _comprobante.Receptor?.RFC);
                parametros[20] = new ReportParameter("nombreReceptor", _comprobante.Receptor?.Nombre);
                parametros[21] = new ReportParameter("metodoPago", CFDIUtil.convertMetodoPago(_comprobante.MetodoPago));
                parametros[22] = new ReportParameter("formaPago", CFDIUtil.convertFormaPagoUtil(_comprobante.FormaPago));
                parametros[23] = new ReportParameter("usoCFDIReceptor", CFDIUtil.convertUsoCFDIUtil(_comprobante.Receptor.UsoCFDI));
                parametros[24] = new ReportParameter("numRegIdTribReceptor", _comprobante.Receptor?.NumeroRegistroTributario);
                parametros[25] = new ReportParameter("residenciaFiscalReceptor", _comprobante.Receptor?.ResidenciaFiscal);
                // selectTipo returns an empty string when there is no CFDIRelacionados section,
                // and that empty string is what the converter receives.
                parametros[26] = new ReportParameter("tipoRelacion", CFDIUtil.convertTipoRelacionUtil(selectTipo()));
                parametros[27] = new ReportParameter("moneda", CFDIUtil.convertMoneda(_comprobante.Moneda));
                parametros[28] = new ReportParameter("tipoCambio", _comprobante.TipoCambio);
                parametros[29] = new ReportParameter("Image", _comprobante.URILogoPDF);
                parametros[30] = new ReportParameter("imagenQR", addQr());
                parametros[31] = new ReportParameter("residenciaFiscalReceptor", _comprobante?.Receptor.ResidenciaFiscal);
                parametros[32] = new ReportParameter("numRegIdTribReceptor", _comprobante?.Receptor.NumeroRegistroTributario);
                parametros[33] = new ReportParameter("condicionesPago", _comprobante.CondicionesPago);
                parametros[34] = new ReportParameter("domicilioFiscalReceptor", NullUtil.selectStringNull(_comprobante.Receptor?.DomicilioFiscalReceptor));
                parametros[35] = new ReportParameter("regimenFiscalReceptor", NullUtil.selectStringNull(CFDIUtil.convertRegimenFiscalUtil(_comprobante.Receptor?.RegimenFiscalReceptor)));
                parametros[36] = new ReportParameter("Exportacion", NullUtil.selectStringNull(CFDIUtil.convertExportacionUtil(_comprobante?.Exportacion)));
                parametros[37] = new ReportParameter("motivo", NullUtil.selectStringNull(CFDIUtil.convertMotivoUtil(_comprobante?.Motivo)));
                parametros[38] = new ReportParameter("uuidSustitucion", NullUtil.selectStringNull(_comprobante?.UUIDSutitucion));
                
                // All parameters are handed over in one call; a name in this array that the
                // template does not declare is left to the report object to handle.
                _localReportPDF.addParameters(parametros);

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Collects emitter and receiver RFC, seal, UUID, total and version into ParametrosQr; the
        /// emitter and receiver are read with null-conditional access, so a missing party gives a
        /// null RFC instead of an exception.
        /// </summary>
        private string addQr()
        {
            string qr = "";
            var param = new ParametrosQr
            {
                RFCEmisor = _comprobante?.Emisor?.RFC,
                RFCReceptor = _comprobante?.Receptor?.RFC,
                Sello = _comprobante.Sello,
                UUID = _comprobante.UUID,
                Total = _comprobante.Total,
                Version = _comprobante.Version
            };

            // The string returned by QRUtil is passed to the template as the imagenQR parameter;
            // its content is defined entirely by QRUtil.
            qr = QRUtil.QRCadena(param);

            return qr;
        }

        /// <summary>
        /// metodo para agregar los conceptos 
        /// </summary>
        public void addDataSourceConcepto()
        {
            try
            {

                // Each concept object is the same instance held by the model, so the assignments
                // below overwrite the model's own Descripcion and ObjetoImp.
                var listConceptos = new List<ConceptoModel>();

                foreach (var item in _comprobante.Conceptos)
                {
                    // Descripcion is replaced by the text built by the concept itself, which
                    // combines the description with its key and tax details for the report row.
                    item.Descripcion = item.getDescripcionConceptoClaveImpuestosV33();
                    item.ObjetoImp = CFDIUtil.convertObjetoImpuestoUtil(item?.ObjetoImp);
                    listConceptos.Add(item);
                }

                // The data set name must match the one declared in the RDLC template; an empty
                // Conceptos list still registers an empty data set.
                _localReportPDF.addDataSource(new ReportDataSource("DSetConceptos", listConceptos));
            }
            catch (Exception ex)
            {
                // On any error the exception is logged and generation continues, but no
                // DSetConceptos is registered, so the template renders that region without data.
                Common.Loggin.LoggerService.LogError($"Error guardar los conceptos en el DataSourceConcepto |  Error: {ex.Message}", TipoLog.LOG_INFO);
            }
        }

        private void addDataSourceInformacionGlobal()
        {
            try
            {
                var listaInformacionGlobal = new List<InformacionGlobalModel>();

                // Produces either zero rows or exactly one row, so the template can hide the
                // global-information block when the list is empty.
                if(_comprobante.InformacionGlobal != null)
                {
                    InformacionGlobalModel informacionGlobal = new InformacionGlobalModel();
                    informacionGlobal.Ano = _comprobante.InformacionGlobal?.Ano;
                    informacionGlobal.Periodicidad = CFDIUtil.convertPeriodicidalInformacionGlobalUtil(_comprobante.InformacionGlobal?.Periodicidad);
                    informacionGlobal.Meses = CFDIUtil.convertMesesUtil(_comprobante.InformacionGlobal?.Meses);

                    listaInformacionGlobal.Add(informacionGlobal);
                }

                // The data set is always registered, even when empty, so the template never looks
                // up a missing DSetInformacionGlobal.
                _localReportPDF.addDataSource(new ReportDataSource("DSetInformacionGlobal", listaInformacionGlobal));
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError($"Error guardar la información global en el DSetInformacionGlobal |  Error: {ex.Message}", TipoLog.LOG_INFO);
            }
        }

        public void addDataSourceCFDIRelacionado()
        {
            try
            {
                // The related documents are copied into a new list, but the list holds the same
                // CFDIRelacionadoModel objects as the model.
                var listaCFDIRelacionado = new List<CFDIRelacionadoModel>();

                // Both the section and its inner collection may be absent; either case leaves the
                // list empty.
                if (_comprobante.CFDIRelacionados?.CFDIRelacionado != null)
                {
                    foreach (var cfdiRelacionado in _comprobante.CFDIRelacionados?.CFDIRelacionado)
                    {
                        listaCFDIRelacionado.Add(cfdiRelacionado);
                    }
                }

                _localReportPDF.addDataSource(new ReportDataSource("DSetCFDIRelacionado", listaCFDIRelacionado));
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError($"Error guardar los cfdiRelacionados en el DSetCFDIRelacionado |  Error: {ex.Message}", TipoLog.LOG_INFO);
            }
        }


         private void addDataSourceListaCFDIRelacionado()
        {
            try
            {
                // Flattens the grouped related documents into one row per UUID, each carrying the
                // converted relation type of its group.
                var listaCFDIRelacionado = new List<CFDIRelacionadosModel>();

                if (_comprobante.ListaCFDIRelacionads != null)
                {
                    foreach (var cfdisRelacionados in _comprobante.ListaCFDIRelacionados)
                    {
                        // The relation type is converted once per group; a group with two related
                        // UUIDs yields two rows that share this same label.
                        string tipoRelacion = selectTipoRelacion(cfdisRelacionados.TipoRelacion);

                        // A group without related entries adds no row at all, not even a row with
                        // the relation type alone.
                        if ( cfdisRelacionados.CFDIRelacionado != null)
                        {
                            foreach (var cfdiRelacionado in cfdisRelacionados.CFDIRelacionado)
                            {
                                CFDIRelacionadosModel  relacionadoModel = new CFDIRelacionadosModel();
                                relacionadoModel.TipoRelacion = tipoRelacion;
                                relacionadoModel.UUID = cfdiRelacionado.UUIDRelacionado;

                                listaCFDIRelacionado.Add(relacionadoModel);
                            }
                            
                        }
                    }
                }

                // This list feeds a data set separate from DSetCFDIRelacionado, which holds the
                // unflattened related documents.
                _localReportPDF.addDataSource(new ReportDataSource("DSetRelacionados", listaCFDIRelacionado));
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError($"Error guardar los cfdiRelacionados en el DSetCFDIRelacionado |  Error: {ex.Message}", TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Returns an empty string both for a null code and when the converter gives back null, so
        /// the report always receives a string.
        /// </summary>
        private string selectTipoRelacion(string tipoRelacion)
        {
            string tipo = "";

            if(tipoRelacion != null)
            {
                tipo = CFDIUtil.convertTipoRelacionUtil(tipoRelacion) ?? "";
            }

            return tipo;
        }
        
        public void addDataSourcePagosTotales()
        {
            try
            {
                // Holds at most one TotalesModel, the payment totals block of the complement.
                var listPagosTotales = new List<Common.src.Model.Pago.TotalesModel>();

                // Without a Pagos section or its totals the data set is registered empty, which
                // the template can use to hide the totals block.
                if (_comprobante.Pagos?.Totales != null)
                {
                    listPagosTotales.Add(_comprobante.Pagos?.Totales);
                }

                _localReportPDF.addDataSource(new ReportDataSource("DSetPagosTotales", listPagosTotales));
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError($"Error guardar los cfdiRelacionados en el DSetPagosTotales |  Error: {ex.Message}", TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Builds the rows of the amounts table in a fixed order: SubTotal, optional discount rows,
        /// optional federal and local tax rows, and Total last.
        /// </summary>
        public void addDataSourceTotalModel()
        {
            double total = 0.0, subtotal = 0.0, descuento = 0.0, totalImpuestosPorTrasladar = 0.0,
                StotalImpuestosPorRetenidos = 0.0, sTotalImpuestosTrasladados = 0.0, sTotalImmpuestosRetenidos = 0.0;
            try
            {
                List<TotalModel> totalModels = new List<TotalModel>();

                // Total and SubTotal only take the model value when it is positive; zero or a
                // negative value shows as 0.
                if (_comprobante.Total > 0)
                {
                    total = _comprobante.Total;
                }
                if (_comprobante.SubTotal > 0)
                {
                    subtotal = _comprobante.SubTotal;
                }

                // The SubTotal row is always present, even when its amount is 0.
                totalModels.Add(new TotalModel() { Descripcion = "SubTotal", Importe = subtotal });

                // A discount adds two rows; for example SubTotal 100 and Descuento 10 give
                // "Descuento" 10 and "SubTotal-Descuento" 90, followed by any tax rows and then
                // Total.
                if (_comprobante.Descuento > 0)
                {
                    descuento = _comprobante.Descuento;
                    totalModels.Add(new TotalModel() { Descripcion = "Descuento", Importe = descuento });
                    double subDescuento = 0;
                    subDescuento = subtotal - descuento;
                    totalModels.Add(new TotalModel() { Descripcion = "SubTotal-Descuento", Importe = subDescuento });
                }
                if (_comprobante.TotalTrasladado > 0)
                {
                    totalImpuestosPorTrasladar = _comprobante.TotalTrasladado;
                    totalModels.Add(new TotalModel() { Descripcion = "Total Trasladados", Importe = totalImpuestosPorTrasladar });
                }

                if (_comprobante.TotalRetenidos > 0)
                {
                    StotalImpuestosPorRetenidos = _comprobante.TotalRetenidos;
                    totalModels.Add(new TotalModel() { Descripcion = "Total Retenidos", Importe = StotalImpuestosPorRetenidos });
                }

                // ImpuestoLocalModel is read without a null check; if it is null the exception is
                // caught below and DSetTotalModel is not registered.
                if (_comprobante.ImpuestoLocalModel.TotalImpuestosTrasladados > 0)
                {
                    sTotalImpuestosTrasladados = _comprobante.ImpuestoLocalModel.TotalImpuestosTrasladados;
                    totalModels.Add(new TotalModel() { Descripcion = "Total Impuesto Local Trasladados", Importe = sTotalImpuestosTrasladados });
                }

                if (_comprobante.ImpuestoLocalModel.TotalImmpuestosRetenidos > 0)
                {
                    sTotalImmpuestosRetenidos = _comprobante.ImpuestoLocalModel.TotalImmpuestosRetenidos;
                    totalModels.Add(new TotalModel() { Descripcion = "Total Impuesto Local Retenidos", Importe = sTotalImmpuestosRetenidos });
                }

                // The Total row is always the last one, even when the amount is 0.
                totalModels.Add(new TotalModel() { Descripcion = "Total", Importe = total });

                _localReportPDF.addDataSource(new ReportDataSource("DSetTotalModel", totalModels));
            }
            catch (Exception ex)
            {
                Common.Loggin.LoggerService.LogError($"Error generar los importes del pdf pagos v33 |  Error: {ex.Message}", TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// For each payment, collapses its related documents and its taxes into multi-line strings
        /// stored on the payment model, so the template can show them in single cells of one
        /// payment row.
        /// </summary>
        public void addDataSourcePagoModel()
        {
            try
            {
                var pagosList = new List<Common.src.Model.Pago.PagoModel>();

                // With no Pagos section the data set is registered empty.
                if (_comprobante.Pagos != null)
                {

                    foreach (var pago in _comprobante.Pagos?.Pagos)
                    {
                        // Each of these strings becomes one column; every related document appends
                        // one block to each, so the n-th block of every column belongs to the n-th
                        // document.
                        string idDocumento = "";
                        string serieDocumento = "";
                        string monedaDocumento = "";
                        string tipoCambioDocumento = "";
                        string metodoPagoDocumento = "";
                        string numeroParcialidadDocumento = "";
                        string importeSaldoInsolutoDocumento = "";
                        string importeSaldoAnteriorDocumento = "";
                        string importePagadoDocumento = "";
                        string objetoImpostoDR = "";
                        string formaPago = CFDIUtil.convertFormaPagoUtil(pago?.FormaPago);
                        // The base, rate, factor and amount values for transfers and retentions
                        // are kept per payment, not per document, so the loop below overwrites
                        // them for each document that has such taxes.
                        double baseTrasladosR = 0;
                        string tipoFactorTrasladosDR = "";

                        string tipoFactorRetencionDR = "";
                        double baseRetencionDR = 0;
                        double tasaOCuotaTrasladosDR = 0;
                        double importeTrasladosDR = 0;
                        string impuestoRetencionDR = "";
                        string impuestoTrasladosDR = "";
                        double tasaOCuotaRetencionDR = 0;
                        double importeRetencionDR = 0;

                        string descripcionImpuestosDR = "";


                        // DocumentoRelacionados is iterated without a null check; an exception
                        // here aborts the whole DSetPago step, which is then only logged.
                        foreach (var item in pago.DocumentoRelacionados)
                        {
                            string idDocumentoP = "";
                            string serieDocumentoP = "";
                            string monedaDocumentoP = "";
                            string tipoCambioDocumentoP = "";
                            string metodoPagoDocumentoP = "";
                            string numeroParcialidadDocumentoP = "";
                            double importeSaldoInsolutoDocumentoP = 0;
                            double importeSaldoAnteriorDocumentoP = 0;
                            double importePagadoDocumentoP = 0;
                            string objetoImpostoDRP = "";
                            string descripcionImpuestosDRP = "";

                            idDocumentoP = item.IdDocumento;

                            // Serie and Folio are joined with a dash when either is non-empty, for
                            // example Serie "A" and Folio "15" give "A-15" and Serie "A" with an
                            // empty Folio gives "A-"; both empty leave the cell blank.
                            if (item.Serie.Length > 0 || item.Folio.Length > 0)
                            {
                                serieDocumentoP = $"{item.Serie}-{item.Folio}";
                            }

                            monedaDocumentoP = item.Moneda;

                            tipoCambioDocumentoP = item.TipoCambio;

                            metodoPagoDocumentoP = item.MetodoPago;

                            numeroParcialidadDocumentoP = item.NumeroParcialidad;

                            importeSaldoInsolutoDocumentoP = item.ImporteSaldoInsoluto;

                            importeSaldoAnteriorDocumentoP = item.ImporteSaldoAnterior;

                            importePagadoDocumentoP = item.ImportePagado;

                            objetoImpostoDRP = CFDIUtil.convertObjetoImpuestoUtil(item.ObjetoImpDR);

                            // Only the first retention of each document is read, and because these
                            // variables live outside the document loop, the payment ends up with
                            // the values of the last document that had any retention.
                            if (item.PagoRetencionDR.Count() > 0)
                            {
                                baseRetencionDR = item.PagoRetencionDR[0].BaseDR;
                                tipoFactorRetencionDR = item.PagoRetencionDR[0].TipoFactorDR;
                                importeRetencionDR = item.PagoRetencionDR[0].ImporteDR;
                                impuestoRetencionDR = item.PagoRetencionDR[0].ImpuestoDR;
                                tasaOCuotaRetencionDR = item.PagoRetencionDR[0].TasaOCuotaDR;
                            }

                            if (item.PagoTrasladadoDR.Count() > 0)
                            {
                                baseTrasladosR = item.PagoTrasladadoDR[0].BaseDR;
                                tipoFactorTrasladosDR = item.PagoTrasladadoDR[0].TipoFactorDR;
                                importeTrasladosDR = item.PagoTrasladadoDR[0].ImporteDR;
                                impuestoTrasladosDR = item.PagoTrasladadoDR[0].ImpuestoDR;
                                tasaOCuotaTrasladosDR = item.PagoTrasladadoDR[0].TasaOCuotaDR;
                            }

                           

                            descripcionImpuestosDRP = item.getDescripcionImpuestosDR();

                            // Counts the lines of the document's tax description; a description
                            // with two lines, for example, makes saltoImpuestoP two line breaks
                            // long.
                            int lenghtDescripcionImpuestoP = descripcionImpuestosDRP.Split('\n').Length;
                            string saltoImpuestoP = "";

                            for (int i = 0; i < lenghtDescripcionImpuestoP; i++)
                            {
                                saltoImpuestoP += Environment.NewLine;
                            }

                            // Every column entry is a leading line break, the value, then the
                            // padding from the tax description, so each document's block in these
                            // columns is pushed down by the height of its tax text and later
                            // documents start lower.
                            idDocumento = idDocumento + Environment.NewLine + idDocumentoP + saltoImpuestoP;
                            serieDocumento = serieDocumento + Environment.NewLine + serieDocumentoP + saltoImpuestoP;
                            monedaDocumento = monedaDocumento + Environment.NewLine + monedaDocumentoP + saltoImpuestoP;
                            tipoCambioDocumento = tipoCambioDocumento + Environment.NewLine + tipoCambioDocumentoP + saltoImpuestoP;
                            metodoPagoDocumento = metodoPagoDocumento + Environment.NewLine + metodoPagoDocumentoP + saltoImpuestoP;
                            numeroParcialidadDocumento = numeroParcialidadDocumento + Environment.NewLine + numeroParcialidadDocumentoP + saltoImpuestoP;
                            // Amounts get a "$" prefix and the default double formatting, so
                            // 1500.5 shows as "$1500.5" with no fixed number of decimals.
                            importeSaldoInsolutoDocumento = importeSaldoInsolutoDocumento + Environment.NewLine + "$" + importeSaldoInsolutoDocumentoP.ToString() + saltoImpuestoP;
                            importeSaldoAnteriorDocumento = importeSaldoAnteriorDocumento + Environment.NewLine + "$" + importeSaldoAnteriorDocumentoP.ToString() + saltoImpuestoP;
                            importePagadoDocumento = importePagadoDocumento + Environment.NewLine + "$" + importePagadoDocumentoP.ToString() + saltoImpuestoP;
                            objetoImpostoDR = objetoImpostoDR + Environment.NewLine + objetoImpostoDRP.ToString() + saltoImpuestoP;
                            // The description column holds each document's full tax text followed
                            // by two line breaks as separator between documents.
                            descripcionImpuestosDR = descripcionImpuestosDR + descripcionImpuestosDRP + Environment.NewLine + Environment.NewLine;
                        }

                        // Only IdDocumento is lowered to lower case; the other columns are stored
                        // as built.
                        pago.IdDocumento = idDocumento.ToLower();
                        pago.SerieDocumento = serieDocumento;
                        pago.MonedaDocumento = monedaDocumento;
                        pago.TipoCambioDocumento = tipoCambioDocumento;
                        pago.MetodoPagoDocumento = metodoPagoDocumento;
                        pago.NumeroParcialidadDocumento = numeroParcialidadDocumento;
                        pago.ImporteSaldoInsolutoDocumento = importeSaldoInsolutoDocumento;
                        pago.ImporteSaldoAnteriorDocumento = importeSaldoAnteriorDocumento;
                        pago.ImportePagadoDocumento = importePagadoDocumento;
                        pago.ObjetoImpDR = objetoImpostoDR;
                        pago.FormaPago = formaPago;
                        pago.DescripcionImpuestosDR = descripcionImpuestosDR;
                        // These single values describe one retention and one transfer per payment,
                        // taken from the document loop above; a payment without any gets 0 and
                        // empty strings.
                        pago.BaseRetencionDR = baseRetencionDR;
                        pago.ImpuestoRetencionDR = impuestoRetencionDR;
                        pago.TasaOCuotaRetencionDR = tasaOCuotaRetencionDR;
                        pago.ImporteRetencionDR = importeRetencionDR;
                        pago.TipoFactorRetencionDR = tipoFactorRetencionDR;
                        pago.BaseTrasladosDR = baseTrasladosR;
                        pago.ImpuestoTrasladosDR = impuestoTrasladosDR;
                        pago.TasaOCuotaTrasladosDR = tasaOCuotaTrasladosDR;
                        pago.ImporteTrasladosDR = importeTrasladosDR;
                        pago.TipoFactorTrasladosDR = tipoFactorTrasladosDR;



                        // The tax columns are only written when the payment has taxes; otherwise
                        // ImpuestoP and the other tax fields keep whatever the model already held.
                        if (pago.Impuestos.Count() > 0)
                        {
                            string impuestoP = "";
                            string baseP = "";
                            string tipoFactorP = "";
                            string tasaCuotaP = "";
                            string importeP = "";
                            string tipoImpuestoP = "";

                            foreach (var impuesto in pago.Impuestos)
                            {

                                string tasaCuotaPP = "";
                                string impuestoPP = "";
                                double importePP = 0;
                                double basePP = 0;
                                string tipoFactorPP = "";
                                string tipoImpuesto = "";

                                if (impuesto != null)
                                {
                                    // Retention lines fill the type, tax name and amount columns,
                                    // while base, tipo factor and rate get only line breaks, so
                                    // every column still advances by the same number of lines per
                                    // tax line.
                                    foreach (var item in impuesto.PagoImpuestosRetenidos)
                                    {
                                        importePP = item.Importe;
                                        impuestoPP = item?.Impuesto;

                                        tipoImpuesto = "Retenciones";
                                        tipoImpuestoP = tipoImpuestoP + Environment.NewLine + tipoImpuesto + Environment.NewLine;
                                        impuestoP = impuestoP + Environment.NewLine + TipoImpuestoUtil.parseValueImpuestoToDescription(impuestoPP) + Environment.NewLine;
                                        // The base column gets two line breaks and no value for a
                                        // retention, keeping it aligned with the other tax
                                        // columns.
                                        baseP = baseP + Environment.NewLine + Environment.NewLine;
                                        tipoFactorP = tipoFactorP + Environment.NewLine + tipoFactorPP + Environment.NewLine;
                                        tasaCuotaP = tasaCuotaP + Environment.NewLine + tasaCuotaPP + Environment.NewLine;
                                        importeP = importeP + Environment.NewLine +  "$" + importePP.ToString() + Environment.NewLine;
                                    }
                                }

                                if (impuesto.PagoImpuestosTrasladados != null)
                                {
                                    foreach (var item in impuesto.PagoImpuestosTrasladados)
                                    {
                                        importePP = item.Importe;
                                        impuestoPP = item?.Impuesto;
                                        tasaCuotaPP = item?.TasaCouta;
                                        basePP = item.Base;
                                        tipoFactorPP = item?.TipoFactor;

                                        tipoImpuesto = "Traslados";
                                        tipoImpuestoP = tipoImpuestoP + Environment.NewLine + tipoImpuesto + Environment.NewLine;
                                        impuestoP = impuestoP + Environment.NewLine + TipoImpuestoUtil.parseValueImpuestoToDescription(impuestoPP) + Environment.NewLine;
                                        baseP = baseP + Environment.NewLine + basePP + Environment.NewLine;
                                        tipoFactorP = tipoFactorP + Environment.NewLine + tipoFactorPP + Environment.NewLine;
                                        tasaCuotaP = tasaCuotaP + Environment.NewLine + tasaCuotaPP + Environment.NewLine;
                                        importeP = importeP + Environment.NewLine + "$" + importePP.ToString() + Environment.NewLine;
                                    }
                                }
                            }

                            pago.ImpuestoP = impuestoP;
                            pago.BaseP = baseP;
                            pago.TipoFactorP = tipoFactorP;
                            pago.TasaCuotaP = tasaCuotaP;
                            pago.ImporteP = importeP;
                            pago.TipoImpuestoP = tipoImpuestoP;
                        }

                        // The payment added is the model's own object, now carrying the composed
                        // strings.
                        pagosList.Add(pago);
                    }
                }

                // Registered after the loop, so DSetPago is only added when every payment was
                // processed without an exception.
                _localReportPDF.addDataSource(new ReportDataSource("DSetPago", pagosList));


            }
            catch (Exception ex)
            {
                // An error in any payment discards the whole data set; the message is logged and
                // generation moves on.
                Common.Loggin.LoggerService.LogError($"Error guardar los pagos en el DSetPago |  Error: {ex.Message}", TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Builds the heading text for the related-documents block from the relation type of
        /// CFDIRelacionados, or returns an empty string when that section is absent.
        /// </summary>
        private string selectTipo()
        {
            string tipo = "";

            if (_comprobante.CFDIRelacionados != null)
            {
                tipo = "CFDI RELACIONADOS \nTipo Relación: " + _comprobante.CFDIRelacionados.TipoRelacion;
            }


            return tipo;
        }

        /// <summary>
        /// Only checks the path and forwards; it does not run generar, so the saved file holds
        /// whatever parameters and data sources were added before.
        /// </summary>
        public void save(string path)
        {
            if (path == null)
                throw new ArgumentNullException("La ruta en donde se va guardar el archivo es requerido.");

            _localReportPDF.save(path);
        }

        /// <summary>
        /// Same rule as save: a null path throws before anything is written, and generation must
        /// already have happened.
        /// </summary>
        public async Task saveAsync(string path)
        {
            if (path == null)
                throw new ArgumentNullException("La ruta en donde se va guardar el archivo es requerido.");

            await _localReportPDF.saveAsync(path);

        }

        /// <summary>
        /// Disposes the report object even when it was injected through the constructor, so this
        /// instance takes ownership of it and the caller must not keep using it afterwards.
        /// </summary>
        public void Dispose()
        {
            _localReportPDF.Dispose();
        }

        /// <summary>
        /// Returns whatever location the report object reports for its PDF; the value depends on a
        /// save having been done first.
        /// </summary>
        public string getUrlPdf()
        {
            return _localReportPDF.getURLpdf();
        }
    }
}
