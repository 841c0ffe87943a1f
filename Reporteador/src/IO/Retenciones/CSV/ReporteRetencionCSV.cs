/*
 * Writes retention records to a comma-delimited CSV file at a path the caller supplies. create
 * turns the requested complement names into boolean flags and then calls createBody, which sorts
 * the records by date, opens the file, writes the header through createHeader and then one row per
 * record. The flags are the state shared by header and rows: each flag adds the same group of
 * columns, in the same order, to both. save writes nothing more, and Dispose drops the record
 * list.
 */
using Common.Loggin;
using Common.src.Utilerias.CFDI;
using CsvHelper;
using CsvHelper.Configuration;
using Reporteador.src.Completo;
using Reporteador.src.Parametros;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Reporteador.src.IO.Retenciones.CSV
{
    /// <summary>
    /// create and save both return this instance as the IReporter, so calls can be chained. The
    /// flags are only ever set to true and never reset, so reusing an instance for a second create
    /// keeps the column groups of the first.
    /// </summary>
    public class ReporteRetencionCSV : IReporteCompleto
    {
        #region Variables
        private readonly IReporteadorEPPlus _workbookManager;
        private double _totalIngresos = 0;
        private double _totalEgresos = 0;
        private double _totalNominas = 0;
        private double _totalCancelados = 0;
        private double _totalFinal = 0;


        private double _totalPesosIngresos = 0;
        private double _totalPesosEgresos = 0;
        private double _totalPesosTraslados = 0;
        private double _totalPesosCancelados = 0;
        private double _totalPesosNominas = 0;
        private double _totalPesosFinal = 0;
        /// <summary>
        /// A column-group flag like the _is* fields below; create sets it from the name SERVICIOS
        /// PLATAFORMAS TECNOLOGICAS.
        /// </summary>
        private bool _serviciosPlataformasTecnologicas = false;
        private int fila = 2;
        #endregion

        #region propiedades
        /// <summary>
        /// The rows to write; createBody replaces it with a date-sorted copy and Dispose sets it to
        /// null.
        /// </summary>
        private List<ParametrosRetencionReporte> _body;
        private bool _isLeyendasFiscal = false;
        /// <summary>
        /// The destination file, taken from the builder in create; createBody overwrites any
        /// existing file at this path.
        /// </summary>
        private string _pathFull;
        public List<string> _headers { get; }
        /// <summary>
        /// Each complement flag adds one column group to the header and to every row. The flags are
        /// set only in create, by exact match of the uppercased complement name.
        /// </summary>
        private bool _isDividendos = false;
        private bool _isPremios = false;
        private bool _isIntereses = false;
        private bool _isEnajenacion = false;
        private bool _isOperacionesconderivados = false;
        private bool _isArrendamientoEnFideicomiso = false;
        private bool _isInteresesHipotecarios = false;
        #endregion
        #region constructor

        #endregion

        #region Metodos
        /// <summary>
        /// Sets up the flags and writes the whole file at once. Any exception, including one from
        /// file access, is logged with its message and swallowed, so the caller gets this instance
        /// back whether or not the file was written.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            try
            {
                _body = body.ParametrosRetenciones;
                // With no complement list, or an empty one, every flag stays false and only the 25
                // base columns are written.
                if (body?.ListaComplementosRetencion?.Count > 0)
                {

                    // Names are compared after ToUpper, so case does not matter but spacing and
                    // accents do. dividendos and Dividendos both set _isDividendos, while
                    // Enajenación must keep its accent to match ENAJENACIÓN DE ACCIONES. A name
                    // that matches no case is ignored, and a duplicate just sets the same flag
                    // again.
                    foreach (var t in body.ListaComplementosRetencion)
                    {
                        if (t.ToUpper() == "DIVIDENDOS")
                        {
                            _isDividendos = true;
                        }

                        if (t.ToUpper() == "PREMIOS")
                        {
                            _isPremios = true;
                        }
                        if (t.ToUpper() == "INTERESES")
                        {
                            _isIntereses = true;
                        }
                        if (t.ToUpper() == "ARRENDAMIENTO EN FIDEICOMISO")
                        {
                            _isArrendamientoEnFideicomiso = true;
                        }
                        if (t.ToUpper() == "ENAJENACIÓN DE ACCIONES")
                        {
                            _isEnajenacion = true;
                        }
                        if (t.ToUpper() == "OPERACIONES CON DERIVADOS")
                        {
                            _isOperacionesconderivados = true;
                        }
                        if (t.ToUpper() == "SERVICIOS PLATAFORMAS TECNOLOGICAS")
                        {
                            _serviciosPlataformasTecnologicas = true;
                        }
                        if (t.ToUpper() == "INTERESES HIPOTECARIOS")
                        {
                            _isInteresesHipotecarios = true;
                        }

                    }
                }

                _pathFull = body.PathFull;
                LoggerService.LogInfo("Iniciando el reporte retencion");
                 // Must run after the flags and the path are set, because createBody and
                 // createHeader read them.
                 createBody();
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en el reporte retencion| " + ex.Message);
            }
            return this;
        }
        /// <summary>
        /// Writes the header record: 25 fixed columns, then each enabled complement group in a
        /// fixed order (Dividendos 10, ServiciosPlataformasTecnologicas 10, Premios 5, Enajenacion
        /// 4, Operaciones con Derivados 3, Intereses 7, Intereses Hipotecarios 8, Arrendamiento 8).
        /// createBody writes values in exactly this order, so a column added or moved here must be
        /// added or moved at the same place there. Example: with only DIVIDENDOS and PREMIOS
        /// requested, the header has 25 + 10 + 5 = 40 columns.
        /// </summary>
        private void createHeader(CsvWriter csvWriter)
        {
            csvWriter.WriteField("UUID");
            csvWriter.WriteField("Movimiento");
            csvWriter.WriteField("Estatus");
            csvWriter.WriteField("Fecha Emisión");
            csvWriter.WriteField("Lugar Expedición");
            csvWriter.WriteField("Folio");
            csvWriter.WriteField("Clave Pago");
            csvWriter.WriteField("Descripción Pago");
            csvWriter.WriteField("RFC Receptor");
            csvWriter.WriteField("Razón Social Receptor");
            csvWriter.WriteField("Nacionalidad Receptor");
            csvWriter.WriteField("CURP Receptor");
            csvWriter.WriteField("RFC Emisor");
            csvWriter.WriteField("Razón Social Emisor");
            csvWriter.WriteField("Fecha Certificación");
            csvWriter.WriteField("RFC PACCertificador");
            csvWriter.WriteField("Tipo");
            csvWriter.WriteField("Monto Total Operación");
            csvWriter.WriteField("Monto Total Gravado");
            csvWriter.WriteField("Monto Total Exento");
            csvWriter.WriteField("Monto Total Retenido");
            csvWriter.WriteField("Utilidad Bimestral");
            csvWriter.WriteField("ISR Correspondiente");
            // The period is a single column; createBody fills it as initial month | final month |
            // fiscal year.
            csvWriter.WriteField("Periodo (Mes Inicial | Mes Final | Ejercicio)");
            csvWriter.WriteField("Fecha Cancelación");
            if (_isDividendos)
            {
                csvWriter.WriteField("Dividendos | Versión");
                csvWriter.WriteField("Dividendos | CveTipDivOUtil");
                csvWriter.WriteField("Dividendos | TipoSocDistrDiv");
                csvWriter.WriteField("Dividendos | MontDivAcumNal");
                csvWriter.WriteField("Dividendos | MontISRAcredNal");
                csvWriter.WriteField("Dividendos | MontDivAcumExt");
                csvWriter.WriteField("Dividendos | MontISRAcredRetMexico");
                csvWriter.WriteField("Dividendos | MontISRAcredRetExtranjero");
                csvWriter.WriteField("Dividendos | MontRetExtDivExt");
                csvWriter.WriteField("Dividendos | Remanente | ProporcionRem");

            }
            if (_serviciosPlataformasTecnologicas)
            {
                csvWriter.WriteField("ServiciosPlataformasTecnologicas | Versión");
                csvWriter.WriteField("ServiciosPlataformasTecnologicas | Periodicidad");
                csvWriter.WriteField("ServiciosPlataformasTecnologicas | NumServ");
                csvWriter.WriteField("ServiciosPlataformasTecnologicas | MonTotServSIVA");
                csvWriter.WriteField("ServiciosPlataformasTecnologicas | TotalIVATrasladado");
                csvWriter.WriteField("ServiciosPlataformasTecnologicas | TotalIVARetenido");
                csvWriter.WriteField("ServiciosPlataformasTecnologicas | TotalISRRetenido");
                csvWriter.WriteField("ServiciosPlataformasTecnologicas | DifIVAEntregadoPrestServ");
                csvWriter.WriteField("ServiciosPlataformasTecnologicas | MonTotalporUsoPlataforma");
                csvWriter.WriteField("ServiciosPlataformasTecnologicas | MonTotalContribucionGubernamental");
            }

            if (_isPremios)
            {
                csvWriter.WriteField("Premios | Versión");
                csvWriter.WriteField("Premios | EntidadFederativa");
                csvWriter.WriteField("Premios | MontTotPago");
                csvWriter.WriteField("Premios | MontTotPagoGrav");
                csvWriter.WriteField("Premios | MontTotPagoExent");
            }

            if (_isEnajenacion)
            {
                csvWriter.WriteField("Enajenacion de Acciones | Versión");
                csvWriter.WriteField("Enajenacion de Acciones | ContratoIntermediacion");
                csvWriter.WriteField("Enajenacion de Acciones | Ganancia");
                csvWriter.WriteField("Enajenacion de Acciones | Perdida");

            }
            if (_isOperacionesconderivados)
            {
                csvWriter.WriteField("Operaciones con Derivados | Versión");
                csvWriter.WriteField("Operaciones con Derivados | MontGanAcum");
                csvWriter.WriteField("Operaciones con Derivados | MontPerdDed");
            }
            if (_isIntereses)
            {
                csvWriter.WriteField("Intereses | Versión");
                csvWriter.WriteField("Intereses | SistFinanciero");
                csvWriter.WriteField("Intereses | RetiroAORESRetInt");
                csvWriter.WriteField("Intereses | OperFinancDerivad");
                csvWriter.WriteField("Intereses | MontIntReal");
                csvWriter.WriteField("Intereses | MontIntNominal");
                csvWriter.WriteField("Intereses | Perdida");
            }

            if (_isInteresesHipotecarios)
            {
                csvWriter.WriteField("Intereses Hipotecarios | Versión");
                csvWriter.WriteField("Intereses Hipotecarios | CreditoDeInstFinanc");
                csvWriter.WriteField("Intereses Hipotecarios | SaldoInsoluto");
                csvWriter.WriteField("Intereses Hipotecarios | PropDeducDelCredit");
                csvWriter.WriteField("Intereses Hipotecarios | MontTotIntNominalesDev");
                csvWriter.WriteField("Intereses Hipotecarios | MontTotIntNominalesDevYPag");
                csvWriter.WriteField("Intereses Hipotecarios | MontTotIntRealPagDeduc");
                csvWriter.WriteField("Intereses Hipotecarios | NumContrato");
            }

            if (_isArrendamientoEnFideicomiso)
            {
                csvWriter.WriteField("Arrendamiento en Fideicomiso | Versión");
                csvWriter.WriteField("Arrendamiento en Fideicomiso | PagProvEfecPorFiduc");
                csvWriter.WriteField("Arrendamiento en Fideicomiso | RendimFideicom");
                csvWriter.WriteField("Arrendamiento en Fideicomiso | DeduccCorresp");
                csvWriter.WriteField("Arrendamiento en Fideicomiso | MontTotRet");
                csvWriter.WriteField("Arrendamiento en Fideicomiso | MontResFiscDistFibras");
                csvWriter.WriteField("Arrendamiento en Fideicomiso | MontOtrosConceptDistr");
                csvWriter.WriteField("Arrendamiento en Fideicomiso | DescrMontOtrosConceptDistr");
            }
            // Ends the header record so the first data row starts on its own line.
            csvWriter.NextRecord();
        }

        /// <summary>
        /// Sorts the rows, overwrites the file at _pathFull, and writes the header plus one record
        /// per row, logging progress as it goes. Every item needs a non-null Retencion, because the
        /// sort key and the cancellation-date lookup both read it without a null check. An
        /// exception here propagates to the catch in create.
        /// </summary>
        private void createBody()
        {
            int indexOfItems = 1;
            int totalItems = 0;
            int i = 0;
            int TOTALITEM = 0;

            // The count is used only in log messages; sorting does not change it.
            TOTALITEM = _body.Count();

            LoggerService.LogInfo($"Se iniciará  la escritura en el reporte retención: {TOTALITEM.ToString()}");
            LoggerService.LogInfo($"Se iniciará  la escritura en el reporte retención: {TOTALITEM.ToString()}", Common.src.Enum.TipoLog.LOG_INFO);

            // Sorts ascending by Retencion.Fecha; OrderBy is stable, so rows with equal dates keep
            // their input order.
            _body = _body.OrderBy(x => x.Retencion.Fecha).ToList();

            string path = this._pathFull;
            var configuration = new CsvHelper.Configuration.Configuration()
            {
                Delimiter = ",",
                Quote = '\"',
                Escape = '\\',
            };

            // append: false truncates any existing file, and Encoding.UTF8 makes the writer start
            // the file with a byte-order mark.
            using (var writer = new System.IO.StreamWriter(path, append: false, System.Text.Encoding.UTF8))
            using (var csv = new CsvWriter(writer))
            {
                csv.Configuration.Delimiter = ",";
                // The header is written first, inside the same using blocks, so it comes before
                // every data row.
                createHeader(csv);
            

            foreach (var item in _body)
            {
                // This value goes into the Fecha Certificación column:
                // FechaCancelacionUtil.verifcarFechaCancelacionToString applied to
                // FechaCertificacion.
                string FechaCancelacion = Common.src.Utilerias.FechaCancelacionUtil.verifcarFechaCancelacionToString(item.Retencion.FechaCertificacion);

                // Base fields, in header order. When a value is missing, ?. gives null and the
                // field is still written, so later columns do not shift.
                csv.WriteField(item.Retencion?.UUID);
                csv.WriteField(item?.Retencion.Movimiento);
                csv.WriteField(item.Retencion?.Estatus);
                csv.WriteField<DateTime?>(item.Retencion?.FechaEmision);
                csv.WriteField(item.Retencion?.LugarExpedicion);
                csv.WriteField(item.Retencion?.Folio);
                // The Clave Pago column holds CveRetenc after
                // CFDIUtil.convertClavePagoRetencionUtil, not the raw key.
                csv.WriteField(CFDIUtil.convertClavePagoRetencionUtil(item.Retencion?.CveRetenc));
                csv.WriteField(item.Retencion?.DescRetenc);
                csv.WriteField(item.Retencion?.RFC_Receptor);
                csv.WriteField(item.Retencion?.RazonSocialReceptor);
                csv.WriteField(item.Retencion?.Nacionalidad);
                csv.WriteField(item.Retencion?.Curp);
                csv.WriteField(item.Retencion?.RFC_Emisor);
                csv.WriteField(item.Retencion?.RazonSocialEmisor);
                csv.WriteField(FechaCancelacion);
                csv.WriteField(item.Retencion?.PacCertificador);
                // A constant type label, the same on every row.
                csv.WriteField("Retención");
                csv.WriteField<double?>(item.Retencion?.Total);
                csv.WriteField<double?>(item.Retencion?.MontoTotalGravado);
                csv.WriteField<double?>(item.Retencion?.MontoTotalExento);
                csv.WriteField<double?>(item.Retencion?.MontoTotalRetenido);
                csv.WriteField<double?>(item.Retencion?.UtilidadBimestral);
                csv.WriteField<double?>(item.Retencion?.ISRCorrespondiente);
                // Example: the field holds the converted MesIni, then " | ", the converted MesFin,
                // then " | ", then Ejercicio. A null Ejercicio leaves the text ending in " | ",
                // because concatenation treats null as empty.
                csv.WriteField(CFDIUtil.convertMesesUtil(item.Retencion?.MesIni) + " | " + CFDIUtil.convertMesesUtil(item.Retencion?.MesFin) + " | " + item.Retencion?.Ejercicio);
                csv.WriteField(item?.Retencion?.FechaCancelacion);
                // Each complement block runs under the same flag as its header block. When an item
                // lacks that complement, the ?. chain yields null and the fields are still
                // written, so the row stays aligned with the header.
                if (_isDividendos)
                {
                    csv.WriteField(item?.Retencion?.Dividendos?.Version);
                    csv.WriteField(CFDIUtil.convertClaveTipoDividendoUtilidadDistribUtil(item?.Retencion?.Dividendos?.CveTipDivOUtil));
                    csv.WriteField(item?.Retencion?.Dividendos?.TipoSocDistrDiv);
                    csv.WriteField<double?>(item?.Retencion?.Dividendos?.MontDivAcumNal);
                    csv.WriteField<double?>(item?.Retencion?.Dividendos?.MontISRAcredNal);
                    csv.WriteField<double?>(item?.Retencion?.Dividendos?.MontDivAcumExt);
                    csv.WriteField<double?>(item?.Retencion?.Dividendos?.MontISRAcredRetMexico);
                    csv.WriteField<double?>(item?.Retencion?.Dividendos?.MontISRAcredRetExtranjero);
                    csv.WriteField<double?>(item?.Retencion?.Dividendos?.MontRetExtDivExt);
                    csv.WriteField<double?>(item?.Retencion?.Dividendos?.ProporcionRem);
                }

                if (_serviciosPlataformasTecnologicas)
                {
                    csv.WriteField(item.Retencion?.ServiciosPlataformasTecnologicas?.Version);
                    csv.WriteField(CFDIUtil.convertPeriodicidalInformacionGlobalUtil(item.Retencion?.ServiciosPlataformasTecnologicas?.Periodicidad));
                    csv.WriteField(item.Retencion?.ServiciosPlataformasTecnologicas?.NumServ);
                    csv.WriteField<double?>(item.Retencion?.ServiciosPlataformasTecnologicas?.MonTotServSIVA);
                    csv.WriteField<double?>(item.Retencion?.ServiciosPlataformasTecnologicas?.TotalIVATrasladado);
                    csv.WriteField<double?>(item.Retencion?.ServiciosPlataformasTecnologicas?.TotalIVARetenido);
                    csv.WriteField<double?>(item.Retencion?.ServiciosPlataformasTecnologicas?.TotalISRRetenido);
                    csv.WriteField<double?>(item.Retencion?.ServiciosPlataformasTecnologicas?.DifIVAEntregadoPrestServ);
                    csv.WriteField<double?>(item.Retencion?.ServiciosPlataformasTecnologicas?.MonTotalporUsoPlataforma);
                    csv.WriteField<double?>(item.Retencion?.ServiciosPlataformasTecnologicas?.MonTotalContribucionGubernamental);
                }

                if (_isPremios)
                {
                    csv.WriteField(item?.Retencion?.Premios?.Version);
                    csv.WriteField(item?.Retencion?.Premios?.EntidadFederativa);
                    csv.WriteField<double?>(item?.Retencion?.Premios?.MontTotPago);
                    csv.WriteField<double?>(item?.Retencion?.Premios?.MontTotPagoGrav);
                    csv.WriteField<double?>(item?.Retencion?.Premios?.MontTotPagoExent);
                }

                if (_isEnajenacion)
                {
                    csv.WriteField(item?.Retencion?.Enajenacion?.Version);
                    csv.WriteField(item?.Retencion?.Enajenacion?.ContratoIntermediacion);
                    csv.WriteField<double?>(item?.Retencion?.Enajenacion?.Ganancia);
                    csv.WriteField<double?>(item?.Retencion?.Enajenacion?.Perdida);
                }
                if(_isOperacionesconderivados)
                {
                    csv.WriteField(item?.Retencion?.OperacionesConDerivados?.Version);
                    csv.WriteField<double?>(item?.Retencion?.OperacionesConDerivados?.MontGanAcum);
                    csv.WriteField<double?>(item?.Retencion?.OperacionesConDerivados?.MontPerdDed);
                }
                if (_isIntereses)
                {
                    csv.WriteField(item?.Retencion?.Intereses?.Version);
                    csv.WriteField(item?.Retencion?.Intereses?.SistFinanciero);
                    csv.WriteField(item?.Retencion?.Intereses?.RetiroAORESRetInt);
                    csv.WriteField(item?.Retencion?.Intereses?.OperFinancDerivad);
                    csv.WriteField<double?>(item?.Retencion?.Intereses?.MontIntReal);
                    csv.WriteField<double?>(item?.Retencion?.Intereses?.MontIntNominal);
                    csv.WriteField<double?>(item?.Retencion?.Intereses?.Perdida);
                }

                if (_isInteresesHipotecarios)
                {
                    csv.WriteField(item?.Retencion?.InteresesHipotecarios?.Version);
                    csv.WriteField(item?.Retencion?.InteresesHipotecarios?.CreditoDeInstFinanc);
                    csv.WriteField<double?>(item?.Retencion?.InteresesHipotecarios?.SaldoInsoluto);
                    csv.WriteField<double?>(item?.Retencion?.InteresesHipotecarios?.PropDeducDelCredit);
                    csv.WriteField<double?>(item?.Retencion?.InteresesHipotecarios?.MontTotIntNominalesDev);
                    csv.WriteField<double?>(item?.Retencion?.InteresesHipotecarios?.MontTotIntNominalesDevYPag);
                    csv.WriteField<double?>(item?.Retencion?.InteresesHipotecarios?.MontTotIntRealPagDeduc);
                    csv.WriteField(item?.Retencion?.InteresesHipotecarios?.NumContrato);
                }

                if (_isArrendamientoEnFideicomiso)
                {
                    csv.WriteField(item?.Retencion?.ArrendamientoEnFideicomiso?.Version);
                    csv.WriteField<double?>(item?.Retencion?.ArrendamientoEnFideicomiso?.PagProvEfecPorFiduc);
                    csv.WriteField<double?>(item?.Retencion?.ArrendamientoEnFideicomiso?.RendimFideicom);
                    csv.WriteField<double?>(item?.Retencion?.ArrendamientoEnFideicomiso?.DeduccCorresp);
                    csv.WriteField<double?>(item?.Retencion?.ArrendamientoEnFideicomiso?.MontTotRet);
                    csv.WriteField<double?>(item?.Retencion?.ArrendamientoEnFideicomiso?.MontResFiscDistFibras);
                    csv.WriteField<double?>(item?.Retencion?.ArrendamientoEnFideicomiso?.MontOtrosConceptDistr);
                    csv.WriteField(item?.Retencion?.ArrendamientoEnFideicomiso?.DescrMontOtrosConceptDistr);
                }

                csv.WriteField("");
                csv.WriteField("");

                // Progress log. totalItems is checked before it is incremented, so the first
                // message fires at i = 51. totalItems then restarts at 0 and is incremented to 1,
                // and later messages follow at i = 101, 151 and so on, each showing items done
                // against TOTALITEM.
                if (totalItems > 50)
                {
                    LoggerService.LogInfo("total: " + i +" - "+ TOTALITEM);
                    LoggerService.LogInfo("total: " + i + " - " + TOTALITEM, Common.src.Enum.TipoLog.LOG_INFO);
                    totalItems = 0;
                }

                totalItems++;
                    i++;
                // NextRecord ends the row; without it, the next item's fields would be appended to
                // the same line.
                csv.NextRecord();
                indexOfItems++;
            }

                // Pushes the buffered text to the file before the writers are disposed at the end
                // of the using blocks.
                writer.Flush();
            }
            
        }

        /// <summary>
        /// Writes nothing: create already produced the file at the builder's PathFull, and the path
        /// given here is only logged. Returns this for chaining.
        /// </summary>
        public IReporter save(string path)
        {
            try
            {
                LoggerService.LogInfo("Guardando el reporte: " + path);
            }
            catch (Exception e)
            {
                LoggerService.LogError("Error en guardar el reporte Completo especializado 3 | " + e.Message);
            }
            return this;
        }
        #endregion



        /// <summary>
        /// Returns true when at least one item has a Dividendos complement; a null or empty list
        /// gives false. Each item must have a non-null Retencion, since the predicate reads it
        /// directly. Example: three items with Dividendos on only one give a count of 1 and true.
        /// </summary>
        public static bool IsDividendos(List<ParametrosRetencionReporte> lista)
        {
            bool result = false;
            if (lista != null)
            {
                var totalDiv = lista.Where(x => x.Retencion.Dividendos != null).Count();

                if (totalDiv > 0)
                {
                    result = true;
                }
            }


            return result;
        }

        /// <summary>
        /// Drops the row list, waits for pending finalizers and forces a generation-2 collection,
        /// which blocks the calling thread. Afterwards _body is null, so createBody must not run
        /// again until create assigns a new list.
        /// </summary>
        public void Dispose()
        {
            _body.ToList().Clear();
            _body = null;
            GC.WaitForPendingFinalizers();
            GC.Collect(2);
        }
    }
}
