/*
 * Builds report bodies in memory, runs a single custom-report or payroll writer on them, saves to
 * a uniquely named .xlsx under the temp folder, then reopens the file with EPPlus and checks
 * cells. Each test builds a ParametrosReporteBuilder and a reporter, calls create then save on it
 * inside a using block, and reads the file only after that block ends. Columns are never addressed
 * by fixed position: each test collects the header texts of row 1 and finds a column by its exact
 * title. The last test instead checks that a save into a missing folder throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Nomina._1_2;
using Common.src.Model.Nomina._1_2.Reportes;
using OfficeOpenXml;
using Reporteador.src;
using Reporteador.src.Nomina.V11.V32.XLSX;
using Reporteador.src.Nomina.V12.XLSX;
using Reporteador.src.IO.ReportePersonalizado.XLSX;
using Reporteador.src.Parametros;
using Xunit;
using Nom11 = Common.src.Model.Nomina._1_1;

namespace Tests.Reporteador
{
    /// <summary>
    /// The tests share no fields or fixtures; every receipt, body and file path is local to its
    /// test, and the Guid in each file name keeps runs from overwriting each other.
    /// </summary>
    public class ReportePersonalizadoNominaTests
    {
        /// <summary>
        /// The payroll level of the custom report: the "Percepciones" marker expands into its detail
        /// columns and each perception of the receipt gets its own row under them, with the
        /// invoice and payroll columns repeated.
        /// </summary>
        [Fact]
        public void NivelNomina_UnRenglonPorPercepcionBajoSusColumnas()
        {
            const string uuid = "9C3D0000-0001-4000-8000-000000000001";
            // TipoNomina "O" is checked again at the end, in the row of the second perception, to
            // show that payroll columns repeat on every row.
            var nomina = new NominaModel { UUID = uuid, TipoNomina = "O" };
            // Two perceptions for one receipt are expected to become two data rows under the
            // header, which is why the sheet must end at row 3.
            nomina.Percepciones.PercepcionesReporte = new List<PercepcionReporteModel>
            {
                new PercepcionReporteModel { UUID = uuid, TipoPercepcion = "001", Clave = "P001", Concepto = "Sueldo", ImporteGravado = 5000, ImporteExento = 0 },
                new PercepcionReporteModel { UUID = uuid, TipoPercepcion = "019", Clave = "P019", Concepto = "Horas extra", ImporteGravado = 300, ImporteExento = 200 },
            };
            // The selected columns hold the "Nómina | Percepciones" marker rather than detail
            // columns; the writer is expected to replace it with titles such as "Nómina | Tipo"
            // and "Nómina | Clave" and to drop the marker itself.
            var cuerpo = new ParametrosReporteBuilder
            {
                TipoFormatoReporte = TipoFormatoReporte.XLSX,
                TipoReporteEspecializado = TipoReportePersonalizado.NivelComprobanteNomina,
                ParametrosReporteNomina = new List<ParametrosReporteNomina>
                {
                    new ParametrosReporteNomina
                    {
                        // The receipt, its stamp and the payroll all carry the same uuid, and the
                        // UUID column is later read from row 3 to confirm that the second
                        // perception row repeats it.
                        Comprobante = new ComprobanteModel { UUID = uuid, Fecha = new DateTime(2024, 3, 15), Status = "Vigente", Tipo = "N", TimbreFiscal = new TimbreFiscalModel { UUID = uuid } },
                        Nomina12 = nomina
                    }
                },
                PercepcionesEncabezados12 = new List<PercepcionReporteModel> { new PercepcionReporteModel { Clave = "P001" } },
                ListaColumnasTodasSeleccionadas = new List<string> { "UUID", "Nómina | Tipo Nomina", "Nómina | Percepciones" },
                ListaColumnasNominaSeleccionadas = new List<string> { "Nómina | Tipo Nomina", "Nómina | Percepciones" },
            };
            var ruta = Path.Combine(Path.GetTempPath(), "test019nomina_" + Guid.NewGuid().ToString("N") + ".xlsx");

            // The file is read only after the using block, so the checks see what save wrote,
            // after the reporter has been disposed.
            using (var reporte = new ReportePersonalizadoExcel())
            {
                reporte.create(cuerpo).save(ruta);
            }

            using (var paquete = new ExcelPackage(new FileInfo(ruta)))
            {
                // The report's data is expected on the sheet at index 1 of the workbook.
                var hoja = paquete.Workbook.Worksheets[1];
                var encabezados = new List<string>();
                // Row 1 holds the titles, scanned across the used range. IndexOf is zero-based, so
                // adding 1 gives EPPlus's one-based column number. A missing title gives -1 + 1 =
                // 0, which the next checks reject.
                for (int columna = 1; columna <= hoja.Dimension.End.Column; columna++)
                    encabezados.Add(hoja.Cells[1, columna].Text);
                int tipo = encabezados.IndexOf("Nómina | Tipo") + 1;
                int clave = encabezados.IndexOf("Nómina | Clave") + 1;
                Assert.DoesNotContain("Nómina | Percepciones", encabezados);
                Assert.True(tipo > 0 && clave > 0);
                // 3 = one header row + one row for each of the two perceptions.
                Assert.Equal(3, hoja.Dimension.End.Row);
                // The rows follow list order: "001"/"P001" in row 2, then "019"/"P019" in row 3.
                Assert.Equal(new[] { "001", "019" }, new[] { hoja.Cells[2, tipo].Text, hoja.Cells[3, tipo].Text });
                Assert.Equal(new[] { "P001", "P019" }, new[] { hoja.Cells[2, clave].Text, hoja.Cells[3, clave].Text });
                Assert.Equal(uuid, hoja.Cells[3, encabezados.IndexOf("UUID") + 1].Text);
                Assert.Equal("O", hoja.Cells[3, encabezados.IndexOf("Nómina | Tipo Nomina") + 1].Text);
            }
        }

        /// <summary>
        /// The payroll level with the severance detail asked for and the retirement detail not: a
        /// severance perception (022) gets its total paid under "Nómina | TotalPagado".
        /// </summary>
        [Fact]
        public void NivelNomina_SeparacionSinJubilacion_EscribeElTotalPagado()
        {
            const string uuid = "9C3D0000-0005-4000-8000-000000000005";
            var nomina = new NominaModel { UUID = uuid, TipoNomina = "E" };
            // The severance block carries TotalPagado 90000. Only IsSeparacionIndemnizacion is set
            // on the body below; no retirement flag is set.
            nomina.Percepciones.SeparacionIndemnizacion = new SeparacionIndemnizacionModel { TotalPagado = 90000, NumeroAnoServicio = 6 };
            nomina.Percepciones.PercepcionesReporte = new List<PercepcionReporteModel>
            {
                new PercepcionReporteModel { UUID = uuid, TipoPercepcion = "022", Clave = "P022", Concepto = "Prima por antigüedad", ImporteGravado = 90000 },
            };
            // PercepcionesEncabezados12 names only key P022, the one perception the receipt has.
            var cuerpo = new ParametrosReporteBuilder
            {
                TipoFormatoReporte = TipoFormatoReporte.XLSX,
                TipoReporteEspecializado = TipoReportePersonalizado.NivelComprobanteNomina,
                IsSeparacionIndemnizacion = true,
                ParametrosReporteNomina = new List<ParametrosReporteNomina>
                {
                    new ParametrosReporteNomina { Comprobante = new ComprobanteModel { UUID = uuid, Fecha = new DateTime(2024, 3, 15), Tipo = "N", TimbreFiscal = new TimbreFiscalModel { UUID = uuid } }, Nomina12 = nomina }
                },
                PercepcionesEncabezados12 = new List<PercepcionReporteModel> { new PercepcionReporteModel { Clave = "P022" } },
                ListaColumnasTodasSeleccionadas = new List<string> { "UUID", "Nómina | Percepciones" },
                ListaColumnasNominaSeleccionadas = new List<string> { "Nómina | Percepciones" },
            };
            var ruta = Path.Combine(Path.GetTempPath(), "test019separacion_" + Guid.NewGuid().ToString("N") + ".xlsx");

            using (var reporte = new ReportePersonalizadoExcel())
            {
                reporte.create(cuerpo).save(ruta);
            }

            using (var paquete = new ExcelPackage(new FileInfo(ruta)))
            {
                var hoja = paquete.Workbook.Worksheets[1];
                var encabezados = new List<string>();
                for (int columna = 1; columna <= hoja.Dimension.End.Column; columna++)
                    encabezados.Add(hoja.Cells[1, columna].Text);
                Assert.Equal(90000d, Convert.ToDouble(hoja.Cells[2, encabezados.IndexOf("Nómina | TotalPagado") + 1].Value));
            }
        }

        /// <summary>
        /// The payroll 1.2 report (versions 3.2, 3.3, 4.0 and all versions) by internal key: the keys
        /// "1" and "10" each get only their own amounts, the shorter key's columns don't add the longer
        /// key's.
        /// </summary>
        [Theory]
        [InlineData(TipoVersion.CUATRO_CERO)]
        [InlineData(TipoVersion.AMBOS)]
        [InlineData(TipoVersion.TRES_TRES)]
        [InlineData(TipoVersion.TRES_DOS)]
        public void Nomina12_ClavesConPrefijoComun_CadaColumnaSoloSuImporte(TipoVersion version)
        {
            const string uuid = "9C3D0000-0002-4000-8000-000000000002";
            // The other-payment and incapacity lists are given as empty lists, so the report has
            // none of those entries to write.
            var nomina = new NominaModel { UUID = uuid, TipoNomina = "O", OtrosPagos = new List<OtroPagoModel>(), Incapacidades = new List<IncapacidadModel>() };
            // Key "1" is a prefix of key "10". If keys were matched by prefix, the "1" column
            // would add both amounts, 5000 + 300 = 5300, instead of the expected 5000.
            nomina.Percepciones.PercepcionesReporte = new List<PercepcionReporteModel>
            {
                new PercepcionReporteModel { UUID = uuid, TipoPercepcion = "001", Clave = "1", Concepto = "Sueldo", ImporteGravado = 5000 },
                new PercepcionReporteModel { UUID = uuid, TipoPercepcion = "019", Clave = "10", Concepto = "Horas extra", ImporteGravado = 300 },
            };
            // The deductions use the same two keys, so the same prefix case is checked for 700 and
            // 120.
            nomina.Deducciones.DeduccionModel = new List<DeduccionModel>
            {
                new DeduccionModel { TipoDeduccion = "002", Clave = "1", Concepto = "ISR", Importe = 700 },
                new DeduccionModel { TipoDeduccion = "001", Clave = "10", Concepto = "IMSS", Importe = 120 },
            };
            // With CLAVE_INTERNA, column titles are built from each header entry's Clave and
            // Concepto, e.g. "1 - Sueldo". The header lists fix which columns exist.
            var cuerpo = new ParametrosReporteBuilder
            {
                TipoclaveNomina = TipoclaveNomina.CLAVE_INTERNA,
                ParametrosReporteNomina = new List<ParametrosReporteNomina>
                {
                    new ParametrosReporteNomina { Comprobante = new ComprobanteModel { UUID = uuid, Fecha = new DateTime(2024, 3, 15) }, Nomina12 = nomina }
                },
                PercepcionesEncabezados12 = new List<PercepcionReporteModel> { new PercepcionReporteModel { Clave = "1", Concepto = "Sueldo" }, new PercepcionReporteModel { Clave = "10", Concepto = "Horas extra" } },
                DeduccionesEncabezados12 = new List<DeduccionModel> { new DeduccionModel { Clave = "1", Concepto = "ISR" }, new DeduccionModel { Clave = "10", Concepto = "IMSS" } },
            };
            var ruta = Path.Combine(Path.GetTempPath(), "test019nomina12_" + Guid.NewGuid().ToString("N") + ".xlsx");

            // The factory hands out a writer for the version given; the same data must give the
            // same four amounts for every version in the theory.
            using (IReporter reporte = new ReporteNominaXLSXFactory(version).build())
            {
                reporte.create(cuerpo).save(ruta);
            }

            using (var paquete = new ExcelPackage(new FileInfo(ruta)))
            {
                var hoja = paquete.Workbook.Worksheets[1];
                var encabezados = new List<string>();
                for (int columna = 1; columna <= hoja.Dimension.End.Column; columna++)
                    encabezados.Add(hoja.Cells[1, columna].Text);
                // Reads the row-2 cell under an exact title; row 2 is the single receipt.
                Func<string, object> valor = titulo => hoja.Cells[2, encabezados.IndexOf(titulo) + 1].Value;
                // The perception titles contain two spaces before "Gravado", and the match is
                // exact, so that spacing is part of what is checked.
                Assert.Equal(5000d, Convert.ToDouble(valor("1 - Sueldo |  Gravado")));
                Assert.Equal(300d, Convert.ToDouble(valor("10 - Horas extra |  Gravado")));
                // Deduction titles are key and concept only, with no gravado/exento suffix.
                Assert.Equal(700d, Convert.ToDouble(valor("1 - ISR")));
                Assert.Equal(120d, Convert.ToDouble(valor("10 - IMSS")));
            }
        }

        /// <summary>
        /// The payroll 1.1 report: a receipt's overtime amount lands under its overtime column, and
        /// a receipt without overtime (null list) still writes its net under NETO.
        /// </summary>
        [Fact]
        public void Nomina11_HorasExtras_ImporteBajoSuColumnaYNetoAlineado()
        {
            // Builds a minimal receipt that has only a payroll 1.1 block, with a 2015 date.
            Func<string, ParametrosReporteNomina> recibo = uuid => new ParametrosReporteNomina { Comprobante = new ComprobanteModel { UUID = uuid, Fecha = new DateTime(2015, 3, 15) }, Nomina11 = new Nom11.NominaModel { UUID = uuid } };
            var conHoras = recibo("9C3D0000-0003-4000-8000-000000000003");
            // The first receipt has one overtime entry paid 300 and no perceptions set here.
            conHoras.Nomina11.HorasExtras = new List<Nom11.HorasExtraModel> { new Nom11.HorasExtraModel { TipoHoras = "Dobles", Dias = "1", HoraExtra = "2", ImportePagado = 300 } };
            var sinHoras = recibo("9C3D0000-0004-4000-8000-000000000004");
            // The second receipt never gets HorasExtras set, only one perception of 1000, so its
            // net of 1000 must still land under the NETO title.
            sinHoras.Nomina11.Percepciones.Percepciones = new List<Nom11.PercepcionModel> { new Nom11.PercepcionModel { Clave = "1", Concepto = "Sueldo", ImporteGravado = 1000 } };
            // The two receipts are expected as rows 2 and 3, in list order.
            var cuerpo = new ParametrosReporteBuilder { TipoclaveNomina = TipoclaveNomina.CLAVE_INTERNA, ParametrosReporteNomina = new List<ParametrosReporteNomina> { conHoras, sinHoras } };
            var ruta = Path.Combine(Path.GetTempPath(), "test019nomina11_" + Guid.NewGuid().ToString("N") + ".xlsx");

            using (IReporter reporte = new ReporteNominaV11_V32())
            {
                reporte.create(cuerpo).save(ruta);
            }

            using (var paquete = new ExcelPackage(new FileInfo(ruta)))
            {
                var hoja = paquete.Workbook.Worksheets[1];
                var encabezados = new List<string>();
                for (int columna = 1; columna <= hoja.Dimension.End.Column; columna++)
                    encabezados.Add(hoja.Cells[1, columna].Text);
                Assert.Equal(300d, Convert.ToDouble(hoja.Cells[2, encabezados.IndexOf("Importe Pagado") + 1].Value));
                // Row 3 is the receipt without overtime, and 1000 is its single taxed perception
                // with no deductions.
                Assert.Equal(1000d, Convert.ToDouble(hoja.Cells[3, encabezados.IndexOf("NETO") + 1].Value));
            }
        }

        /// <summary>
        /// The line-item body writer of the custom report saves into a folder that is gone: the
        /// failure reaches the caller instead of passing for a saved report.
        /// </summary>
        [Fact]
        public void CrearBodyConceptos_CarpetaInexistente_FallaAlGuardar()
        {
            // The package manager is initialised with a "Conceptos" sheet before the body writer
            // is handed it.
            var libro = new ExcelPackageManager();
            libro.init("Conceptos");
            var cuerpo = new ParametrosReporteBuilder { TipoFormatoReporte = TipoFormatoReporte.XLSX };
            // Empty line-item, dictionary and list arguments: the body has nothing to write, so
            // only the save path can fail.
            var conceptos = new CrearBodyConceptos(libro, cuerpo, new List<ParametrosReporteConceptos>(), new Dictionary<int, string>(), new List<string>());
            // The Guid-named folder is never created, so the target directory does not exist when
            // save runs.
            var ruta = Path.Combine(Path.GetTempPath(), "test019conceptos_" + Guid.NewGuid().ToString("N"), "conceptos.xlsx");

            // create runs first so that save has a built body to write.
            conceptos.create(cuerpo);
            // ThrowsAny accepts any exception type, including derived ones, since only a visible
            // failure is required, not a particular one.
            Assert.ThrowsAny<Exception>(() => conceptos.save(ruta));
            libro.Dispose();
        }
    }
}
