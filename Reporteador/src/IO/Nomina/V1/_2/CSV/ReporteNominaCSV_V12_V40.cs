/*
 * Writes a payroll (nómina 1.2) CSV report. create copies the builder's rows, target path, key
 * mode and optional column lists into fields. createBody then builds any empty column list from
 * the rows, opens the file, and writes one header line plus one line per row. Each row has fixed
 * invoice and payroll columns, then four dynamic blocks (percepciones, otros pagos, deducciones,
 * incapacidades), then a net column. A body* helper fills each block by summing the row's entries
 * per header entry and then writing the block total. Header and row writers must emit the same
 * columns in the same order, and the countMax fields keep rows with no entries aligned.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.Nomina._1_2;
using Common.src.Model.Nomina._1_2.Reportes;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using CsvHelper;
using CsvHelper.Configuration;
using Reporteador.src.Nomina;
using Reporteador.src.Parametros;
using Reporteador.src.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using CsvHelper.Configuration.Attributes;


namespace Reporteador.src.IO.Nomina.V1._2.CSV
{
    /// <summary>
    /// All state for a run lives in instance fields that create overwrites, so two create calls on
    /// one instance would share the same fields.
    /// </summary>
    public class ReporteNominaCSV_V12_V40 : IReporteNomina

    {
        /// <summary>
        /// Rows to report. They are enumerated by Count and by the writing loop, and also by the
        /// column-building utilities when a header list is empty, so the sequence must give the
        /// same items on each pass.
        /// </summary>
        private IEnumerable<ParametrosReporteNomina> _body;

        /// <summary>
        /// Width of each dynamic block, taken after the header lists are final. A row with no
        /// entries of a kind writes this many zeros so its later columns stay under the right
        /// headers.
        /// </summary>
        private int countMaxPercepciones;
        private int countMaxOtrosPagos;
        private int countMaxDeducciones;
        private int countMaxIncapacidades;
        /// <summary>
        /// Chooses how percepciones and deducciones are labelled and matched. CLAVE_INTERNA uses
        /// Clave with exact equality; any other value uses TipoPercepcion or TipoDeduccion with a
        /// prefix match.
        /// </summary>
        private TipoclaveNomina _tipoclaveNomina; //Nomina
        /// <summary>
        /// These lists define the dynamic columns and their order. create takes them from the
        /// builder, and createBody replaces any empty one with a list built from the rows.
        /// </summary>
        public List<PercepcionReporteModel> PercepcionesEncabezados { get; set; }
        public List<string> PercepcionesEncabezadosString { get; set; }
        public List<DeduccionModel> DeduccionesEncabezados { get; set; }
        public List<OtroPagoModel> OtrosPagosEncabezados { get; set; }
        public List<IncapacidadModel> IncapacidadesEncabezados { get; set; }
        private String _pathFull;


        /// <summary>
        /// Runs the whole report synchronously: createBody writes the file at body.PathFull before
        /// this returns, and exceptions from writing propagate out of this call. Returns this so
        /// save can be chained.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            _body = body.ParametrosReporteNomina;
            _pathFull = body.PathFull;

            //Encabezados
            PercepcionesEncabezados = body.PercepcionesEncabezados12;
            PercepcionesEncabezadosString = body.PercepcionesEncabezados12String;
            DeduccionesEncabezados = body.DeduccionesEncabezados12;
            OtrosPagosEncabezados = body.OtrosPagosEncabezados12;
            IncapacidadesEncabezados = body.IncapacidadesEncabezados12;

            _tipoclaveNomina = body.TipoclaveNomina; //Setting tipo de clave para el reporte
            LoggerService.LogInfo("Iniciando el reporte nomina 1.2 Versión 4.0");
      
            // Must run after every assignment above, because createBody reads the header lists,
            // the key mode and the path.
            createBody();
            return this;
        }
        /// <summary>
        /// Writes the single header record. The fixed part is 23 invoice columns, 8 payroll date
        /// and total columns, and 22 emitter and receptor columns. These match one-to-one the
        /// WriteField calls at the top of createBody's loop, so reordering one side without the
        /// other shifts every later column.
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

            //12
            csvWriter.WriteField("Tipo Nómina");
            csvWriter.WriteField("Fecha de Pago");
            csvWriter.WriteField("Fecha Inicial de Pago");
            csvWriter.WriteField("Fecha Final de Pago");
            csvWriter.WriteField("Número de Días Pagados");
            csvWriter.WriteField("Total de Percepciones");
            csvWriter.WriteField("Total de Deducciones");
            csvWriter.WriteField("Total de Otros Pagos");

            //Nom
            csvWriter.WriteField("Origen Recurso (Emisor EntidadSNCF)");
            csvWriter.WriteField("Curp (Emisor Nom)");
            csvWriter.WriteField("Registro Patronal (Emisor Nom)");
            csvWriter.WriteField("RFC Patron Origen (Emisor Nom)");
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

            //PERCEPCIONES ENCABEZADO DINAMICO
            //"Percepciones | Clave - Concepto ";
            foreach (PercepcionReporteModel percepcion in PercepcionesEncabezados)
            {

                // Each percepción gets two columns, Gravado then Exento, in the same order
                // bodyPercepciones writes the amounts. The label key follows the key mode used for
                // matching.
                if (_tipoclaveNomina == TipoclaveNomina.CLAVE_INTERNA)
                {
                    csvWriter.WriteField(percepcion.Clave + " - " + percepcion.Concepto + " |  Gravado");
                    csvWriter.WriteField(percepcion.Clave + " - " + percepcion.Concepto + " | Exento");
                }
                else
                {
                    csvWriter.WriteField(percepcion.TipoPercepcion + " - " + percepcion.Concepto + " |  Gravado");
                    csvWriter.WriteField(percepcion.TipoPercepcion + " - " + percepcion.Concepto + " | Exento");

                }
            }
            // Block-total column, filled with the row's TotalPercepciones. The block is 2 ×
            // entries + 1 wide; for example, 3 header entries give 7 columns.
            csvWriter.WriteField("PERCEPCIÓNES");

            //OTROS PAGOS
            foreach (OtroPagoModel otroPago in OtrosPagosEncabezados)
            {
                // Otros pagos are labelled by TipoOtroPago whatever the key mode, as
                // bodyOtrosPagos matches on that field too.
                csvWriter.WriteField(otroPago.TipoOtroPago + " - " + otroPago.Concepto);
            }
            // Total column for the block, so this block is one column per entry plus one.
            csvWriter.WriteField("OTROS PAGOS");


            //Deducciones
            foreach (DeduccionModel deduccion in DeduccionesEncabezados)
            {
                if (_tipoclaveNomina == TipoclaveNomina.CLAVE_INTERNA)
                {
                    csvWriter.WriteField(deduccion.Clave + " - " + deduccion.Concepto);
                }
                else
                {
                    csvWriter.WriteField(deduccion.TipoDeduccion + " - " + deduccion.Concepto);
                }
            }
            // DEDUCCIONES total column, filled by bodyDeducciones after the per-entry amounts.
            csvWriter.WriteField("DEDUCCIONES");

            //Incapacidades
            foreach (IncapacidadModel incapacidad in IncapacidadesEncabezados)
            {
                // The label includes DiasIncapacidad, but bodyIncapacidad matches only on
                // TipoIncapacidad, so two header entries with the same tipo get the same sum.
                csvWriter.WriteField(incapacidad.TipoIncapacidad + " -  Días de Incapacidad:  " + incapacidad.DiasIncapacidad);
            }
            csvWriter.WriteField("INCAPACIDADES");

            // Last column, filled with TotalNomina. Example: 3 percepciones, 1 otro pago, 2
            // deducciones and no incapacidades give 7 + 2 + 3 + 1 + 1 = 14 dynamic columns after
            // the 53 fixed ones.
            csvWriter.WriteField("NETO");
            // Ends the header record; the rows follow on the next lines.
            csvWriter.NextRecord();
        }

        /// <summary>
        /// Finalises the column lists, then writes the header and one record per row to _pathFull.
        /// For each row it writes the fixed columns and calls the block helpers in createHeader's
        /// order. It then appends TotalNomina and ends the record.
        /// </summary>
        private void createBody()
        {
            // RowBatch counts rows since the last progress log, RowTotal counts rows written, and
            // Gtotal is the row count shown in the log messages.
            int RowBatch = 0;
            int RowTotal = 0;
            int Gtotal = 0;

            // Enumerates _body once before writing, so a lazily built sequence is evaluated here
            // and again in the loop.
            Gtotal = _body.Count();
            LoggerService.LogInfo("Se iniciará  la escritura en el reporte nómina V40 total: " + Gtotal);

            //Si el encabezado no esta vacio, quiere decir que el reporte se esta creando desde la API.
            if (PercepcionesEncabezados.Count() == 0)
            {
                // Builds the column list from the rows. The key mode is passed for percepciones
                // and deducciones but not for otros pagos and incapacidades, in line with their
                // body helpers matching only on the Tipo field.
                PercepcionesEncabezados = ReporteNomina12Util.getListEncabezadoPercepcionGroupBy(_body, _tipoclaveNomina);

            }
            if (OtrosPagosEncabezados.Count() == 0)
            {
                OtrosPagosEncabezados = ReporteNomina12Util.getListEncabezadoOtrosPagosGroupBy(_body);

            }
            if (DeduccionesEncabezados.Count() == 0)
            {
                DeduccionesEncabezados = ReporteNomina12Util.getListEncabezadoDeduccionGroupBy(_body, _tipoclaveNomina);

            }
            if (IncapacidadesEncabezados.Count() == 0)
            {
                IncapacidadesEncabezados = ReporteNomina12Util.getListEncabezadoIncapacidadesGroupBy(_body);

            }

            // Taken only after the lists are final, so the zero-padding in each body helper equals
            // that block's header width.
            countMaxPercepciones = PercepcionesEncabezados.Count();
            countMaxOtrosPagos = OtrosPagosEncabezados.Count();
            countMaxDeducciones = DeduccionesEncabezados.Count();
            countMaxIncapacidades = IncapacidadesEncabezados.Count();

            var path = _pathFull;

            // append is false, so an existing file at the path is replaced. Encoding.UTF8 makes
            // StreamWriter write a byte-order mark first. Both writers are disposed when the block
            // ends, including when a helper throws.
            using (var fsout = new StreamWriter(path, false, Encoding.UTF8))
            using (var csvWriter = new CsvWriter(fsout))
            {
                // Set before any field is written, so the header and the rows use the same
                // delimiter.
                csvWriter.Configuration.Delimiter = ",";
                createHeader(csvWriter);
                // Numbers for the N° column start at 1 and go up by one per written row.
                int index = 1;
                foreach (var item in _body)
                {
                    csvWriter.WriteField(index.ToString());
                    csvWriter.WriteField(item.Comprobante.UUID);
                    csvWriter.WriteField(DatetimeUtils.dateFormatMXNullToDateTime(item.Comprobante.Fecha));
                    csvWriter.WriteField(DatetimeUtils.dateFormatMX(item.Comprobante.TimbreFiscal.FechaTimbrado));
                    csvWriter.WriteField(item?.Comprobante.Movimiento);
                    csvWriter.WriteField(item?.Comprobante.Version);
                    csvWriter.WriteField(item?.Comprobante.Receptor?.RFC);
                    csvWriter.WriteField(item?.Comprobante.Receptor?.Nombre);
                    csvWriter.WriteField(item?.Comprobante.Emisor?.RFC);
                    csvWriter.WriteField(item?.Comprobante.Emisor?.Nombre);
                    csvWriter.WriteField(CFDIUtil.convertRegimenFiscalUtil(item.Comprobante.Emisor?.RegimenFiscal));
                    csvWriter.WriteField(item?.Comprobante?.PacCertificador);
                    csvWriter.WriteField(item.Comprobante?.Status);
                    csvWriter.WriteField(CFDIUtil.convertTipoComprobante(item.Comprobante.TipoComprobante));
                    csvWriter.WriteField(item?.Comprobante.Serie);
                    csvWriter.WriteField(item?.Comprobante.Folio);
                    csvWriter.WriteField(item?.Comprobante.LugarExpedicion);
                    csvWriter.WriteField(CFDIUtil.convertMetodoPago(item?.Comprobante?.MetodoPago));
                    csvWriter.WriteField(CFDIUtil.convertFormaPagoUtil(item?.Comprobante?.FormaPago));
                    csvWriter.WriteField(item?.Comprobante?.CondicionesPago);
                    csvWriter.WriteField(item?.Comprobante?.TipoCambio);
                    csvWriter.WriteField(CFDIUtil.convertMoneda(item?.Comprobante?.Moneda));
                    csvWriter.WriteField(CFDIUtil.convertUsoCFDIUtil(item?.Comprobante?.UsoCFDI));

                    //12
                    csvWriter.WriteField(CFDIUtil.convertTipoNomina(item.Nomina12?.TipoNomina));
                    csvWriter.WriteField(item.Nomina12?.FechaPago);
                    csvWriter.WriteField(item.Nomina12?.FechaInicialPago);
                    csvWriter.WriteField(item.Nomina12?.FechaFinalPago);
                    csvWriter.WriteField(item.Nomina12?.NumeroDiasPagados);
                    csvWriter.WriteField(item.Nomina12?.TotalPercepciones);
                    csvWriter.WriteField(item.Nomina12?.TotalDeducciones);
                    csvWriter.WriteField(item.Nomina12?.TotalOtrosPagos);

                    //Nom
                    csvWriter.WriteField(item.Nomina12?.Emisor?.EntidadSNCFModel?.OrigenRecurso);
                    csvWriter.WriteField(item.Nomina12?.Emisor?.Curp);
                    csvWriter.WriteField(item.Nomina12?.Emisor?.RegistroPatronal);
                    csvWriter.WriteField(item.Nomina12?.Emisor?.RFCPatronOrigen);
                    csvWriter.WriteField(item.Nomina12?.Receptor?.CURP);
                    csvWriter.WriteField(item.Nomina12?.Receptor?.NumeroSeguridadSocial);
                    csvWriter.WriteField(item.Nomina12?.Receptor?.FechaInicioRelacionLaboral);
                    csvWriter.WriteField(item.Nomina12?.Receptor?.Antiguedad);
                    csvWriter.WriteField(CFDIUtil.convertTipoContratoUtil(item.Nomina12?.Receptor?.TipoContracto));
                    csvWriter.WriteField(item.Nomina12?.Receptor?.Sindicalizado);
                    csvWriter.WriteField(CFDIUtil.convertTipoJornadaUtil(item.Nomina12?.Receptor?.TipoJornada));
                    csvWriter.WriteField(CFDIUtil.convertTipoRegimenUtil(item.Nomina12?.Receptor?.TipoRegimen));
                    csvWriter.WriteField(item.Nomina12?.Receptor?.NumeroEmpleado);
                    csvWriter.WriteField(item.Nomina12?.Receptor?.Departamento);
                    csvWriter.WriteField(item.Nomina12?.Receptor?.Puesto);
                    csvWriter.WriteField(CFDIUtil.convertRiesgoPuestoUtil(item.Nomina12?.Receptor?.RiesgoPuesto));
                    csvWriter.WriteField(CFDIUtil.convertPeriodicidadPagoUtil(item.Nomina12?.Receptor?.PeriodicidadPago));
                    csvWriter.WriteField(item.Nomina12?.Receptor?.Banco);
                    csvWriter.WriteField(item.Nomina12?.Receptor?.CuentaBancario);
                    csvWriter.WriteField(item.Nomina12?.Receptor?.SalarioBaseCoutaAportacion);
                    csvWriter.WriteField(item.Nomina12?.Receptor?.SalarioDiarioIntegrado);
                    csvWriter.WriteField(item.Nomina12?.Receptor?.ClaveEntidadFederativa);

                    //PERCEPCIONES ENCABEZADO DINAMICO
                    ////Percepciones | Clave - Concepto - ImporteGravado - ImporteExento";

                    bodyPercepciones(item.Nomina12.Percepciones, csvWriter, item.Nomina12.TotalPercepciones);
                    // Block order must match createHeader. These calls and TotalNomina below read
                    // item.Nomina12 directly, so a row reaching here needs a non-null Nomina12.
                    bodyOtrosPagos(item.Nomina12.OtrosPagos, csvWriter, item.Nomina12.TotalOtrosPagos);
                    bodyDeducciones(item.Nomina12.Deducciones, csvWriter, item.Nomina12.TotalDeducciones);
                    bodyIncapacidad(item.Nomina12.Incapacidades, csvWriter, item.Nomina12.TotalIncapacidades);

                    // Fills the NETO column.
                    csvWriter.WriteField(item.Nomina12.TotalNomina);

                    index++;
                    // RowBatch is checked before it is incremented. The first progress log
                    // therefore comes while writing the 52nd row, with RowTotal at 51, and then
                    // every 51 rows (102, 153, ...).
                    if (RowBatch > 50)
                    {
                        LoggerService.LogInfo("Generando el reporte nómina 12 V40: " + RowTotal + " - " + Gtotal);
                        RowBatch = 0;
                    }

                    // Drops the row's document references once its fields are written. Afterwards
                    // these items carry a null Comprobante and Nomina12, so the same objects
                    // cannot be written a second time.
                    item.Nomina12 = null;
                    item.Comprobante = null;

                    RowBatch++;
                    RowTotal++;
                    // Ends the record only after every block is written, so each row stays on one
                    // line.
                    csvWriter.NextRecord();

                }
                // Flushes the stream writer before the using blocks dispose both writers.
                fsout.Flush();
            }
        }
        /// <summary>
        /// Writes a row's percepciones block: two amounts per header entry (Gravado, Exento), then
        /// TotalPercepciones. Each amount is the sum over the row's matching entries, or 0 when
        /// none match. A row with no entries writes 2 × countMaxPercepciones zeros. Returns 0 in
        /// every case, and exceptions are rethrown to createBody.
        /// </summary>
        private int bodyPercepciones(PercepcionesModel per, CsvWriter csvWriter, double TotalPercepciones)
        {
            PercepcionReporteModel? percepcionLista = null;

            try
            {

                // A null percepciones model yields an empty list, which leads to the zero-padding
                // branch. AsParallel does not keep order here, which does not matter because only
                // sums are taken.
                var percepcionModels = per?.PercepcionesReporte.AsParallel().ToList() ?? new List<PercepcionReporteModel>();
                if (percepcionModels != null)
                {

                    int? countPercepciones = percepcionModels.Count();
                    if (percepcionModels != null)
                    {
                        if (countPercepciones > 0)
                        {
                            // Loops over the header list rather than the row's entries, so the
                            // column count and order follow the header whatever the row holds.
                            foreach (var perecepcion in PercepcionesEncabezados)
                            {

                                if (_tipoclaveNomina == TipoclaveNomina.CLAVE_INTERNA)
                                {
                                    // Matching uses Equals, so a header key "01" does not sum
                                    // rows keyed "010". GroupBy on the constant 1 folds
                                    // every match into one summed model. It yields nothing when
                                    // there are no matches.
                                    var perecpcionByClaveGrouped = percepcionModels.Where(cost => cost.Clave.Equals(perecepcion.Clave)).GroupBy(cost => 1, (key, g) => new PercepcionReporteModel()
                                    {

                                        ImporteExento = g.Sum(x => x.ImporteExento),
                                        ImporteGravado = g.Sum(x => x.ImporteGravado)
                                    });
                                    if (perecpcionByClaveGrouped != null)
                                    {
                                        percepcionLista = perecpcionByClaveGrouped.FirstOrDefault();
                                        perecpcionByClaveGrouped = null;
                                    }


                                }
                                else
                                {
                                    // Prefix match: a header TipoPercepcion "01" would also sum a
                                    // row entry typed "019". Grouping on a constant folds every
                                    // match into one summed model, or yields none when nothing
                                    // matches.
                                    var perecpcionByTipoGrouped = percepcionModels.Where(cost => cost.TipoPercepcion.StartsWith((perecepcion.TipoPercepcion))).GroupBy(cost => 1, (key, g) => new PercepcionReporteModel()
                                    {

                                        ImporteExento = g.Sum(x => x.ImporteExento),
                                        ImporteGravado = g.Sum(x => x.ImporteGravado)
                                    });

                                    // Count and FirstOrDefault each run the deferred query. When
                                    // nothing matches, percepcionLista stays null and both columns
                                    // get 0.
                                    if (perecpcionByTipoGrouped.Count() != 0)
                                    {
                                        percepcionLista = perecpcionByTipoGrouped.FirstOrDefault();
                                        perecpcionByTipoGrouped = null;
                                    }
                                }

                                // Values written when no entry matches this header entry.
                                double? ImporteGravado = 0;
                                double? ImporteExento = 0;
                                if (percepcionLista != null)
                                {
                                    ImporteExento = percepcionLista?.ImporteExento;
                                    ImporteGravado = percepcionLista?.ImporteGravado;
                                }

                                // Gravado before Exento, matching the order of the header labels.
                                csvWriter.WriteField(ImporteGravado);
                                csvWriter.WriteField(ImporteExento);
                                // Reset so the next header entry does not reuse this sum when it
                                // has no match.
                                percepcionLista = null;
                            }

                        }
                        else
                        {
                            // Keeps the row aligned with the header: with 3 percepción headers and
                            // none on this row, six zeros are written.
                            if (countMaxPercepciones != 0)
                            {
                                for (int index = 0; index < countMaxPercepciones; index++)
                                {
                                    csvWriter.WriteField(0);
                                    csvWriter.WriteField(0);
                                }
                            }
                        }

                    }
                    // Written in both branches, filling the PERCEPCIÓNES total column.
                    csvWriter.WriteField(TotalPercepciones);
                    percepcionModels = null;
                    per = null;
                }
            }
            catch (Exception e)
            {
                // Rethrows with the original stack trace; createBody's loop stops and the
                // exception leaves create.
                throw;
            }
            // The return value carries nothing; createBody ignores it.
            return 0;
        }
        /// <summary>
        /// Writes one summed Importe per otro-pago header entry, matched by TipoOtroPago prefix in
        /// every key mode, then TotalOtrosPagos. A null OtrosPagos becomes an empty list and yields
        /// countMaxOtrosPagos zeros.
        /// </summary>
        private int bodyOtrosPagos(IEnumerable<OtroPagoModel> OtrosPagos, CsvWriter csvWriter, double TotalOtrosPagos)
        {
            OtroPagoModel otrosPagosLista = null;
            List<OtroPagoModel> list = OtrosPagos?.ToList() ?? new List<OtroPagoModel>();
            try
            {


                if (list != null)
                {

                    int? countOtrosPagos = list.Count();

                    if (countOtrosPagos > 0)
                    {
                        foreach (var otros in OtrosPagosEncabezados)
                        {
                            // Example: two row entries of the matching type with Importe 100 and
                            // 50 fold into one model with Importe 150, and 150 is written.
                            var perecpcionByClaveGrouped = list.Where(cost => cost.TipoOtroPago.StartsWith((otros.TipoOtroPago))).GroupBy(cost => 1, (key, g) => new OtroPagoModel()
                            {

                                Importe = g.Sum(x => x.Importe)
                            });

                            if (perecpcionByClaveGrouped.Count() != 0)
                            {
                                otrosPagosLista = perecpcionByClaveGrouped.FirstOrDefault();
                            }

                            double? Importe = 0;

                            if (otrosPagosLista != null)
                            {
                                Importe = otrosPagosLista?.Importe;
                            }

                            csvWriter.WriteField(Importe);
                            // Cleared on each pass so the next header entry starts with no match.
                            otrosPagosLista = null;
                        }
                    }
                    else
                    {
                        if (countMaxOtrosPagos != 0)
                        {
                            for (int index = 0; index < countMaxOtrosPagos; index++)
                            {
                                csvWriter.WriteField(0);
                            }
                        }
                    }
                }

                // Fills the OTROS PAGOS total column, whether or not the row has entries.
                csvWriter.WriteField(TotalOtrosPagos);
                list = null;
            }
            catch (Exception e)
            {
                throw;
            }

            return 0;
        }
        /// <summary>
        /// Writes one summed Importe per deducción header entry, then TotalDeducciones. Matching
        /// follows the key mode: exact Clave for CLAVE_INTERNA, otherwise a prefix match on
        /// TipoDeduccion. The summed DeduccionReporteModel only carries the Importe.
        /// </summary>
        private int bodyDeducciones(DeduccionesModel ded, CsvWriter csvWriter, double TotalDeducciones)
        {

            DeduccionReporteModel? deduccionPListado = null;
            try
            {

                // A null deducciones model gives an empty list and the zero-padding branch. A
                // non-null ded needs a non-null DeduccionModel, which is read without a check.
                var deduccionesModel = ded?.DeduccionModel.ToList() ?? new List<DeduccionModel>();
                if (deduccionesModel != null)
                {
                    int? countDeducciones = deduccionesModel?.Count();
                    if (countDeducciones > 0)
                    {
                        foreach (var deducion in DeduccionesEncabezados)
                        {
                            if (_tipoclaveNomina == TipoclaveNomina.CLAVE_INTERNA)
                            {
                                // The sum of Importe for every deduction whose Clave equals
                                // the header Clave.
                                var deduccionByClaveGrouped = deduccionesModel.Where(cost => cost.Clave.Equals(deducion.Clave)).GroupBy(cost => 1,
                                (key, g) => new DeduccionReporteModel
                                {
                                    //Aquí se puede  poner mas campos si aplica

                                    Importe = g.Sum(x => x.Importe)
                                });

                                if (deduccionByClaveGrouped.Count() != 0)
                                {
                                    deduccionPListado = deduccionByClaveGrouped.FirstOrDefault();
                                }


                            }
                            else
                            {
                                // Prefix match on TipoDeduccion: a header type whose code begins
                                // another type's code also takes that type's amounts.
                                var deduccionByClaveGrouped = deduccionesModel.Where(cost => cost.TipoDeduccion.StartsWith(deducion.TipoDeduccion)).GroupBy(cost => 1,
                                 (key, g) => new DeduccionReporteModel
                                 {
                                     //Aquí se puede  poner mas campos si aplica
                                     Importe = g.Sum(x => x.Importe)
                                 });

                                if (deduccionByClaveGrouped.Count() != 0)
                                {

                                    deduccionPListado = deduccionByClaveGrouped.FirstOrDefault();
                                }
                            }

                            double? Importe = 0;

                            if (deduccionPListado != null)
                            {
                                Importe = deduccionPListado?.Importe;
                            }

                            csvWriter.WriteField(Importe);
                            // Reset for each header entry so an unmatched entry writes 0.
                            deduccionPListado = null;
                        }
                    }
                    else
                    {
                        // No entries on this row: one zero per deducción header column.
                        if (countMaxDeducciones != 0)
                        {
                            for (int index = 0; index < countMaxDeducciones; index++)
                            {
                                csvWriter.WriteField(0);
                            }
                        }
                    }
                }
                deduccionesModel = null;
                // Fills the DEDUCCIONES total column.
                csvWriter.WriteField(TotalDeducciones);
            }
            catch (Exception e)
            {

                throw;
            }

            return 0;
        }
        /// <summary>
        /// Writes one summed ImporteMonetario per incapacidad header entry, matched by
        /// TipoIncapacidad prefix, then TotalIncapacidades under the INCAPACIDADES column.
        /// </summary>
        private int bodyIncapacidad(IEnumerable<IncapacidadModel> Incapacidades, CsvWriter csvWriter, double TotalIncapacidades)
        {
            IncapacidadModel incapacidadPListado = null;
            try
            {

                // Null incapacidades give an empty list and countMaxIncapacidades zeros. Order
                // from AsParallel is not relied on, since only sums are taken.
                var incapacidadModels = Incapacidades?.AsParallel().ToList() ?? new List<IncapacidadModel>();
                if (incapacidadModels != null)
                {

                    int? countIncapacidades = incapacidadModels.Count();
                    if (countIncapacidades > 0)
                    {
                        foreach (var incapacidad in IncapacidadesEncabezados)
                        {
                            // A plain double reset for each header entry, so a column with no
                            // match gets 0.
                            double ImporteMonetario = 0;

                            var incapacidadByConceptoGrouped = incapacidadModels.Where(cost => cost.TipoIncapacidad.StartsWith((incapacidad.TipoIncapacidad))).GroupBy(cost => 1, (key, g) => new IncapacidadModel()
                            {

                                ImporteMonetario = g.Sum(x => x.ImporteMonetario)
                            });

                            if (incapacidadByConceptoGrouped.Count() != 0)
                            {

                                incapacidadPListado = incapacidadByConceptoGrouped.FirstOrDefault();
                            }


                            if (incapacidadPListado != null)
                            {
                                ImporteMonetario = incapacidadPListado.ImporteMonetario;
                            }

                            csvWriter.WriteField(ImporteMonetario);
                            incapacidadPListado = null;
                        }
                    }
                    else
                    {
                        if (countMaxIncapacidades != 0)
                        {
                            for (int index = 0; index < countMaxIncapacidades; index++)
                            {
                                csvWriter.WriteField(0);
                            }
                        }
                    }

                }
                incapacidadModels = null;
                // Fills the INCAPACIDADES total column, with or without entries.
                csvWriter.WriteField(TotalIncapacidades);

            }
            catch (Exception e)
            {
                throw;
            }
            return 0;
        }


        /// <summary>
        /// Holds nothing to release: the file stream and the CSV writer are opened and disposed
        /// within createBody.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Only logs the given path and returns this. The report was already written by create to
        /// the builder's PathFull, and this path is not used to write anything.
        /// </summary>
        public IReporter save(string path)
        {
            try
            {
                LoggerService.LogInfo("Guardando el reporte: " + path);
            }
            catch (Exception e)
            {

                // Only a failure of the info log call can reach here; it is logged and not
                // rethrown.
                LoggerService.LogError("Error en generar el reporte de Nómina 1.2 4.0" + " | " + e.Message);

            }

            return this;
        }







    }
}
