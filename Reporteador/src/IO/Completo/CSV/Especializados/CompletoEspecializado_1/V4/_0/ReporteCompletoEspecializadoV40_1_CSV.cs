/*
 * Writes CFDI comprobantes to a comma-delimited CSV file at the builder's PathFull, with one row
 * per comprobante in ascending issue-date order. create stores the input list and path, then calls
 * createBody, which opens the file, writes the column names through createHeader and then writes
 * one fully quoted row per record. The file is finished when create returns, so save only logs the
 * path. Dispose clears the instance's reference to the list and forces a full garbage collection,
 * so it should only run after create has set _body.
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
using Reporteador.src.Completo;
using Reporteador.src.Impl;
using Reporteador.src.Parametros;
using static Common.Loggin.LoggerService;

namespace Reporteador.src.IO.Completo.CSV.Especializados.CompletoEspecializado_1.V4._0
{
    /// <summary>
    /// Each instance serves one create call: create overwrites _body and _pathFull, and Dispose
    /// sets _body to null.
    /// </summary>
    public class ReporteCompletoEspecializadoV40_1_CSV : IReporteCompleto, IReporter, IDisposable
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
        /// Destination file path, taken from the builder in create; createBody overwrites any
        /// existing file there.
        /// </summary>
        private string _pathFull;

        #region Creación de los otros reportes

        /// <summary>
        /// Errors are logged and rethrown to the caller; on success this instance is returned.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            try
            {
                // The builder's list reference is kept as it is; createBody sorts a ToList copy,
                // so the caller's list order never changes.
                _body = body.ParametrosReporteCompleto;
                _pathFull = body.PathFull;
                LogInfo("Iniciando el reporte completo 3.3 especializado 1", TipoLog.LOG_INFO);
                // The whole file is written inside create, so an error while sorting, opening the
                // file or converting a field reaches the catch below, is logged and is rethrown.
                createBody();
            }
            catch (Exception error)
            {
                LogError("Error en el reporte completo especializado 1 Versión 4.0 | " + error.Message);
                throw;
            }
            return this;
        }
        /// <summary>
        /// Writes the 27 column names as the first record. CsvHelper writes fields by position, so
        /// this order must match the WriteField sequence in createBody one for one. The first
        /// rfc/nombre pair is the receptor and the second is the emisor.
        /// </summary>
        private void createHeader(CsvWriter csvWriter)
        {
            csvWriter.WriteField("uuid");
            csvWriter.WriteField("fecha");
            csvWriter.WriteField("fechaCertificacion");
            csvWriter.WriteField("version");
            csvWriter.WriteField("movimiento");
            csvWriter.WriteField("rfc");
            csvWriter.WriteField("nombre");
            csvWriter.WriteField("rfc");
            csvWriter.WriteField("nombre");
            csvWriter.WriteField("regimenFiscal");
            csvWriter.WriteField("PACCertificador");
            csvWriter.WriteField("status");
            csvWriter.WriteField("tipo");
            csvWriter.WriteField("tipoComprobante");
            csvWriter.WriteField("serie");
            csvWriter.WriteField("folio");
            csvWriter.WriteField("lugarExpedicion");
            csvWriter.WriteField("metodoPago");
            csvWriter.WriteField("formaPago");
            csvWriter.WriteField("condicionesDePago");
            csvWriter.WriteField("tipoCambio");
            csvWriter.WriteField("moneda");
            csvWriter.WriteField("subTotal");
            csvWriter.WriteField("totalImpuestosRetenidos");
            csvWriter.WriteField("totalImpuestosTrasladados");
            csvWriter.WriteField("descuento");
            csvWriter.WriteField("total");



            csvWriter.NextRecord();

        }
        /// <summary>
        /// Sorts the records by Comprobante.Fecha and streams them to _pathFull, writing one CSV
        /// row per comprobante and a progress log entry every 51 rows.
        /// </summary>
        private void createBody()
        {
            // existe counts rows since the last progress log, and total counts rows already
            // written. Both drive the periodic log inside the loop.
            var cont = 1;
            var existe = 0;
            var total = 0;

            int count = _body.Count();
            LogInfo("Se iniciará  la escritura en el reporte completo v33 total: " + count, TipoLog.LOG_INFO);
            LogInfo("Se iniciará  la escritura en el reporte completo v33 total: " + count, TipoLog.LOG_INFO);
            // OrderBy is stable, so records with the same Fecha keep their input order. A record
            // with a null Comprobante throws here, before the file is opened.
            var lista = _body.ToList().OrderBy(x => x.Comprobante.Fecha).ToList();
            var _pathFull = this._pathFull;
            // append is false, so the file is truncated or created. Encoding.UTF8 makes
            // StreamWriter write a byte order mark at the start.
            using (var writer = new StreamWriter(_pathFull, false, Encoding.UTF8))
            using (var csvWriter = new CsvWriter(writer))
            {
                csvWriter.Configuration.Delimiter = ",";
                createHeader(csvWriter);
                // Set after createHeader, so only the data fields are forced into quotes and the
                // header names follow CsvHelper's default quoting.
                csvWriter.Configuration.ShouldQuote = (field, context) => true;
                foreach (var item in lista)
                {
                    #region horaEmision
                    // The stamp date is formatted with milliseconds and the UTC offset, for
                    // example "yyyy-MM-ddTHH:mm:ss.fffzzz".
                    string timbrado = item.Comprobante.TimbreFiscal.FechaTimbrado.ToString("yyyy-MM-ddTHH:mm:ss.fffzzz");
                    // Every hyphen becomes a space, including the sign of a negative UTC offset,
                    // which gives the same spaced date style as the fecha column.
                    timbrado = timbrado.Replace("-", " ");

                    #endregion
                    csvWriter.WriteField(item.Comprobante?.UUID);
                    csvWriter.WriteField(item.Comprobante?.Fecha.ToString("yyyy MM dd HH:mm:ss"));
                    csvWriter.WriteField(timbrado);

                    csvWriter.WriteField(item.Comprobante?.Version);
                    // The movement value is written in the plural form that MovimientoUtil
                    // returns.
                    csvWriter.WriteField(MovimientoUtil.parseMovimientoToPlural(item.Comprobante?.Movimiento));//tipo de movimiento
                    // Receptor columns come before emisor columns, matching the order of the
                    // header pairs.
                    csvWriter.WriteField(item.Comprobante?.Receptor?.RFC);
                    csvWriter.WriteField(item.Comprobante?.Receptor?.Nombre);
                    csvWriter.WriteField(item.Comprobante?.Emisor?.RFC);
                    csvWriter.WriteField(item.Comprobante?.Emisor?.Nombre);

                    csvWriter.WriteField(CFDIUtil.convertRegimenFiscalDescripcionUtil(item.Comprobante?.Emisor?.RegimenFiscal));
                    csvWriter.WriteField(item.Comprobante?.PacCertificador);
                    csvWriter.WriteField(item.Comprobante?.Status);
                    // The tipo and tipoComprobante columns both get the same upper-cased
                    // description from convertTipoComprobante.
                    csvWriter.WriteField(CFDIUtil.convertTipoComprobante(item?.Comprobante?.TipoComprobante).ToUpper());
                    csvWriter.WriteField(CFDIUtil.convertTipoComprobante(item?.Comprobante?.TipoComprobante).ToUpper());
                    csvWriter.WriteField(item.Comprobante?.Serie);

                    csvWriter.WriteField(item.Comprobante?.Folio);

                    csvWriter.WriteField(item.Comprobante?.LugarExpedicion);
                    csvWriter.WriteField(CFDIUtil.convertMetodoPago(item?.Comprobante?.MetodoPago));
                    csvWriter.WriteField(CFDIUtil.convertFormaPagoUtil(item?.Comprobante?.FormaPago));
                    csvWriter.WriteField(item?.Comprobante?.CondicionesPago);
                    csvWriter.WriteField(item?.Comprobante.TipoCambio);
                    csvWriter.WriteField(item?.Comprobante?.Moneda);

                    csvWriter.WriteField(item.Comprobante.SubTotal.ToString());

                    csvWriter.WriteField(item.Comprobante.TotalRetenidos.ToString());
                    csvWriter.WriteField(item.Comprobante.TotalTrasladado.ToString());
                    // The discount comes from ComprobanteModell, and the field is empty when
                    // ComprobanteModell is null.
                    csvWriter.WriteField(item.Comprobante?.ComprobanteModell?.Descuento.ToString());
                    csvWriter.WriteField(item.Comprobante.Total.ToString());

                    // existe reaches 51 after 51 rows, so the first log runs while the 52nd row is
                    // being written and reports total = 51. The counter then resets and logs again
                    // every 51 rows.
                    if (existe > 50)
                    {
                        LogInfo("total: " + total + " - " + count, TipoLog.LOG_INFO);
                        LogInfo("total: " + total + " - " + count, TipoLog.LOG_INFO);
                        existe = 0;
                    }
                    existe++; total++; csvWriter.NextRecord(); cont++; ;
                }
                // Pushes the buffered text to the file before the using blocks dispose the
                // writers.
                writer.Flush();
            }

        }

        #endregion
        /// <summary>
        /// Writes nothing, because create already produced the file at _pathFull. The path argument
        /// is only logged, and any logging error is swallowed.
        /// </summary>
        public IReporter save(string path)
        {
            try
            {
                LogInfo("Guardando el reporte: " + path, TipoLog.LOG_INFO);
            }
            catch (Exception error)
            {
                LogError("Error en guardar el reporte Completo Versión 4.0 | " + error.Message);
            }

            return this;
        }

        /// <summary>
        /// Must be called after create. If _body is still null, ToList throws.
        /// </summary>
        public void Dispose()
        {
            // ToList clears a new copy, so the caller's list is left as it was. Only this
            // instance's reference is dropped by the next line.
            _body.ToList().Clear();
            _body = null;
            // Waits for pending finalizers, then forces a collection of every generation, which
            // blocks the calling thread.
            GC.WaitForPendingFinalizers();
            GC.Collect(GC.MaxGeneration);
        }


    }
}
