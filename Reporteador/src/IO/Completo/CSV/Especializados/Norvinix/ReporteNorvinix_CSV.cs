/*
 * Writes CFDI comprobantes of any version to a pipe-delimited CSV file at the builder's PathFull,
 * with one row per comprobante sorted by issue date. The row holds issuer, receiver, payment and
 * payment-total data, plus stamp, certificate and cancellation dates. create stores the list and
 * path and calls createBody, which writes the header through createHeader and then one row per
 * record. Errors are logged inside create and are not rethrown. save only logs, and Dispose
 * releases the list reference and forces garbage collection, so it must follow create.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using CsvHelper;
using CsvHelper.Configuration;
using Reporteador.src.Completo;
using Reporteador.src.Impl;
using Reporteador.src.Parametros;
using static Common.Loggin.LoggerService;
using static Common.src.Utilerias.CFDI.CFDIUtil;
using static Common.src.Utilerias.FechaCancelacionUtil;

namespace Reporteador.src.IO.Completo.CSV.Especializados.Norvinix
{
    /// <summary>
    /// Holds state for a single create call: _body and _pathFull are overwritten by create, and
    /// Dispose sets _body to null.
    /// </summary>
    public class ReporteNorvinix_CSV : IReporteCompleto, IReporter, IDisposable
    {
        public List<string> _headers { get; }
        private readonly IReporteadorEPPlus _workbookManager;
        private List<ParametrosReporteCompleto> _body;
        double _totalIngresos = 0;
        double _totalEgresos = 0;
        double _totalNominas = 0;
        double _totalCancelados = 0;
        double _totalFinal = 0;
        double _totalPesosIngresos = 0;
        double _totalPesosEgresos = 0;
        double _totalPesosTraslados = 0;
        double _totalPesosCancelados = 0;
        double _totalPesosNominas = 0;
        double _totalPesosFinal = 0;
        private int fila = 2;
        private bool _isLeyendasFiscal = false;
        /// <summary>
        /// Destination file, overwritten by createBody.
        /// </summary>
        private string _pathFull;

        #region Creación de los otros reportes

        /// <summary>
        /// Unlike the comma-delimited 4.0 report, a failure here is only logged. The caller still
        /// gets this instance back, and the file may be left partly written or missing.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            try
            {
                _body = body.ParametrosReporteCompleto;
                _pathFull = body.PathFull;
                LogInfo("Iniciando el reporte completo de todas las versiones especializado 3", TipoLog.LOG_INFO);
                createBody();
            }
            catch (Exception error)
            {
                LogError("Error en el reporte completo especializado 3 | " + error.Message);
            }
            return this;
        }
        /// <summary>
        /// Writes the header row. Its order must match the WriteField sequence in createBody,
        /// because fields are positional: after Fecha_Emision, the body fills Fecha_Timbrado, then
        /// Fecha_Cancelacion, then two empty columns.
        /// </summary>
        private void createHeader(CsvWriter csvWriter)
        {
            csvWriter.WriteField("Version");
            csvWriter.WriteField("Tipo");
            csvWriter.WriteField("UUID");
            csvWriter.WriteField("Serie");
            csvWriter.WriteField("Folio");
            csvWriter.WriteField("Tipo_Descarga");

            //EMISOR
            csvWriter.WriteField("RFC_Emisor");
            csvWriter.WriteField("Nombre_Emisor");
            csvWriter.WriteField("Regimen_Emisor");


            //RECEPTOR

            csvWriter.WriteField("RFC_Receptor");
            csvWriter.WriteField("Nombre_Receptor");
            csvWriter.WriteField("Regimen_Receptor");
            csvWriter.WriteField("CP_Receptor");

            //CFDI
            csvWriter.WriteField("Lugar_Expedicion");
            csvWriter.WriteField("CP");
            csvWriter.WriteField("Metodo_Pago");
            csvWriter.WriteField("Forma_Pago");
            csvWriter.WriteField("Uso");
            csvWriter.WriteField("Moneda");
            csvWriter.WriteField("Tipo_de_Cambio");
            csvWriter.WriteField("UUID_Sustitucion");
            csvWriter.WriteField("CFDIS_Relacionados");
            csvWriter.WriteField("Exportacion");
            csvWriter.WriteField("Conceptos");
            csvWriter.WriteField("SubTotal");
            csvWriter.WriteField("Impuestos_Transladados");
            csvWriter.WriteField("Impuestos_Retenidos");
            csvWriter.WriteField("Total");

            //Pago
            csvWriter.WriteField("FechaPago");
            csvWriter.WriteField("FormaDePagoP");
            csvWriter.WriteField("MonedaP");
            csvWriter.WriteField("TipoCambioP");
            csvWriter.WriteField("Monto");
            csvWriter.WriteField("CtaBeneficiario");
            csvWriter.WriteField("CtaOrdenante");
            csvWriter.WriteField("NumOperacion");

            //TOTALES PAGOS
            csvWriter.WriteField("MontoTotalPagos");
            csvWriter.WriteField("TotalTrasladosBaseIVA8");
            csvWriter.WriteField("TotalTrasladosImpuestoIVA8");
            csvWriter.WriteField("TotalTrasladosBaseIVA16");
            csvWriter.WriteField("TotalTrasladosImpuestoIVA16");

            //TIMBRE
            csvWriter.WriteField("Estatus");
            csvWriter.WriteField("Fecha_Emision");
            csvWriter.WriteField("Fecha_Timbrado");
            csvWriter.WriteField("Fecha_Cancelacion");
            csvWriter.WriteField("Operaciones_Existentes");
            csvWriter.WriteField("No_Localizado");



            csvWriter.NextRecord();

        }
        /// <summary>
        /// Sorts records by Comprobante.Fecha and writes one pipe-delimited row per comprobante.
        /// Line breaks in text fields become spaces, and there is a progress log entry every 51
        /// rows.
        /// </summary>
        private void createBody()
        {
            var cont = 1;
            var existe = 0;
            var total = 0;

            int count = _body.Count();
            LogInfo("Se iniciará  la escritura en el reporte completo especializado 3: " + count, TipoLog.LOG_INFO);
            LogInfo("Se iniciará  la escritura en el reporte completo especializado 3: " + count, TipoLog.LOG_INFO);
            // OrderBy is stable, so records with equal Fecha keep their input order. A null
            // Comprobante throws here and is caught in create.
            var lista = _body.ToList().OrderBy(x => x.Comprobante.Fecha).ToList();
            var _pathFull = this._pathFull;
            // Fields are separated by '|'. Fields that need quoting are wrapped in double quotes,
            // and backslash is the escape character.
            var csvConfiguration = new CsvHelper.Configuration.Configuration
            {
                Delimiter = "|",
                Quote = '"',
                Escape = '\\',
            };

            // append is false, so any earlier file is replaced. Encoding.UTF8 makes StreamWriter
            // emit a byte order mark.
            using (var writer = new StreamWriter(_pathFull, false, Encoding.UTF8))
            using (var csvWriter = new CsvWriter(writer, csvConfiguration))
            {
                createHeader(csvWriter);
                foreach (var item in lista)
                {
                    #region FechaCancelacion

                    // Converted once per record from the stamp date. A null or empty result makes
                    // the Fecha_Timbrado column fall back to FechaCertificado further down.
                    string cancelacion = verifcarFechaCancelacionToString(item.Comprobante.TimbreFiscal.FechaTimbrado);

                    #endregion
                    // Each "\n" in a text field is replaced by a space so that every record stays
                    // on one physical line. A "\r" character is left as it is.
                    csvWriter.WriteField(item.Comprobante?.Version?.Replace("\n", " "));
                    csvWriter.WriteField(item?.Comprobante.Tipo?.Replace("\n", " "));
                    csvWriter.WriteField(item.Comprobante?.UUID?.Replace("\n", " "));
                    csvWriter.WriteField(item.Comprobante?.Serie?.Replace("\n", " "));
                    csvWriter.WriteField(item.Comprobante?.Folio?.Replace("\n", " "));

                    // Tipo_Descarga is always the literal CSV.
                    csvWriter.WriteField("CSV");

                    //EMISOR
                    csvWriter.WriteField(item.Comprobante?.Emisor?.RFC?.Replace("\n", " "));
                    csvWriter.WriteField(item.Comprobante?.Emisor?.Nombre?.Replace("\n", " "));
                    csvWriter.WriteField(convertRegimenFiscalUtil(item.Comprobante?.Emisor?.RegimenFiscal?.Replace("\n", " ")));

                    //RECEPTOR
                    csvWriter.WriteField(item.Comprobante?.Receptor?.RFC?.Replace("\n", " "));
                    csvWriter.WriteField(item.Comprobante?.Receptor?.Nombre?.Replace("\n", " "));
                    // The receiver regime is converted first and then has its line breaks removed.
                    // For the emisor, the raw code is cleaned before it is converted.
                    csvWriter.WriteField(convertRegimenFiscalUtil(item.Comprobante?.Receptor?.RegimenFiscalReceptor)?.Replace("\n", " "));
                    // DomicilioFiscalReceptor fills the CP_Receptor column.
                    csvWriter.WriteField(item.Comprobante?.Receptor?.DomicilioFiscalReceptor?.Replace("\n", " "));

                    //COMPROBANTE
                    csvWriter.WriteField(item.Comprobante?.LugarExpedicion?.Replace("\n", " "));
                    // The CP column repeats LugarExpedicion, so it always equals Lugar_Expedicion.
                    csvWriter.WriteField(item.Comprobante?.LugarExpedicion?.Replace("\n", " "));
                    csvWriter.WriteField(convertMetodoPago(item.Comprobante?.MetodoPago?.Replace("\n", " ")));

                    csvWriter.WriteField(convertFormaPagoUtil(item.Comprobante?.FormaPago?.Replace("\n", " ")));
                    csvWriter.WriteField(convertUsoCFDIUtil(item.Comprobante?.Receptor?.UsoCFDI?.Replace("\n", " ")));
                    csvWriter.WriteField(item.Comprobante?.Moneda?.Replace("\n", " "));
                    csvWriter.WriteField(item.Comprobante?.TipoCambio?.Replace("\n", " "));
                    // UUIDSutitucion and CFDIRelacionadosUUIDs are already joined strings. They
                    // are written as they are, apart from the line-break replacement.
                    csvWriter.WriteField(item.Comprobante?.ComprobanteModell?.UUIDSutitucion?.Replace("\n", " "));
                    csvWriter.WriteField(item.Comprobante?.CFDIRelacionadosUUIDs?.Replace("\n", " "));
                    csvWriter.WriteField(convertExportacionUtil(item.Comprobante?.ComprobanteModell?.Exportacion?.Replace("\n", " ")));
                    csvWriter.WriteField(item.Comprobante?.DescripcionesConceptos?.Replace("\n", " "));

                    // A zero subtotal is written as the double literal 0.00, and any other value
                    // is written as the stored SubTotal. Both go through CsvHelper's numeric
                    // conversion.
                    if (item.Comprobante?.SubTotal == 0)
                    {
                        csvWriter.WriteField(0.00);
                    }
                    else
                    {
                        csvWriter.WriteField(item.Comprobante?.SubTotal);
                    }
                    csvWriter.WriteField(item.Comprobante?.TotalTrasladado);
                    csvWriter.WriteField(item.Comprobante?.TotalRetenidos);
                    csvWriter.WriteField(item.Comprobante?.Total);

                    //PAGO
                    csvWriter.WriteField(item.Comprobante?.Pago?.FechaPago);
                    csvWriter.WriteField(item.Comprobante?.Pago?.FormaPago);
                    csvWriter.WriteField(item.Comprobante?.Pago?.Moneda);
                    csvWriter.WriteField(item.Comprobante?.Pago?.TipoCambio);
                    csvWriter.WriteField(item.Comprobante?.Pago?.Monto);
                    csvWriter.WriteField(item.Comprobante?.Pago?.CuentaBeneficiaria);
                    csvWriter.WriteField(item.Comprobante?.Pago?.CuentaOrdenante);
                    csvWriter.WriteField(item.Comprobante?.Pago?.NumeroOperacion);

                    //TOTALES PAGOS
                    csvWriter.WriteField(item.Comprobante?.TotalesPagosModel?.MontoTotalPagos);
                    csvWriter.WriteField(item.Comprobante?.TotalesPagosModel?.TotalTrasladosBaseIVA8);
                    csvWriter.WriteField(item.Comprobante?.TotalesPagosModel?.TotalTrasladosImpuestoIVA8);
                    csvWriter.WriteField(item.Comprobante?.TotalesPagosModel?.TotalTrasladosBaseIVA16);
                    csvWriter.WriteField(item.Comprobante?.TotalesPagosModel?.TotalTrasladosImpuestoIVA16);

                    //TIMBRE
                    csvWriter.WriteField(item.Comprobante?.Status?.Replace("\n", " "));
                    // Fecha is written as CsvHelper converts it, not as one of the formatted
                    // strings used elsewhere.
                    csvWriter.WriteField(item.Comprobante?.Fecha);

                    // When the stamp-date conversion gives nothing, the column uses
                    // FechaCertificado instead. That value is parsed with DateTime.Parse, which
                    // throws FormatException on text it cannot read; the error ends the report and
                    // is logged in create. If FechaCertificado is null, the empty or null result
                    // is written.
                    if (cancelacion == null || cancelacion == "")
                    {
                        if (item?.Comprobante?.FechaCertificado != null)
                        {
                            csvWriter.WriteField(verifcarFechaCancelacionToString(DateTime.Parse(item?.Comprobante?.FechaCertificado)));
                        }
                        else
                        {
                            csvWriter.WriteField(cancelacion);
                        }
                    }
                    else
                    {
                        csvWriter.WriteField(cancelacion);
                    }
                    // Fills Fecha_Cancelacion from Comprobante.FechaCancelacion, using the same
                    // conversion as the stamp date.
                    csvWriter.WriteField(verifcarFechaCancelacionToString(item.Comprobante.FechaCancelacion));
                    // Operaciones_Existentes and No_Localizado are always empty. They only keep
                    // the row's column count equal to the header's.
                    csvWriter.WriteField("");
                    csvWriter.WriteField("");
                    // The first log runs while the 52nd row is being written and reports total =
                    // 51. After that it logs every 51 rows.
                    if (existe > 50)
                    {
                        LogInfo("total: " + total + " - " + count, TipoLog.LOG_INFO);
                        LogInfo("total: " + total + " - " + count, TipoLog.LOG_INFO);
                        existe = 0;
                    }
                    existe++; total++; csvWriter.NextRecord(); cont++; ;
                }
                // Flushes buffered text to the file before the using blocks dispose the writers.
                writer.Flush();
            }

        }

        #endregion
        /// <summary>
        /// Writes nothing, because the file already exists after create. The path argument is only
        /// logged.
        /// </summary>
        public IReporter save(string path)
        {
            try
            {
                LogInfo("Guardando el reporte: " + path, TipoLog.LOG_INFO);
            }
            catch (Exception error)
            {
                LogError("Error en guardar el reporte Completo especializado 3 | " + error.Message);
            }

            return this;
        }

        /// <summary>
        /// Throws if called before create, while _body is still null.
        /// </summary>
        public void Dispose()
        {
            // Clears a ToList copy, not the list passed in by the caller.
            _body.ToList().Clear();
            _body = null;
            // Forces a full collection after waiting for finalizers, which blocks the calling
            // thread.
            GC.WaitForPendingFinalizers();
            GC.Collect(GC.MaxGeneration);
        }


    }
}
