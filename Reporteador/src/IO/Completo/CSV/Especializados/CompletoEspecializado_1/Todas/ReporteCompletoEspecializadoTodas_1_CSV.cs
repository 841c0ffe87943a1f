using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using CsvHelper;

using Reporteador.src.Completo;
using Reporteador.src.Impl;

using Common.src.Utilerias.CFDI;
using Common.Loggin;


using Common.src.Utilerias;
using Common.src.Model;
using Common.src.Enum;

namespace Reporteador.src.IO.Completo.CSV.Especializados.CompletoEspecializado_1.Todas
{



    /// <summary>
    /// Clase utilizada para escribir el reporte completo especializado 1 de todas las versiones en CSV
    /// </summary>
    internal class ReporteCompletoEspecializadoTodas_1_CSV : IReporteCompleto, IDisposable
    {

        /// <summary>
        /// Only assigned in declarations; the report is written through CsvHelper, not through this
        /// workbook manager.
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;

        private List<ParametrosReporteCompleto> _body;
        private String _pathFull;



        double _totalIngresos = 0.0;
        double _totalEgresos = 0.0;
        double _totalNominas = 0.0;
        double _totalCancelados = 0.0;
        double _totalFinal = 0.0;
        double _totalPesosIngresos = 0.0;
        double _totalPesosEgresos = 0.0;
        double _totalPesosTraslados = 0.0;
        double _totalPesosCancelados = 0.0;
        double _totalPesosNominas = 0.0;
        double _totalPesosFinal = 0.0;





        int fila = 2;
        bool _isLeyendasFiscal = false;

        /// <summary>
        /// Metodo para crear el reporte completo especializado
        /// </summary>
        /// <param name="body">Parametros del reporte</param>
        /// <returns></returns>
        public IReporter create(Parametros.ParametrosReporteBuilder body)
        {
            // Any failure while writing is logged and then rethrown to the caller.
            try
            {
                this._body = body.ParametrosReporteCompleto;
                this._pathFull = body.PathFull;

                LoggerService.LogInfo("Iniciando el reporte completo de todas las versiones especializado 1");
                // The whole file is written here, during create, before save is ever called.
                createBody();
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en el reporte completo especializado 1 de todas las versiones | " + e.Message);
                throw;
            }
            return this;
        }


        /// <summary>
        /// Metodo para crear la cabecera del documento
        /// </summary>
        private void createHeader(CsvWriter csvWriter)
        {
            ////////
            /// Definicion de Cabecera

            //UUID	
            csvWriter.WriteField("uuid");

            //Serie Folio Fecha Sello SAT
            csvWriter.WriteField("fecha");
            csvWriter.WriteField("fechaCertificacion");

            //Versión Movimiento	
            csvWriter.WriteField("version");
            // Column order here must match the order of WriteField calls in createBody. No mapping
            // by name is done, so adding or moving a column means changing both places.
            csvWriter.WriteField("movimiento");

            //RFC Receptor	
            csvWriter.WriteField("rfc");

            //	Nombre Receptor
            csvWriter.WriteField("nombre");

            //RFC Emisor	
            csvWriter.WriteField("rfc");

            //	Nombre Emisor	
            csvWriter.WriteField("nombre");

            //Régimen Fiscal	
            csvWriter.WriteField("regimenFiscal");

            //PAC	
            csvWriter.WriteField("PACCertificador");

            //	Estatus (Vigente - Cancelado)
            csvWriter.WriteField("status");

            //	Tipo Comprobante	
            csvWriter.WriteField("tipo");
            // tipo and tipoComprobante are filled with the same converted value in each data row.
            csvWriter.WriteField("tipoComprobante");

            //Serie
            //Folio
            csvWriter.WriteField("serie");
            csvWriter.WriteField("folio");


            csvWriter.WriteField("lugarExpedicion");

            //	Método de Pago	Forma de Pago	Condiciones de Pago	Tipo de Cambio	Moneda
            csvWriter.WriteField("metodoPago");
            csvWriter.WriteField("formaPago");
            csvWriter.WriteField("condicionesDePago");
            csvWriter.WriteField("tipoCambio");
            csvWriter.WriteField("moneda");



            //	Subtotal
            csvWriter.WriteField("subTotal");

            //	Total Impuestos Retenidos	Total Impuestos Trasladados
            csvWriter.WriteField("totalImpuestosRetenidos");
            csvWriter.WriteField("totalImpuestosTrasladados");

            //	Descuento	Total
            csvWriter.WriteField("descuento");
            csvWriter.WriteField("total");
            // The header is written before ShouldQuote is set to always quote, so header names
            // keep the writer's default quoting.
            csvWriter.NextRecord();
        }


