/*
 * Writes a payroll CSV file: one row per record in the builder's data, made of 53 fixed
 * comprobante and payroll complement fields, then dynamic blocks for percepciones, otros pagos,
 * deducciones and incapacidades, and a final NETO cell. create copies the builder's data, headings
 * and key mode into fields and then calls createBody. createBody resolves the heading lists,
 * deriving any empty one from the data, fixes the column counts and writes the header and all
 * rows. The four body methods read the same heading lists, counts and _tipoclaveNomina as
 * createHeader, which keeps each row's cells under the right header columns. save only logs.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Nomina._1_2;
using Common.src.Model.Nomina._1_2.Reportes;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using CsvHelper.Configuration;
using Reporteador.src.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Reporteador.src.Parametros;

using CsvHelper;

namespace Reporteador.src.Nomina.V12.V33.CSV
{
    /// <summary>
    /// An instance writes its file inside create; the heading lists and counts kept in fields are
    /// shared by createHeader and the four body methods.
    /// </summary>
    public class ReporteNominaV12_V33 : IReporteNomina
    {
        /// <summary>
        /// Payroll records to report. createBody enumerates this with Count(), possibly again in
        /// the heading helpers, and again in the row loop. It clears Nomina12 and Comprobante on
        /// each item once that item's row is written.
        /// </summary>
        private IEnumerable<ParametrosReporteNomina> _body;
        /// <summary>
        /// Heading counts per dynamic block, set in createBody from the final heading lists. The
        /// body methods use them to write zero filler, so a row with no items of a kind is still as
        /// wide as the header. For percepciones, each counted heading stands for two columns.
        /// </summary>
        private int countMaxPercepciones = 0;
        private int countMaxOtrosPagos = 0;
        private int countMaxDeducciones = 0;
        private int countMaxIncapacidades = 0;

        /// <summary>
        /// Headings supplied by the builder; createBody replaces any empty list with one derived
        /// from the data. The order of each list fixes the column order in both the header and the
        /// rows.
        /// </summary>
        public List<PercepcionReporteModel> PercepcionesEncabezados { get; set; }
        public List<string> PercepcionesEncabezadosString { get; set; }
        public List<DeduccionModel> DeduccionesEncabezados { get; set; }
        public List<OtroPagoModel> OtrosPagosEncabezados { get; set; }
        public List<IncapacidadModel> IncapacidadesEncabezados { get; set; }
        /// <summary>
        /// Chooses whether percepción and deducción columns are labelled and matched by Clave
        /// (CLAVE_INTERNA) or by the type code. It holds the enum's zero value until create copies
        /// it from the builder.
        /// </summary>
        private TipoclaveNomina _tipoclaveNomina = 0;
        /// <summary>
        /// Target file; createBody opens it in overwrite mode.
        /// </summary>
        string _pathFull;


        /// <summary>
        /// The assignments must come before createBody, which reads every one of these fields. The
        /// whole CSV is written synchronously before this returns; the returned instance is the one
        /// save is later called on.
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
            this._tipoclaveNomina = body.TipoclaveNomina;




            LoggerService.LogInfo("Iniciando el reporte nomina 1.2 Versión 3.3");
            createBody();
            return this;
        }


        /// <summary>
        /// Writes the header row: 53 fixed columns, then one column per heading for each dynamic
        /// block plus that block's total column, then NETO. Every WriteField here pairs with one in
        /// createBody or a body method, so adding or moving a column needs the same change in both
        /// places. Example: 3 percepción headings, 1 otro pago, 2 deducciones and no incapacidades
        /// give 53 + 7 + 2 + 3 + 1 + 1 = 67 columns.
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


            csvWriter.WriteField("Tipo Nómina");
            csvWriter.WriteField("Fecha de Pago");
            csvWriter.WriteField("Fecha Inicial de Pago");
            csvWriter.WriteField("Fecha Final de Pago");
            csvWriter.WriteField("Número de Días Pagados");
            csvWriter.WriteField("Total de Percepciones");
            csvWriter.WriteField("Total de Deducciones");
            csvWriter.WriteField("Total de Otros Pagos");

            // EMISOR
            csvWriter.WriteField("Origen Recurso (Emisor EntidadSNCF)");
            csvWriter.WriteField("Curp (Emisor Nom)");
            csvWriter.WriteField("Registro Patronal (Emisor Nom)");
            csvWriter.WriteField("RFC Patron Origen (Emisor Nom)");

            // RECEPTR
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

            // Two columns per percepción heading, Gravado before Exento, which is the order
            // bodyPercepciones writes the amounts in. The label prefix is Clave or TipoPercepcion
            // according to _tipoclaveNomina, the same property bodyPercepciones compares on.
            foreach (PercepcionReporteModel per in PercepcionesEncabezados)
            {
                if (_tipoclaveNomina == TipoclaveNomina.CLAVE_INTERNA)
                {
                    csvWriter.WriteField(per.Clave + " - " + per.Concepto + " |  Gravado");
                    csvWriter.WriteField(per.Clave + " - " + per.Concepto + " | Exento");
                }
                else
                {
                    csvWriter.WriteField(per.TipoPercepcion + " - " + per.Concepto + " |  Gravado");
                    csvWriter.WriteField(per.TipoPercepcion + " - " + per.Concepto + " | Exento");
                }

            }

            // Column for the TotalPercepciones value that bodyPercepciones writes after the
            // heading pairs.
            csvWriter.WriteField("PERCEPCIÓNES");

            // OTROS PAGOS

            foreach (OtroPagoModel per in OtrosPagosEncabezados)
            {
                // Otros pagos are always labelled by TipoOtroPago whatever _tipoclaveNomina is,
                // and bodyOtrosPagos matches on the same property.
                csvWriter.WriteField(per.TipoOtroPago + " - " + per.Concepto);
            }
            csvWriter.WriteField("OTROS PAGOS");

            // DEDUCCIONES
            foreach (DeduccionModel deduccion in DeduccionesEncabezados)
            {

                // Same key choice as percepciones; bodyDeducciones compares on the matching
                // property.
                if (_tipoclaveNomina == TipoclaveNomina.CLAVE_INTERNA)
                    csvWriter.WriteField(deduccion.Clave + " - " + deduccion.Concepto);
                else
                    csvWriter.WriteField(deduccion.TipoDeduccion + " - " + deduccion.Concepto);
            }
            csvWriter.WriteField("DEDUCCIONES");

            // INCAPACIDADES
            foreach (IncapacidadModel incapacidad in IncapacidadesEncabezados)
            {
                // The label includes the heading's DiasIncapacidad, but the cell under it holds
                // the summed ImporteMonetario of items matched on TipoIncapacidad alone.
                csvWriter.WriteField(incapacidad.TipoIncapacidad + " -  Días de Incapacidad:  " + incapacidad.DiasIncapacidad);
            }

            csvWriter.WriteField("INCAPACIDADES");



            // NETO is the last column; each row ends with TotalNomina just before NextRecord.
            csvWriter.WriteField("NETO");
            csvWriter.NextRecord();

        }


        /// <summary>
        /// Resolves the headings, fixes the column counts, then writes the header and the rows to
        /// _pathFull. An exception rethrown by a body method leaves through the using blocks, which
        /// still dispose both writers.
        /// </summary>
        private void createBody()
        {

            int countLine = 0;
            int count = 0;

            // Count() walks _body once, only to supply the total for the progress log.
            int total = _body.Count();
            LoggerService.LogInfo("Se iniciará  la escritura en el reporte nómina v33 total: " + total);


            // An empty supplied list means the headings come from the records themselves.
            // Percepciones and deducciones pass the key mode, so the derived headings are built
            // for the comparison the body methods make.
            if (PercepcionesEncabezados.Count() == 0)
            {
                PercepcionesEncabezados = ReporteNomina12Util.getListEncabezadoPercepcionGroupBy(_body, this._tipoclaveNomina);
            }
            if (OtrosPagosEncabezados.Count() == 0)
            {
                OtrosPagosEncabezados = ReporteNomina12Util.getListEncabezadoOtrosPagosGroupBy(_body);
            }
            if (DeduccionesEncabezados.Count() == 0)
            {
                DeduccionesEncabezados = ReporteNomina12Util.getListEncabezadoDeduccionGroupBy(_body, this._tipoclaveNomina);
            }

            if (IncapacidadesEncabezados.Count() == 0)
            {
                IncapacidadesEncabezados = ReporteNomina12Util.getListEncabezadoIncapacidadesGroupBy(_body);
            }

            // These are taken after derivation, so the zero filler widths equal the header blocks
            // actually written.
            countMaxPercepciones = PercepcionesEncabezados.Count();
            countMaxOtrosPagos = OtrosPagosEncabezados.Count();
            countMaxDeducciones = DeduccionesEncabezados.Count();
            countMaxIncapacidades = IncapacidadesEncabezados.Count();

            string pathFull = _pathFull;



            // The false argument overwrites an existing file instead of appending to it.
            // Encoding.UTF8 makes the StreamWriter write a byte order mark first.
            using (var writer = new StreamWriter(pathFull, false, Encoding.UTF8))
            {
                using (var csvWriter = new CsvWriter(writer))
                {
                    // The header and every row go through this writer, so all of them use this
                    // comma delimiter.
                    csvWriter.Configuration.Delimiter = ",";
                    createHeader(csvWriter);
                    // Feeds the 1-based N° column; it is separate from count, which only drives
                    // the log.
                    int number = 1;
                    foreach (ParametrosReporteNomina pn in _body)
                    {
                        // The fields from here through ClaveEntidadFederativa must follow the
                        // header's 53 fixed columns one for one.
                        csvWriter.WriteField(number.ToString());
                        csvWriter.WriteField(pn.Comprobante.UUID);
                        csvWriter.WriteField(DatetimeUtils.dateFormatMXNullToDateTime(pn.Comprobante.Fecha));
                        csvWriter.WriteField(DatetimeUtils.dateFormatMX(pn.Comprobante.TimbreFiscal.FechaTimbrado));
                        
                        csvWriter.WriteField(pn?.Comprobante.Movimiento);
                        
                        csvWriter.WriteField(pn?.Comprobante.Version);
                   
                        csvWriter.WriteField(pn?.Comprobante.Receptor?.RFC);
                        csvWriter.WriteField(pn?.Comprobante.Receptor?.Nombre);
                        csvWriter.WriteField(pn?.Comprobante.Emisor?.RFC);
                        csvWriter.WriteField(pn?.Comprobante.Emisor?.Nombre);
                        csvWriter.WriteField(CFDIUtil.convertRegimenFiscalUtil(pn.Comprobante.Emisor?.RegimenFiscal));
                        csvWriter.WriteField(pn?.Comprobante?.PacCertificador);
                        csvWriter.WriteField(pn.Comprobante?.Status);

                        csvWriter.WriteField(CFDIUtil.convertTipoComprobante(pn.Comprobante.TipoComprobante));

                   

                        csvWriter.WriteField(pn?.Comprobante.Serie);
                        csvWriter.WriteField(pn?.Comprobante.Folio);
                        csvWriter.WriteField(pn?.Comprobante.LugarExpedicion);

                        csvWriter.WriteField(CFDIUtil.convertMetodoPago(pn?.Comprobante?.MetodoPago));
                        csvWriter.WriteField(CFDIUtil.convertFormaPagoUtil(pn?.Comprobante?.FormaPago));
                        csvWriter.WriteField(pn?.Comprobante?.CondicionesPago);
                        csvWriter.WriteField(pn?.Comprobante?.TipoCambio);
                        csvWriter.WriteField(CFDIUtil.convertMoneda(pn?.Comprobante?.Moneda));
                        csvWriter.WriteField(CFDIUtil.convertUsoCFDIUtil(pn?.Comprobante?.UsoCFDI));

                        // Nomina12 is read with ?. in this stretch, so a missing complement leaves
                        // these cells empty rather than shifting columns.
                        csvWriter.WriteField(CFDIUtil.convertTipoNomina(pn.Nomina12?.TipoNomina));
                        csvWriter.WriteField(pn.Nomina12?.FechaPago);
                        csvWriter.WriteField(pn.Nomina12?.FechaInicialPago);
                        csvWriter.WriteField(pn.Nomina12?.FechaFinalPago);
                        csvWriter.WriteField(pn.Nomina12?.NumeroDiasPagados);
                        csvWriter.WriteField(pn.Nomina12?.TotalPercepciones);
                        csvWriter.WriteField(pn.Nomina12?.TotalDeducciones);
                        csvWriter.WriteField(pn.Nomina12?.TotalOtrosPagos);


                        // COMPLEMENTO NOMINA EMISOR
                        csvWriter.WriteField(pn.Nomina12?.Emisor?.EntidadSNCFModel?.OrigenRecurso);
                        csvWriter.WriteField(pn.Nomina12?.Emisor?.Curp);
                        csvWriter.WriteField(pn.Nomina12?.Emisor?.RegistroPatronal);
                        csvWriter.WriteField(pn.Nomina12?.Emisor?.RFCPatronOrigen);


                        // COMPLEMENTO NOMINA RECEPTOR

                        csvWriter.WriteField(pn.Nomina12?.Receptor?.CURP);
                        csvWriter.WriteField(pn.Nomina12?.Receptor?.NumeroSeguridadSocial);
                        csvWriter.WriteField(pn.Nomina12?.Receptor?.FechaInicioRelacionLaboral);
                        csvWriter.WriteField(pn.Nomina12?.Receptor?.Antiguedad);
                        csvWriter.WriteField(CFDIUtil.convertTipoContratoUtil(pn.Nomina12?.Receptor?.TipoContracto));
                        csvWriter.WriteField(pn.Nomina12?.Receptor?.Sindicalizado);
                        csvWriter.WriteField(CFDIUtil.convertTipoJornadaUtil(pn.Nomina12?.Receptor?.TipoJornada));

                        csvWriter.WriteField(CFDIUtil.convertTipoRegimenUtil(pn.Nomina12?.Receptor?.TipoRegimen));
                        csvWriter.WriteField(pn.Nomina12?.Receptor?.NumeroEmpleado);
                        csvWriter.WriteField(pn.Nomina12?.Receptor?.Departamento);
                        csvWriter.WriteField(pn.Nomina12?.Receptor?.Puesto);
                        csvWriter.WriteField(CFDIUtil.convertRiesgoPuestoUtil(pn.Nomina12?.Receptor?.RiesgoPuesto));
                        csvWriter.WriteField(CFDIUtil.convertPeriodicidadPagoUtil(pn.Nomina12?.Receptor?.PeriodicidadPago));
                        csvWriter.WriteField(pn.Nomina12?.Receptor?.Banco);
                        csvWriter.WriteField(pn.Nomina12?.Receptor?.CuentaBancario);

                        csvWriter.WriteField(pn.Nomina12?.Receptor?.SalarioBaseCoutaAportacion);
                        csvWriter.WriteField(pn.Nomina12?.Receptor?.SalarioDiarioIntegrado);
                        csvWriter.WriteField(pn.Nomina12?.Receptor?.ClaveEntidadFederativa);


                        // PERCEPCIONES
                        bodyPercepciones(pn.Nomina12.Percepciones, csvWriter, pn.Nomina12.TotalPercepciones);
                        // OTROS PAGOS
                        bodyOtrosPagos(pn.Nomina12.OtrosPagos, csvWriter, pn.Nomina12.TotalOtrosPagos);
                        
                        // DEDUCCIONDES
                        bodyDeducciones(pn.Nomina12.Deducciones, csvWriter, pn.Nomina12.TotalDeducciones);
                        // INCAPACIDADES
                        bodyIncapacidad(pn.Nomina12.Incapacidades, csvWriter, pn.Nomina12.TotalIncapacidades);

                        // NETO
                        csvWriter.WriteField(pn.Nomina12.TotalNomina);
                        // number advances once per row. countLine and count only drive the
                        // progress log.
                        number++;
                        // countLine is tested before it is incremented. The first log therefore
                        // fires on the 52nd record with count 51, and after each reset the next
                        // log comes 51 records later.
                        if (countLine > 50)
                        {
                            LoggerService.LogInfo("Generando el reporte nómina 12 v33: " + count + " - " + total);
                            countLine = 0;
                        }

                        // Drops this record's references to its Nomina12 and Comprobante once the
                        // row is written. Anything that reads these items afterwards finds both
                        // properties null.
                        pn.Nomina12 = null;
                        pn.Comprobante = null;
                        countLine++;
                        count++;
                        // Closes the row; every field written since the previous NextRecord forms
                        // one CSV line.
                        csvWriter.NextRecord();
                    }

                    // Flushes while both writers are still open; the using blocks dispose them
                    // afterwards.
                    writer.Flush();
                }
            }
        }

        /// <summary>
        /// PERCEPCIONES
        /// </summary>
        private int bodyPercepciones(PercepcionesModel per, CsvWriter csvWriter, double TotalPercepciones)
        { 
            // Writes the percepción block of one row: a Gravado/Exento pair per heading, or zero
            // pairs when there are no items, then TotalPercepciones. It always returns 0, and the
            // caller does not use the value.
            int? countPercepcion=0;
            try
            {
                // Holds the current heading's sums. It is declared outside the heading loop and
                // reset to null after each heading.
                PercepcionReporteModel? percepcion = null;
                // A null per gives an empty list, and the row then gets zero filler and the
                // total.
                var Percepciones = per?.PercepcionesReporte.AsParallel().ToList() ?? new List<PercepcionReporteModel>();
                if (Percepciones != null)
                {
                    countPercepcion = Percepciones?.Count();
                    // Amounts are summed only when items exist. Otherwise the else branch writes
                    // zero pairs instead; for example, 3 headings give six 0 cells.
                    if (per != null && countPercepcion > 0)
                    {
                        // Writes one taxed/exempt pair per heading. It sums every item whose Clave
                        // equals the heading Clave, or whose TipoPercepcion starts with the
                        // heading's TipoPercepcion.
                        foreach (PercepcionReporteModel perecepcion in PercepcionesEncabezados)
                        {
                            
                            if (_tipoclaveNomina == TipoclaveNomina.CLAVE_INTERNA)
                            {

                                // group by 1 puts every matching item into a single group, so the
                                // query yields one summed model or nothing. Example: two items
                                // with the heading's Clave, Gravado 100 and 50 and Exento 0 and
                                // 20, produce Gravado 150 and Exento 20.
                                var percepcionEnumerable = (from cost in Percepciones
                                                            where cost.Clave == perecepcion.Clave
                                                            group cost by 1 into g
                                                            select new PercepcionReporteModel()
                                                            {

                                                                ImporteExento = g.Sum(x => x.ImporteExento),
                                                                ImporteGravado = g.Sum(x => x.ImporteGravado)
                                                            });



                                // A query object is never null, so FirstOrDefault decides the
                                // outcome. With no match it returns null, and the pair below is
                                // written as 0, 0.
                                if (percepcionEnumerable != null)
                                {

                                    percepcion = percepcionEnumerable.FirstOrDefault();
                                    percepcionEnumerable = null;
                                }
                            }
                            else
                            {
                                // Prefix match: a heading whose TipoPercepcion is C sums items
                                // whose code is C and items whose code is C followed by more
                                // characters.
                                var percepcionEnumerable = from cost in Percepciones
                                                           where cost.TipoPercepcion.StartsWith(perecepcion.TipoPercepcion)
                                                           group cost by 1 into g
                                                           select new PercepcionReporteModel()
                                                           {

                                                               ImporteExento = g.Sum(x => x.ImporteExento),
                                                               ImporteGravado = g.Sum(x => x.ImporteGravado)
                                                           };

                                // Count() runs the query over the list, and FirstOrDefault runs it
                                // a second time to take the single summed model.
                                if (percepcionEnumerable.Count() != 0)
                                {
                                    percepcion = percepcionEnumerable.FirstOrDefault();
                                    percepcionEnumerable = null;
                                }
                            }
                            // These defaults are written when nothing matched, so each heading
                            // always gets exactly two cells.
                            double? ImporteGravado = 0;
                            double? ImporteExento = 0;
                            if (percepcion != null)
                            {
                                ImporteExento = percepcion?.ImporteExento;
                                ImporteGravado = percepcion?.ImporteGravado;
                            }
                            // Gravado before Exento, in the same order as the header labels.
                            csvWriter.WriteField(ImporteGravado);
                            csvWriter.WriteField(ImporteExento);
                            // Without this reset, a heading with no match in the TipoPercepcion
                            // branch would repeat the previous heading's sums, because percepcion
                            // is only assigned there when the query has results.
                            percepcion = null;
                        
                        }
                    }
                    else
                    {
                        // Two zeros per heading, keeping the row as wide as the header.
                        if (countMaxPercepciones != 0)
                        {
                            for (int add = 0; add < countMaxPercepciones; add++)
                            {
                                csvWriter.WriteField(0);
                                csvWriter.WriteField(0);
                            }
                        }
                    }

                    // Written inside the outer block, which a null per also enters. The total
                    // column would be absent if that branch were skipped.
                    csvWriter.WriteField(TotalPercepciones);
                    Percepciones = null;
                    per = null;
                }
            }
            catch (Exception)
            {

                // Rethrows with the original stack, which ends the row loop in createBody.
                throw;
            }
           
            return 0;
        }

        /// <summary>
        /// OTROS PAGOS
        /// </summary>
        private int bodyOtrosPagos(IEnumerable<OtroPagoModel> OtrosPagos, CsvWriter csvWriter, double TotalOtrosPagos)
        {
            // Writes one summed Importe per otros pagos heading, or one zero per heading when
            // there are no items, then TotalOtrosPagos. There is no Clave mode: an item matches
            // when its TipoOtroPago starts with the heading's TipoOtroPago.
            OtroPagoModel OtroPago = null;
            // ToList runs before the try block. A null OtrosPagos is treated as an empty list.
            List<OtroPagoModel> OtrosPagosParallel = OtrosPagos?.ToList() ?? new List<OtroPagoModel>();
            try
            {

                if (OtrosPagosParallel != null)
                {
                    int? countOtrosPagosParallel = OtrosPagosParallel?.Count();
                    if (countOtrosPagosParallel > 0)
                    { 
                        foreach (OtroPagoModel otros in OtrosPagosEncabezados)
                        {
                            
                            // All matches fall into one group; for example, two matching items
                            // with Importe 300 and 200 write 500.
                            var OtrosPagosEnumerable = from cost in OtrosPagosParallel
                                                       where cost.TipoOtroPago.StartsWith(otros.TipoOtroPago)
                                                       group cost by 1 into g
                                                       select new OtroPagoModel()
                                                       {

                                                           Importe = g.Sum(x => x.Importe)
                                                       };

                            // OtroPago is assigned only when something matched, so it must be
                            // cleared after each write.
                            if (OtrosPagosEnumerable.Count() != 0)
                            {
                                OtroPago = OtrosPagosEnumerable.FirstOrDefault();
                            }
                            double Importe = 0;

                          
                            if (OtroPago != null)
                            {
                                Importe = OtroPago.Importe;
                            }
                       
                            csvWriter.WriteField(Importe);
                            // Reset so the next heading writes 0 when it has no match.
                            OtroPago = null;
                        }


                    }
                    else
                    {
                        if (countMaxOtrosPagos != 0)
                        {
                            // One zero per heading, since each otros pagos heading has a single
                            // header column.
                            for (int add = 0; add < countMaxOtrosPagos; add++)
                            {
                                csvWriter.WriteField(0);
                            }
                        }
                    }
                }
                // This total field is written even when the list is null-checked out.
                csvWriter.WriteField(TotalOtrosPagos);
                OtrosPagosParallel = null;
            }
            catch (Exception)
            {
                throw;
            }

          
            return 0;

        }

        // DEDUCCIONES
        private int bodyDeducciones(DeduccionesModel ded, CsvWriter csvWriter, double TotalDeducciones)
        {
           
            // Sum for the current deducción heading. It is cleared after each write, so an
            // unmatched heading gets 0.
            DeduccionReporteModel? deduccion = null;
            int? countPercepcion = 0;
            try
            {
                // A null ded gives an empty list, so the row gets zero filler.
                List<DeduccionModel> deducciones = ded?.DeduccionModel.ToList() ?? new List<DeduccionModel>();
                if (deducciones != null)
                {
                    countPercepcion = deducciones?.Count();
                    if (ded != null && countPercepcion > 0)
                    {
                        // Each deduction heading gets the summed Importe of the items matched on
                        // Clave (exactly) or on TipoDeduccion (by prefix) according to
                        // _tipoclaveNomina, mirroring the header.
                        foreach (DeduccionModel deducion in DeduccionesEncabezados)
                        {                            
                            if (_tipoclaveNomina == TipoclaveNomina.CLAVE_INTERNA)
                            {
                                // Exact Clave match summed into one model; for example, two items
                                // with the heading's Clave and Importe 80 and 20 write 100.
                                var deduccionEnumerable = (from cost in deducciones
                                                           where cost.Clave == deducion.Clave
                                                           group cost by 1 into g
                                                           select new DeduccionReporteModel()
                                                           {

                                                               Importe = g.Sum(x => x.Importe)
                                                           });

                                if (deduccionEnumerable.Count() != 0)
                                {
                                    deduccion = deduccionEnumerable.FirstOrDefault();
                                }
                            }
                            else
                            {
                                // Prefix match on TipoDeduccion, summed the same way through a
                                // single group.
                                var percepcionEnumerable = from cost in deducciones
                                                           where cost.TipoDeduccion.StartsWith(deducion.TipoDeduccion)
                                                           group cost by 1 into g
                                                           select new DeduccionReporteModel()
                                                           {

                                                               Importe = g.Sum(x => x.Importe)
                                                           };


                                if (percepcionEnumerable.Count() != 0)
                                {
                                    deduccion = percepcionEnumerable.FirstOrDefault();
                                }
                            }
                            // The default 0 keeps one cell per heading when nothing matched.
                            double? Importe = 0;
                            if (deduccion != null)
                            {
                                Importe = deduccion?.Importe;
                            }

                            csvWriter.WriteField(Importe);
                            deduccion = null;
                       
                        }
                    }
                    else
                    {
                        // Zero filler: one cell per deducción heading.
                        if (countMaxDeducciones != 0)
                        {
                            for (int add = 0; add < countMaxDeducciones; add++)
                            {
                                csvWriter.WriteField(0);
                            }
                        }
                    }
                }
                deducciones = null;
                // Written after the heading cells in both branches, under the DEDUCCIONES header
                // column.
                csvWriter.WriteField(TotalDeducciones);
            }
            catch (Exception)
            {

                throw;
            }

            return 0;
        }


        /// <summary>
        /// INCAPACIDADES
        /// </summary>
        private int bodyIncapacidad(IEnumerable<IncapacidadModel> Incapacidades, CsvWriter csvWriter, double TotalIncapacidades)
        {
            // Writes one summed ImporteMonetario per incapacidad heading, or zero filler, then
            // TotalIncapacidades under the INCAPACIDADES column.
            IncapacidadModel incapacidad = null;
            var count = 0;


            try
            {
                // A null Incapacidades is treated as an empty list, so the row is padded.
                var IncapacidadesParallel = Incapacidades?.AsParallel().ToList() ?? new List<IncapacidadModel>();


                if (IncapacidadesParallel != null)
                {
                    // The cast unwraps the int? produced by ?.Count(). The list itself is non-null
                    // because of the ?? above.
                    count = (int)IncapacidadesParallel?.Count();
                    if (IncapacidadesParallel != null && count > 0)
                    {
                        foreach (IncapacidadModel percepcion in IncapacidadesEncabezados)
                        {
                            double Importe = 0;
                            // Only TipoIncapacidad is compared, by prefix, and DiasIncapacidad
                            // plays no part. Two headings that share a TipoIncapacidad therefore
                            // receive the same sum.
                            var percepcionEnumerable = (from cost in IncapacidadesParallel
                                                        where cost.TipoIncapacidad.StartsWith(percepcion.TipoIncapacidad)
                                                        group cost by 1 into g
                                                        select new IncapacidadModel()
                                                        {
                                                            ImporteMonetario = g.Sum(x => x.ImporteMonetario)
                                                        });


                            if (percepcionEnumerable.Count() != 0)
                            {
                                 incapacidad = percepcionEnumerable.FirstOrDefault();
                            }

                            if (incapacidad != null)
                            {
                                Importe = incapacidad.ImporteMonetario;
                            }


                            csvWriter.WriteField(Importe);
                            // Reset so the next heading starts from 0 if it has no match.
                            incapacidad = null;
             





                        }
                    }
                    else
                    {
                        // One zero per incapacidad heading, matching the header's single column
                        // per heading.
                        if (countMaxIncapacidades != 0)
                        {
                            for (int add = 0; add < countMaxIncapacidades; add++)
                            {
                                csvWriter.WriteField(0);
                            }
                        }
                    }
                }
                IncapacidadesParallel = null;
                // Written after the heading cells whether or not any items existed.
                csvWriter.WriteField(TotalIncapacidades);

            }
            catch (Exception)
            {
                throw;
            }
            
            return 0;
        }

        /// <summary>
        /// Holds nothing to release; the file was closed by the using blocks in createBody.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// The file is already complete when create returns. This only logs the given path and
        /// returns this; the path is not used to write anything.
        /// </summary>
        public IReporter save(string path)
        {
            // The try guards only the log call; an error there is logged and not rethrown.
            try
            {
                LoggerService.LogInfo("Guardando el reporte: " + path);

            }
            catch (System.Exception e)
            {
                LoggerService.LogError("Error en generar el reporte de Nómina 1.2 3.3 | " + e.Message);
            }
            return this;
        }
    }
}
