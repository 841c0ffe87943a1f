/*
 * Writes a CSV payroll report for version 1.2 receipts, with one row per receipt. Each row holds
 * the receipt's fixed fields and then dynamic columns for perceptions, other payments, deductions
 * and disabilities. create copies the inputs from the builder and at once calls createBody.
 * createBody fills any empty header list from the receipts, records the column counts, opens the
 * target file, writes the header row and then every receipt row. Four helper methods write each
 * row's dynamic part in the same section order that createHeader emits, each ending with its
 * section total, followed by the net. save only logs, because the file is already complete when
 * create returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Nomina._1_2;
using Common.src.Model.Nomina._1_2.Reportes;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using CsvHelper;
using Reporteador.src.Nomina;
using Reporteador.src.Parametros;
using Reporteador.src.Utils;

namespace Reporteador.src.IO.Nomina.V1._2.CSV
{
    /// <summary>
    /// The instance keeps all per-report state in fields, and create overwrites every one of them,
    /// so a second create call replaces the previous report's data.
    /// </summary>
    public class ReporteNominaCSV_V12_Todas : IReporteNomina
    {
        /// <summary>
        /// Receipts to report. They are enumerated for the logged count, possibly again for header
        /// discovery, and once more to write rows; each yielded receipt is cleared after its row is
        /// written.
        /// </summary>
        private IEnumerable<ParametrosReporteNomina> _body;

        /// <summary>
        /// Number of perception headers, set in createBody after header discovery. bodyPercepciones
        /// uses it to write two zeros per header for receipts with no perception items, so later
        /// columns stay aligned.
        /// </summary>
        private int countMaxPercepciones;
        /// <summary>
        /// Number of other-payment headers; used to write one zero per header when a receipt has no
        /// other payments.
        /// </summary>
        private int countMaxOtrosPagos;
        /// <summary>
        /// Number of deduction headers; used to write one zero per header when a receipt has no
        /// deductions.
        /// </summary>
        private int countMaxDeducciones;
        /// <summary>
        /// Number of disability headers; used to write one zero per header when a receipt has no
        /// disabilities.
        /// </summary>
        private int countMaxIncapacidades;
        /// <summary>
        /// Selects whether perceptions and deductions are labelled and matched by their internal
        /// Clave (CLAVE_INTERNA) or by their type code; other payments and disabilities ignore it.
        /// </summary>
        private TipoclaveNomina _tipoclaveNomina;
        /// <summary>
        /// Output file path taken from the builder. createBody writes here, not to the path later
        /// given to save.
        /// </summary>
        private string _pathFull;

        /// <summary>
        /// The four header lists must be non-null, because createBody calls Count() on each one. An
        /// empty list is replaced there by one derived from the receipts.
        /// </summary>
        public List<PercepcionReporteModel> PercepcionesEncabezados { get; set; }
        public List<string> PercepcionesEncabezadosString { get; set; }
        public List<DeduccionModel> DeduccionesEncabezados { get; set; }
        public List<OtroPagoModel> OtrosPagosEncabezados { get; set; }
        public List<IncapacidadModel> IncapacidadesEncabezados { get; set; }

        /// <summary>
        /// Generates the whole file synchronously before returning, so any error in writing
        /// surfaces from this call. It returns this instance so save can be chained afterwards.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            _body = body.ParametrosReporteNomina;
            _pathFull = body.PathFull;
            PercepcionesEncabezados = body.PercepcionesEncabezados12;
            PercepcionesEncabezadosString = body.PercepcionesEncabezados12String;
            DeduccionesEncabezados = body.DeduccionesEncabezados12;
            OtrosPagosEncabezados = body.OtrosPagosEncabezados12;
            IncapacidadesEncabezados = body.IncapacidadesEncabezados12;

            _tipoclaveNomina = body.TipoclaveNomina;

            LoggerService.LogInfo("Iniciando el reporte nomina 1.2 Versión todas");
            // Header lists are assigned before this call because createBody may replace the empty
            // ones and then sizes every row from them.
            createBody();

            return this;
        }

        /// <summary>
        /// Emits the single header row. The column sequence here must stay in step with the values
        /// written per receipt in createBody and the body helpers; a column added or moved in only
        /// one place shifts every following value under the wrong heading.
        /// </summary>
        private void createHeader(CsvWriter csvWriter)
        {
            csvWriter.WriteField("N°");
            csvWriter.WriteField("UUID");
            csvWriter.WriteField("Fecha Emisión");
            csvWriter.WriteField("Fecha Timbrado");
            csvWriter.WriteField("Movimiento");
            csvWriter.WriteField("Versión");

            csvWriter.WriteField("RFC Receptor");
            csvWriter.WriteField("Razón Social Receptor");

            csvWriter.WriteField("RFC Emisor");
            csvWriter.WriteField("Razón Social Emisor");
            csvWriter.WriteField("Régimen Fiscal");

            csvWriter.WriteField("PACCertificador");
            csvWriter.WriteField("Estatus");
            csvWriter.WriteField("Tipo de Comprobante");
            csvWriter.WriteField("Serie");
            csvWriter.WriteField("Folio");
            csvWriter.WriteField("Lugar Expedición");
            csvWriter.WriteField("Método de Pago");
            csvWriter.WriteField("Forma de Pago");
            csvWriter.WriteField("Condiciones de Pago");
            csvWriter.WriteField("Tipo de Cambio");
            csvWriter.WriteField("Moneda");
            csvWriter.WriteField("Uso CFDI");

           
            //Nomina
            csvWriter.WriteField("Tipo Nómina");
            csvWriter.WriteField("Fecha de Pago");
            csvWriter.WriteField("Fecha Inicial de Pago");
            csvWriter.WriteField("Fecha Final de Pago");
            csvWriter.WriteField("Número de Días Pagados");
            //Totales
            csvWriter.WriteField("Total de Percepciones");
            csvWriter.WriteField("Total de Deducciones");
            csvWriter.WriteField("Total de Otros Pagos");

            //Emisor
            csvWriter.WriteField("Origen Recurso (Emisor EntidadSNCF)");
            csvWriter.WriteField("Curp (Emisor Nom)");
            csvWriter.WriteField("Registro Patronal (Emisor Nom)");
            csvWriter.WriteField("RFC Patron Origen (Emisor Nom)");

            //Receptor
            csvWriter.WriteField("Curp (Receptor Nom)");
            csvWriter.WriteField("NumSeguridadSocial (Receptor Nom)");
            csvWriter.WriteField("FechaInicioRelLaboral (Receptor Nom)");
            csvWriter.WriteField("Antigüedad (Receptor Nom)");
            csvWriter.WriteField("TipoContrato (Receptor Nom)");
            csvWriter.WriteField("Sindicalizado (Receptor Nom)");
            csvWriter.WriteField("TipoJornada (Receptor Nom)");
            csvWriter.WriteField("TipoRegimen (Receptor Nom)");
            csvWriter.WriteField("NumEmpleado (Receptor Nom)");
            csvWriter.WriteField("Departamento (Receptor Nom)");
            csvWriter.WriteField("Puesto (Receptor Nom)");
            csvWriter.WriteField("RiesgoPuesto (Receptor Nom)");
            csvWriter.WriteField("PeriodicidadPago (Receptor Nom)");
            csvWriter.WriteField("Banco (Receptor Nom)");
            csvWriter.WriteField("CuentaBancaria (Receptor Nom)");
            csvWriter.WriteField("SalarioBaseCotApor (Receptor Nom)");
            csvWriter.WriteField("SalarioDiarioIntegrado (Receptor Nom)");
            csvWriter.WriteField("ClaveEntFed (Receptor Nom)");

            //Percepciones-------------------------
            foreach (var itemPrecep in PercepcionesEncabezados)
            {
                // Each perception header yields two columns, gravado then exento, matching the
                // pair that bodyPercepciones writes. For example, a header with Clave P01 and
                // Concepto Sueldo under CLAVE_INTERNA gives "P01 - Sueldo |  Gravado" and "P01 -
                // Sueldo | Exento".
                if (_tipoclaveNomina == TipoclaveNomina.CLAVE_INTERNA)
                {
                    //ENCABEZADO TIPOPERCEPCIÓN - CONCEPTO
                    csvWriter.WriteField(itemPrecep.Clave + " - " + itemPrecep.Concepto + " |  Gravado");
                    csvWriter.WriteField(itemPrecep.Clave + " - " + itemPrecep.Concepto + " | Exento");
                }
                else
                {
                    //ENCABEZADO TIPOPERCEPCIÓN - CONCEPTO
                    csvWriter.WriteField(itemPrecep.TipoPercepcion + " - " + itemPrecep.Concepto + " |  Gravado");
                    csvWriter.WriteField(itemPrecep.TipoPercepcion + " - " + itemPrecep.Concepto + " | Exento");
                }

            }
            //Total Percepciones
            csvWriter.WriteField("PERCEPCIÓNES");
            //Otros Pagos
            foreach (var itemOtrosPagos in OtrosPagosEncabezados)
            {
                //ENCABEZADO TIPOOTROPAGO - CONCEPTO
                csvWriter.WriteField(itemOtrosPagos.TipoOtroPago + " - " + itemOtrosPagos.Concepto);
            }
            //Total Otros Pagos
            csvWriter.WriteField("OTROS PAGOS");

            //DEDUCCIONES
            foreach (var itemDeduccion in DeduccionesEncabezados)
            {
                // One column per deduction, labelled by Clave or by TipoDeduccion under the same
                // rule as perceptions, so the label follows the key that bodyDeducciones matches
                // on.
                if (_tipoclaveNomina == TipoclaveNomina.CLAVE_INTERNA)
                {
                    //ENCABEZADO TIPODEDUCCION - CONCEPTO
                   csvWriter.WriteField(itemDeduccion.Clave + " - " + itemDeduccion.Concepto);
                }
                else
                {
                    //ENCABEZADO TIPODEDUCCION - CONCEPTO
                    csvWriter.WriteField(itemDeduccion.TipoDeduccion + " - " + itemDeduccion.Concepto);
                }

            }
            //Total Deducciones
            csvWriter.WriteField("DEDUCCIONES");

            //INCAPACIDAD
            foreach (var itemIncapacidad in IncapacidadesEncabezados)
            {
                // The label includes DiasIncapacidad, but bodyIncapacidad matches only on
                // TipoIncapacidad. Two headers with the same type and different days therefore
                // each receive the same summed amount.
                csvWriter.WriteField(itemIncapacidad.TipoIncapacidad +
                    " -  Días de Incapacidad:  " +
                    itemIncapacidad.DiasIncapacidad);

            }
            //Total Incapacidades
            csvWriter.WriteField("INCAPACIDADES");
            //Total Nomina
            csvWriter.WriteField("NETO");

            // Closes the header record, so the first receipt row starts on a new line.
            csvWriter.NextRecord();
        }

        /// <summary>
        /// Resolves the header lists, opens the file, writes the header and then one row per
        /// receipt, each row built from fixed fields and the four section helpers.
        /// </summary>
        private void createBody()
        {
            // i counts rows since the last progress message and warn counts all rows written; both
            // affect logging only.
            int i = 0;
            int warn = 0;
            int count;

            // This Count() enumerates _body once just to obtain the figure that is logged.
            count = _body.Count();
            LoggerService.LogInfo("Se iniciará  la escritura en el reporte nómina todas total: " + count.ToString());

            //Si está vacía realizar una búsqueda en los registros
            if (PercepcionesEncabezados.Count() == 0)
                PercepcionesEncabezados = ReporteNomina12Util.getListEncabezadoPercepcionGroupBy(_body, _tipoclaveNomina);

            // Each list is checked on its own, so supplied headers for one section can coexist
            // with derived headers for another. Other payments and disabilities are derived
            // without the key mode.
            if (OtrosPagosEncabezados.Count() == 0)
                OtrosPagosEncabezados = ReporteNomina12Util.getListEncabezadoOtrosPagosGroupBy(_body);

            if (DeduccionesEncabezados.Count() == 0)
                DeduccionesEncabezados = ReporteNomina12Util.getListEncabezadoDeduccionGroupBy(_body, _tipoclaveNomina);

            if (IncapacidadesEncabezados.Count() == 0)
                IncapacidadesEncabezados = ReporteNomina12Util.getListEncabezadoIncapacidadesGroupBy(_body);

          
            // Counts are taken after discovery, so padding uses the final number of header
            // columns. If no receipt has a section and no headers were supplied, the count is 0
            // and that section adds only its total column.
            countMaxPercepciones = PercepcionesEncabezados.Count();
            countMaxOtrosPagos = OtrosPagosEncabezados.Count();
            countMaxDeducciones = DeduccionesEncabezados.Count();
            countMaxIncapacidades = IncapacidadesEncabezados.Count();

            string path = _pathFull;

            // false overwrites any existing file, and Encoding.UTF8 makes StreamWriter start the
            // file with a byte order mark. Both writers are disposed when the block ends, even if
            // a row throws, so a failure leaves a partly written file.
            using (var streamWriter = new StreamWriter(path, false, Encoding.UTF8))
            {
                using (var csvWriter = new CsvWriter(streamWriter))
                {
                    // Fields are comma-separated; CsvHelper quotes any value that itself contains
                    // a comma, so names and concepts with commas stay in one column.
                    csvWriter.Configuration.Delimiter = ",";

                    createHeader(csvWriter);

                    //N°
                    int id = 1;
                    // Every receipt needs Comprobante, its TimbreFiscal and Nomina12 to be
                    // present, since those are dereferenced without null checks. Elsewhere the
                    // null-conditional operators leave a field empty when a part is missing.
                    foreach (var comprobante in _body)
                    {
                        // 1-based row number written under "N°"; it counts rows written and does
                        // not come from any receipt field.
                        csvWriter.WriteField(id.ToString());
                        csvWriter.WriteField(comprobante.Comprobante.UUID);
                        csvWriter.WriteField(DatetimeUtils.dateFormatMXNullToDateTime(comprobante.Comprobante.Fecha));
                        csvWriter.WriteField(DatetimeUtils.dateFormatMX(comprobante.Comprobante.TimbreFiscal.FechaTimbrado));
                        csvWriter.WriteField(comprobante?.Comprobante.Movimiento);
                        csvWriter.WriteField(comprobante?.Comprobante.Version);
                        csvWriter.WriteField(comprobante?.Comprobante.Receptor?.RFC);
                        csvWriter.WriteField(comprobante?.Comprobante.Receptor?.Nombre);
                        csvWriter.WriteField(comprobante?.Comprobante.Emisor?.RFC);
                        csvWriter.WriteField(comprobante?.Comprobante.Emisor?.Nombre);
                        // Catalog codes (régimen fiscal, comprobante type, método and forma de
                        // pago, moneda, uso CFDI) pass through CFDIUtil converters instead of
                        // being written as raw codes.
                        csvWriter.WriteField(CFDIUtil.convertRegimenFiscalUtil(comprobante.Comprobante.Emisor?.RegimenFiscal));
                        csvWriter.WriteField(comprobante?.Comprobante?.PacCertificador);
                        csvWriter.WriteField(comprobante.Comprobante?.Status); //Estatus
                        csvWriter.WriteField(CFDIUtil.convertTipoComprobante(comprobante.Comprobante.TipoComprobante));
                        csvWriter.WriteField(comprobante?.Comprobante.Serie);
                        csvWriter.WriteField(comprobante?.Comprobante.Folio);
                        csvWriter.WriteField(comprobante?.Comprobante.LugarExpedicion);
                        csvWriter.WriteField(CFDIUtil.convertMetodoPago(comprobante?.Comprobante?.MetodoPago));
                        csvWriter.WriteField(CFDIUtil.convertFormaPagoUtil(comprobante?.Comprobante?.FormaPago));
                        csvWriter.WriteField(comprobante?.Comprobante?.CondicionesPago);
                        csvWriter.WriteField(comprobante?.Comprobante?.TipoCambio);
                        csvWriter.WriteField(CFDIUtil.convertMoneda(comprobante?.Comprobante?.Moneda));
                        csvWriter.WriteField(CFDIUtil.convertUsoCFDIUtil(comprobante?.Comprobante?.UsoCFDI));
                     
                        //Nomina
                        csvWriter.WriteField(CFDIUtil.convertTipoNomina(comprobante.Nomina12?.TipoNomina));
                        csvWriter.WriteField(comprobante.Nomina12?.FechaPago);
                        csvWriter.WriteField(comprobante.Nomina12?.FechaInicialPago);
                        csvWriter.WriteField(comprobante.Nomina12?.FechaFinalPago);
                        csvWriter.WriteField(comprobante.Nomina12?.NumeroDiasPagados);
                        //Totales
                        csvWriter.WriteField(comprobante.Nomina12?.TotalPercepciones);
                        csvWriter.WriteField(comprobante.Nomina12?.TotalDeducciones);
                        csvWriter.WriteField(comprobante.Nomina12?.TotalOtrosPagos);
                        //Emisor
                        csvWriter.WriteField(comprobante.Nomina12?.Emisor?.EntidadSNCFModel?.OrigenRecurso);
                        csvWriter.WriteField(comprobante.Nomina12?.Emisor?.Curp);
                        csvWriter.WriteField(comprobante.Nomina12?.Emisor?.RegistroPatronal);
                        csvWriter.WriteField(comprobante.Nomina12?.Emisor?.RFCPatronOrigen);
                       
                        //Receptor
                        csvWriter.WriteField(comprobante.Nomina12?.Receptor?.CURP);
                        csvWriter.WriteField(comprobante.Nomina12?.Receptor?.NumeroSeguridadSocial);
                        csvWriter.WriteField(comprobante.Nomina12?.Receptor?.FechaInicioRelacionLaboral);
                        csvWriter.WriteField(comprobante.Nomina12?.Receptor?.Antiguedad);
                        // Contract, jornada, régimen, riesgo and periodicidad codes from the
                        // payroll receptor also go through CFDIUtil converters; the remaining
                        // receptor values are written as stored.
                        csvWriter.WriteField(CFDIUtil.convertTipoContratoUtil(comprobante.Nomina12?.Receptor?.TipoContracto));
                        csvWriter.WriteField(comprobante.Nomina12?.Receptor?.Sindicalizado);
                        csvWriter.WriteField(CFDIUtil.convertTipoJornadaUtil(comprobante.Nomina12?.Receptor?.TipoJornada));
                        csvWriter.WriteField(CFDIUtil.convertTipoRegimenUtil(comprobante.Nomina12?.Receptor?.TipoRegimen));
                        csvWriter.WriteField(comprobante.Nomina12?.Receptor?.NumeroEmpleado);
                        csvWriter.WriteField(comprobante.Nomina12?.Receptor?.Departamento);
                        csvWriter.WriteField(comprobante.Nomina12?.Receptor?.Puesto);
                        csvWriter.WriteField(CFDIUtil.convertRiesgoPuestoUtil(comprobante.Nomina12?.Receptor?.RiesgoPuesto));
                        csvWriter.WriteField(CFDIUtil.convertPeriodicidadPagoUtil(comprobante.Nomina12?.Receptor?.PeriodicidadPago));
                        csvWriter.WriteField(comprobante.Nomina12?.Receptor?.Banco);
                        csvWriter.WriteField(comprobante.Nomina12?.Receptor?.CuentaBancario);
                        csvWriter.WriteField(comprobante.Nomina12?.Receptor?.SalarioBaseCoutaAportacion);
                        csvWriter.WriteField(comprobante.Nomina12?.Receptor?.SalarioDiarioIntegrado);
                        csvWriter.WriteField(comprobante.Nomina12?.Receptor?.ClaveEntidadFederativa);

                        // The four section helpers run in the header's section order. Each one
                        // appends its per-header values and then the total passed in;
                        // TotalIncapacidades fills the INCAPACIDADES column.
                        bodyPercepciones(comprobante.Nomina12.Percepciones, csvWriter, comprobante.Nomina12.TotalPercepciones);
                        
                        bodyOtrosPagos(comprobante.Nomina12.OtrosPagos, csvWriter, comprobante.Nomina12.TotalOtrosPagos);
                        bodyDeducciones(comprobante.Nomina12.Deducciones, csvWriter, comprobante.Nomina12.TotalDeducciones);
                        bodyIncapacidad(comprobante.Nomina12.Incapacidades, csvWriter, comprobante.Nomina12.TotalIncapacidades);

                        // Net total under NETO is the last field of the row.
                        csvWriter.WriteField(comprobante.Nomina12.TotalNomina);

                        id++;

                        // i is tested before it is incremented, so the first message appears on
                        // the 52nd row and reports 51 rows done. After that a message appears
                        // every 51 rows; for example, the 103rd row reports 102.
                        if (i > 50)
                        {
                            LoggerService.LogInfo("Generando el reporte nómina 12 todas: " + warn.ToString() + " - " + count.ToString());
                            i = 0;
                        };
                        // Clears the receipt's two payloads once its row is written, releasing
                        // them while the loop continues. Any later pass over the same objects
                        // finds both properties null.
                        comprobante.Nomina12 = null; comprobante.Comprobante = null;

                        i++; warn++;
                        // The record ends only after all section columns and NETO have been
                        // written for this receipt.
                        csvWriter.NextRecord();
                    }

                    streamWriter.Flush();
                }
            }
        }

        /// <summary>
        /// Writes a gravado column and an exento column for each perception header, then the total.
        /// Every receipt item whose key equals the header key counts toward that header. For
        /// example, two matching items with gravado 100 and 50 write 150.
        /// </summary>
        private int bodyPercepciones(PercepcionesModel per, CsvWriter csvWriter, double TotalPercepciones)
        {
            int count = 0;
            // Holds the summed gravado and exento for the current header. It is reset after each
            // header so that one header's match cannot carry into the next.
            PercepcionReporteModel? percepcionReporteTemp = null;

            try
            {
                // A missing perceptions block becomes an empty list and takes the zero-padding
                // branch. Only sums are read from the list, so the order that PLINQ returns does
                // not affect which items are counted.
                List<PercepcionReporteModel> list = per?.PercepcionesReporte.AsParallel().ToList() ?? new List<PercepcionReporteModel>();
                if (list != null)
                {
                    int? countPercepciones = list?.Count();
                    // A receipt with items writes exactly one gravado/exento pair per header,
                    // matched or not. An item whose key matches no header lands in no column,
                    // though it still counts in TotalPercepciones.
                    if (countPercepciones > 0)
                    {
                        //Se convierte el valor a entero para saber despues si se agrego algún concepto adicional
                        count = countPercepciones.Value;

                        foreach (var percepcion in PercepcionesEncabezados)
                        {
                            if (_tipoclaveNomina == TipoclaveNomina.CLAVE_INTERNA)
                            {
                                // GroupBy on a constant puts every match in one group, so Select
                                // yields at most one summed element. This result is assigned even
                                // when nothing matched: FirstOrDefault then gives the default
                                // PercepcionReporteModel, HasValue is true, and its default
                                // amounts are written.
                                percepcionReporteTemp = list.Where(cost => cost.Clave.Equals(percepcion.Clave))
                                    .GroupBy(cost => 1)
                                    .Select(g => new PercepcionReporteModel()
                                    {
                                        ImporteExento = g.Sum(x => x.ImporteExento),
                                        ImporteGravado = g.Sum(x => x.ImporteGravado),
                                    }).FirstOrDefault();

                            }
                            else
                            {
                                // This is a prefix match, not equality. For example, items typed
                                // "01" with gravado 100 and "019" with gravado 40 both count
                                // toward header "01", which writes 140.
                                var resultPercep = list.Where(cost => cost.TipoPercepcion.StartsWith(percepcion.TipoPercepcion))
                                   .GroupBy(cost => 1)
                                   .Select(g => new PercepcionReporteModel()
                                   {
                                       ImporteExento = g.Sum(x => x.ImporteExento),
                                       ImporteGravado = g.Sum(x => x.ImporteGravado),
                                   });

                                // Only a non-empty result is kept. When nothing matches,
                                // percepcionReporteTemp stays null and both columns get 0.0.
                                if (resultPercep.Count() != 0)
                                    percepcionReporteTemp = resultPercep.FirstOrDefault();
                            }


                            double? gravado = 0.0d;
                            double? exento = 0.0d;

                            //Validar si hay valores
                            if (percepcionReporteTemp.HasValue)
                            {
                                exento = percepcionReporteTemp?.ImporteExento;
                                gravado = percepcionReporteTemp?.ImporteGravado;

                            }

                            // Gravado is written before exento, in the same order as the two
                            // header labels.
                            csvWriter.WriteField(gravado);
                            csvWriter.WriteField(exento);
                            percepcionReporteTemp = null;
                        }

                    }
                    else
                    {
                        // A receipt with no perception items writes two zeros per header. When
                        // countMaxPercepciones is 0 nothing is padded, matching a header that has
                        // no perception columns.
                        if (countMaxPercepciones != 0)
                        {
                            //Asignar los campos vacios en el reporte
                            for (int i = 0; i < countMaxPercepciones; i++)
                            {
                                csvWriter.WriteField(0);
                                csvWriter.WriteField(0);
                            }
                        }
                    }
                    //Agrega Total de Percepciones
                    csvWriter.WriteField(TotalPercepciones);


                    // Drops only the local references; the receipt keeps its data until createBody
                    // clears it after the row.
                    list = null;
                    per = null;
                }
            }
            catch (Exception ex)
            {
                // Exceptions propagate unchanged to createBody, whose using blocks still close the
                // file.
                throw;
            }

            // Returns 0 on every path; createBody does not read the result.
            return 0;
        }
        /// <summary>
        /// Writes one amount per other-payment header, then TotalOtrosPagos. Matching always uses a
        /// TipoOtroPago prefix, whatever _tipoclaveNomina is, in line with the header label built
        /// from TipoOtroPago. For example, items "002" with 50 and "0021" with 10 under header
        /// "002" write 60.
        /// </summary>
        private int bodyOtrosPagos(IEnumerable<OtroPagoModel> OtrosPagos, CsvWriter csvWriter, double TotalOtrosPagos)
        {
            //Se almacena en una variable en local
            OtroPagoModel otroPagoReporteTemp = null;

            try
            {
                //Se realiza una conversión a lista
                List<OtroPagoModel> list = OtrosPagos?.ToList() ?? new List<OtroPagoModel>();

                if (list != null)
                {
                    int? countOtrosPagos = list?.Count();

                    // With items present, every header gets a value, 0.0 where nothing matches;
                    // with none, every header gets a zero, so the column count is the same either
                    // way.
                    if (countOtrosPagos > 0)
                    {
                        //Se validad por cada concepto que el XML añada
                        foreach (var itemOtroPago in OtrosPagosEncabezados)
                        {
                            //Comparar la lista con el encabezado
                            var resultFinal = list.Where(cost => cost.TipoOtroPago.StartsWith(itemOtroPago.TipoOtroPago))
                                    .GroupBy(cost => 1)
                                    .Select(g => new OtroPagoModel()
                                    {
                                        Importe = g.Sum(x => x.Importe),
                                    });

                            // The sum is kept only on a match. otroPagoReporteTemp is cleared
                            // after each header, so a previous header's sum is never reused.
                            if (resultFinal.Count() != 0)
                                otroPagoReporteTemp = resultFinal.FirstOrDefault();

                            double importeOtroPago = 0.0d;

                            if (otroPagoReporteTemp != null)
                            {
                                importeOtroPago = otroPagoReporteTemp.Importe;
                            }

                            //Se agrega la línea
                            csvWriter.WriteField(importeOtroPago);
                            otroPagoReporteTemp = null;
                        }

                    }
                    else
                    {
                        // When countMaxOtrosPagos is 0 there are no header columns to pad, and
                        // only the total is written.
                        if (countMaxOtrosPagos != 0)
                        {
                            //Asignar los campos vacios en el reporte
                            for (int i = 0; i < countMaxOtrosPagos; i++)
                            {
                                csvWriter.WriteField(0);
                            }
                        }
                    }

                }

                //Agrega Total de Otros Pagos
                csvWriter.WriteField(TotalOtrosPagos);
                list = null;
            }
            catch (Exception ex)
            {
                // Rethrown as is; the caller's using blocks close the file.
                throw;
            }

            return 0;
        }

        /// <summary>
        /// Writes one amount per deduction header, then TotalDeducciones. Matching uses the exact
        /// Clave in internal-key mode and a TipoDeduccion prefix otherwise, the same keys the
        /// header labels use.
        /// </summary>
        private int bodyDeducciones(DeduccionesModel ded, CsvWriter csvWriter, double TotalDeducciones)
        {
            try
            {
                // Nullable struct holding the current header's summed deduction; it is reset after
                // each header.
                DeduccionReporteModel? deducReporteTemp = null;

                int? countDeduc = 0;
                //Se realiza una conversión a lista
                List<DeduccionModel> list = ded?.DeduccionModel.ToList() ?? new List<DeduccionModel>();


                if (list != null)
                {
                    countDeduc = list?.Count();

                    if (countDeduc > 0)
                    {
                        //Se convierte el valor a entero para saber despues si se agrego algún concepto adicional
                        countDeduc = countDeduc.Value;

                        foreach (var deducion in DeduccionesEncabezados)
                        {
                            //Comparar la lista con el encabezado
                            if (_tipoclaveNomina == TipoclaveNomina.CLAVE_INTERNA)
                            {
                                // All deductions whose key equals the header key are summed
                                // into one value. For example, 30 and 20 give 50.
                                var resultDeduc = list.Where(cost => cost.Clave.Equals(deducion.Clave))
                                   .GroupBy(cost => 1)
                                   .Select(g => new DeduccionReporteModel()
                                   {
                                       Importe = g.Sum(x => x.Importe),
                                   });

                                // Only a non-empty result is assigned, so a header with no
                                // matching deduction keeps deducReporteTemp null and writes 0.0.
                                if (resultDeduc.Count() != 0)
                                    deducReporteTemp = resultDeduc.FirstOrDefault();
                            }
                            else
                            {
                                // Prefix match: header "004" also collects items typed "0041", and
                                // their amounts are summed together.
                                var resultDeduc = list.Where(cost => cost.TipoDeduccion.StartsWith(deducion.TipoDeduccion))
                                 .GroupBy(cost => 1)
                                 .Select(g => new DeduccionReporteModel()
                                 {
                                     Importe = g.Sum(x => x.Importe),
                                 });

                                if (resultDeduc.Count() != 0)
                                    deducReporteTemp = resultDeduc.FirstOrDefault();
                            }


                            double importeDeduc = 0.0d;

                            //Validar si hay valores
                            if (deducReporteTemp.HasValue)
                            {
                                importeDeduc = deducReporteTemp?.Importe ?? 0.0d;
                            }


                            //Se agrega la línea
                            csvWriter.WriteField(importeDeduc);
                            deducReporteTemp = null;
                        }

                    }
                    else
                    {

                        // A receipt without deductions writes one zero per header so the
                        // DEDUCCIONES total lands in its own column.
                        if (countMaxDeducciones != 0)
                        {
                            //Asignar los campos vacios en el reporte
                            for (int i = 0; i < countMaxDeducciones; i++)
                            {
                                csvWriter.WriteField(0);
                            }
                        }
                    }

                }

                list = null;

                //Agrega Total de Deducciones
                csvWriter.WriteField(TotalDeducciones);
            }
            catch (Exception ex)
            {
                throw;
            }

            return 0;
        }

        /// <summary>
        /// Writes the summed ImporteMonetario per disability header, matched by TipoIncapacidad
        /// prefix, then TotalIncapacidades. Days play no part in the match.
        /// </summary>
        private int bodyIncapacidad(IEnumerable<IncapacidadModel> Incapacidades, CsvWriter csvWriter, double TotalIncapacidades)
        {
            IncapacidadModel IncapaReporteTemp = null;
            int? countIncapa = 0;

            try
            {
                // A null disability collection becomes an empty list and falls through to the
                // padding branch.
                List<IncapacidadModel> list = Incapacidades?.AsParallel().ToList() ?? new List<IncapacidadModel>();
                if (list != null)
                {
                    countIncapa = list?.Count();
                    if (countIncapa > 0)
                    {
                        //Se convierte el valor a entero para saber despues si se agrego algún concepto adicional
                        countIncapa = countIncapa.Value;

                        foreach (var incapacidad in IncapacidadesEncabezados)
                        {

                            //Comparar la lista con el encabezado
                            var resultFinal = list.Where(cost => cost.TipoIncapacidad.StartsWith(incapacidad.TipoIncapacidad))
                                    .GroupBy(cost => 1)
                                    .Select(g => new IncapacidadModel()
                                    {
                                        ImporteMonetario = g.Sum(x => x.ImporteMonetario),
                                    });

                            double ImporteMonetario = 0.0d;


                            // The sum is kept only on a match. IncapaReporteTemp is cleared after
                            // each header, so an unmatched header writes 0.0.
                            if (resultFinal.Count() != 0)
                                IncapaReporteTemp = resultFinal.FirstOrDefault();


                            if (IncapaReporteTemp != null)
                            {
                                ImporteMonetario = IncapaReporteTemp.ImporteMonetario;
                            }

                            csvWriter.WriteField(ImporteMonetario);
                            IncapaReporteTemp = null;
                        }
                    }
                    else
                    {
                        // One zero per header when the receipt has no disabilities; nothing is
                        // padded when there are no disability columns.
                        if (countMaxIncapacidades != 0)
                        {
                            //Asignar los campos vacios en el reporte
                            for (int i = 0; i < countMaxIncapacidades; i++)
                            {
                                csvWriter.WriteField(0);
                            }
                        }
                    }

                }

                list = null;
                //Agrega Total de Incapacidades
                csvWriter.WriteField(TotalIncapacidades);
            }
            catch (Exception ex)
            {
                throw;
            }

            return 0;
        }

        /// <summary>
        /// Nothing is held between calls: the stream and the CSV writer are disposed inside
        /// createBody before create returns.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Only logs the given path. The report has already been written to the builder's PathFull
        /// during create, and this path is not used for writing.
        /// </summary>
        public IReporter save(string path)
        {
            try
            {
                LoggerService.LogInfo("Guardando el reporte: " + path);
            }
            catch (Exception ex)
            {
                // Only the logging call sits inside the try, so this branch reports a failure to
                // log; no file work happens here.
                LoggerService.LogError("Error en generar el reporte de Nómina 1.2 Todas | " + ex.Message);
            }

            return this;
        }
    }
}