        /// <summary>
        /// Metodo para crear el cuerpo del documento
        /// </summary>
        private void createBody()
        {
            // This local hides the fila field. Only the local is incremented in the loop.
            int fila = 1;
            int countLog = 0;
            int total_count = 0;
            int total = 0;


            // This count is taken before sorting and is the denominator in the progress log lines.
            total = this._body.Count();
            LoggerService.LogInfo("Se iniciará  la escritura en el reporte completo de todas las versiones total: " + total);
            LoggerService.LogInfo("Se iniciará  la escritura en el reporte completo de todas las versiones total: " + total, TipoLog.LOG_CONSOLE);

            //Ordenamiento por fecha
            this._body = this._body.OrderBy(x => x.Comprobante.Fecha).ToList();

            string FullPath = _pathFull;

            // StreamWriter with append false replaces any existing file at this path. UTF8 here
            // writes a byte order mark at the start.
            using (var writer = new StreamWriter(FullPath, false, Encoding.UTF8))
            using (var csvWriter = new CsvWriter(writer))
            {
                csvWriter.Configuration.Delimiter = ",";
                createHeader(csvWriter);

                // Configurar para evitar el estrangulamiento de comillas dobles
                csvWriter.Configuration.ShouldQuote = (field, context) => true; // Siempre coloca comillas dobles

                // Rows of every version come out mixed, ordered only by ascending invoice date.
                // Invoices with the same date keep their input order. A null Comprobante throws
                // while sorting, before any row is written.
                foreach (ParametrosReporteCompleto fac in this._body)
                {


                    // The stamp date is formatted with milliseconds and UTC offset, and then every
                    // '-' becomes a space. A negative offset loses its minus sign too, so "-06:00"
                    // is written as " 06:00".
                    String _FechaTimbradoT = fac.Comprobante.TimbreFiscal.FechaTimbrado.ToString("yyyy-MM-ddTHH:mm:ss.fffzzz");
                    _FechaTimbradoT = _FechaTimbradoT.Replace("-", " ");

                    //uuid
                    csvWriter.WriteField(fac.Comprobante?.UUID);
                    csvWriter.WriteField(fac.Comprobante?.Fecha.ToString("yyyy MM dd HH:mm:ss"));
                    csvWriter.WriteField(_FechaTimbradoT);

                    //version
                    csvWriter.WriteField(fac.Comprobante?.Version);
                    csvWriter.WriteField(MovimientoUtil.parseMovimientoToPlural(fac.Comprobante?.Movimiento));

                    //RFC receptor
                    csvWriter.WriteField(fac.Comprobante?.Receptor?.RFC);
                    csvWriter.WriteField(fac.Comprobante?.Receptor?.Nombre);
                    csvWriter.WriteField(fac.Comprobante?.Emisor?.RFC);
                    csvWriter.WriteField(fac.Comprobante?.Emisor?.Nombre);
                    csvWriter.WriteField(CFDIUtil.convertRegimenFiscalDescripcionUtil(fac.Comprobante?.Emisor?.RegimenFiscal));

                    csvWriter.WriteField(fac.Comprobante?.PacCertificador);

                    csvWriter.WriteField(fac.Comprobante?.Status);

                    // If convertTipoComprobante returns null, ToUpper throws and the rest of the
                    // file is abandoned.
                    csvWriter.WriteField(CFDIUtil.convertTipoComprobante(fac?.Comprobante?.TipoComprobante).ToUpper());
                    csvWriter.WriteField(CFDIUtil.convertTipoComprobante(fac?.Comprobante?.TipoComprobante).ToUpper());
                    csvWriter.WriteField(fac.Comprobante?.Serie);
                    csvWriter.WriteField(fac.Comprobante?.Folio);
                    csvWriter.WriteField(fac.Comprobante?.LugarExpedicion);
                    csvWriter.WriteField(CFDIUtil.convertMetodoPago(fac?.Comprobante?.MetodoPago));
                    csvWriter.WriteField(CFDIUtil.convertFormaPagoUtil(fac?.Comprobante?.FormaPago));
                    csvWriter.WriteField(fac?.Comprobante?.CondicionesPago);
                    csvWriter.WriteField(fac?.Comprobante.TipoCambio);
                    csvWriter.WriteField(fac?.Comprobante?.Moneda);
                    // ToString uses the current culture, so the decimal separator depends on the
                    // machine running the report.
                    csvWriter.WriteField(fac.Comprobante.SubTotal.ToString());

                    //Impuestos
                    csvWriter.WriteField(fac.Comprobante.TotalRetenidos.ToString());
                    csvWriter.WriteField(fac.Comprobante.TotalTrasladado.ToString());

                    //Descuento
                    csvWriter.WriteField(fac.Comprobante?.ComprobanteModell?.Descuento.ToString());

                    csvWriter.WriteField(fac.Comprobante.Total.ToString());

                    // Progress is logged once countLog reaches 51, which happens after 51 rows, and
                    // again after every further 51 rows. The first line shows "total: 51 - n".
                    if (countLog > 50)
                    {
                        LoggerService.LogInfo("total: " + total_count + " - " + total);
                        LoggerService.LogInfo("total: " + total_count + " - " + total, TipoLog.LOG_CONSOLE);
                        countLog = 0;
                    }
                    countLog++;
                    total_count++;

                    // NextRecord ends the row. Every row must have exactly as many fields as the
                    // header.
                    csvWriter.NextRecord();
                    fila++;
                }


                // Flush y dispose están llamados implícitamente al salir del using.
                writer.Flush();
            }
        }

        /// <summary>
        /// Metodo para guardar el reporte
        /// </summary>
        /// <param name="path">Ruta a guardar</param>
        /// <returns></returns>
        public IReporter save(string path)
        {
            try
            {
                LoggerService.LogInfo("Guardando el reporte: " + path);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en guardar el reporte Completo de todas las versiones | " + e.Message);
            }
            return this;
        }


        /// <summary>
        /// Utilizado en el using de los reportes individuales
        /// </summary>
        public void Dispose()
        {
            this._body.ToList().Clear();
            this._body = null;

            // Liberação de recursos globais (opcional, mas parte do padrão sugerido)
            System.GC.WaitForPendingFinalizers();

            //force unload
            System.GC.Collect(2);
        }

        /// <summary>
        /// Cabecra de los registros
        /// </summary>


        public List<String> _headers
        {
            get;
        }
    }
}
