/*
 * Tests that the specialized XLSX reports write the right cells, by reading each workbook back
 * with EPPlus. The first three tests import XML into a fresh database through Importacion. They
 * then load the stored invoices with ProcedenciaFactory.getAll and pass them, through
 * ParametrosBuilder, to GeneraradorReporteImpl.generar. After that they open the only .xlsx found
 * in the report folder. The remaining tests build the models in memory, call a report's create and
 * then save, and read the saved file. XmlTerceros writes the CFDI 3.3 invoices the import tests
 * store: one 1000.00 line per key, each on behalf of a third party and with no taxes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Parametros;
using OfficeOpenXml;
using Reporteador.src;
using Reporteador.src.Impl;
using Reporteador.src.Impl.Utils;
using Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX;
using Reporteador.src.IO.Completo.XLSX.Especializados.CompletoConversionDolarPeso.Todas;
using Reporteador.src.IO.Completo.XLSX.Especializados.CompletoEspecializadoTodos_2.Todas;
using Reporteador.src.Parametros;
using Reporteador.src.Parametros.Especializado.ConceptosClaves;
using Tests.Negocio;
using Tests.Support;
using Xunit;

namespace Tests.Reporteador
{
    public class ReportesEspecializadosTests
    {
        /// <summary>
        /// "V4.0 -Reporte Completo Especializado 3" of the reports screen (version 4.0, kind
        /// Norvinix) is mapped and written: the stored CFDI comes out in the .xlsx.
        /// </summary>
        [Fact]
        public void ReporteNorvinix40_DeUnComprobanteGuardado_EscribeSuUUID()
        {
            // Importar recreates the database and deletes {temp}/catal_norvinix recursively before
            // importing, so the Reportes folder created next starts empty; that is what lets
            // Assert.Single find exactly this run's workbook.
            var startup = Importacion.Importar("catal_norvinix", new[] { "EKU9003173C9" }, (RecepcionPagosTests.UuidFactura, RecepcionPagosTests.FacturaPPD));
            var conexion = startup.getConnection();
            string carpeta = Path.Combine(Path.GetTempPath(), "catal_norvinix", "Reportes");
            Directory.CreateDirectory(carpeta);
            var busqueda = new ParametrosBusquedaSQL { TipoProcedencia = TipoProcedencia.LISTADO_SAT };
            // getAll reads the invoices the import stored for version 4.0; the same list sets both
            // the CFDI count and the invoices the report receives.
            var procedencia = new ProcedenciaFactory(busqueda, conexion, TipoVersion.CUATRO_CERO, global::Negocio.Startup.Configuracion).getAll();
            var parametros = new ParametrosBuilder()
                .addTipoVersion(TipoVersion.CUATRO_CERO)
                .addTipoFormato(TipoFormatoReporte.XLSX)
                .addTipoReportes(TipoReportes.Norvinix)
                .addTipoProcedencia(TipoProcedencia.LISTADO_SAT)
                .addPath(carpeta)
                .addIDBConnection(conexion)
                .addConfiguraciones(global::Negocio.Startup.Configuracion)
                .addParametrosSQL(busqueda)
                .addTotalCFDIs(procedencia.comprobantes.Count())
                .addComprobantes(procedencia.comprobantes)
                .Build();

            // Record.Exception returns the thrown exception instead of failing the test here, so
            // the assertions below can still inspect the file.
            var error = Record.Exception(() => new GeneraradorReporteImpl(parametros).generar());

            // Only no exception or a Win32Exception passes; any other kind fails, with its full
            // text as the message. The workbook is checked either way, so it must already be saved
            // when a Win32Exception is thrown.
            Assert.True(error == null || error is System.ComponentModel.Win32Exception, error?.ToString());
            string archivo = Assert.Single(Directory.GetFiles(carpeta, "*.xlsx"));
            using (var paquete = new ExcelPackage(new FileInfo(archivo)))
            {
                var hoja = paquete.Workbook.Worksheets[1];
                // Dimension.Address spans the used range of the sheet, so the UUID may sit in any
                // cell of it.
                Assert.Contains(RecepcionPagosTests.UuidFactura, hoja.Cells[hoja.Dimension.Address].Select(c => c.Text));
            }
        }

        /// <summary>
        /// "Conceptos terceros por clave en fila" of two stored CFDI 3.3, each with one line on
        /// behalf of a third party: each invoice's row holds its own line only, and its six closing
        /// totals are its own (third-party subtotal, taxes and total, then the invoice's).
        /// </summary>
        [Fact]
        public void ReporteConceptosTercerosClaveFila33_CadaRenglonLlevaSoloLosConceptosDeSuComprobante()
        {
            // Distinct UUIDs let each invoice's row be located by its own identifier.
            const string uuid1 = "5E4B2D3C-0001-4A4B-8C8D-111111111111";
            const string uuid2 = "5E4B2D3C-0002-4A4B-8C8D-222222222222";
            // Both invoices use the same key and differ only in description, so the description
            // shows which line landed in which row.
            var startup = Importacion.Importar("rep_terceros_fila", new[] { "EKU9003173C9" },
                (uuid1, XmlTerceros(uuid1, ("84111506", "Servicio uno"))), (uuid2, XmlTerceros(uuid2, ("84111506", "Servicio dos"))));
            var conexion = startup.getConnection();
            string carpeta = Path.Combine(Path.GetTempPath(), "rep_terceros_fila", "Reportes");
            Directory.CreateDirectory(carpeta);
            var busqueda = new ParametrosBusquedaSQL { TipoProcedencia = TipoProcedencia.LISTADO_SAT };
            // Version 3.3 here matches the Version attribute XmlTerceros writes.
            var procedencia = new ProcedenciaFactory(busqueda, conexion, TipoVersion.TRES_TRES, global::Negocio.Startup.Configuracion).getAll();
            var parametros = new ParametrosBuilder()
                .addTipoVersion(TipoVersion.TRES_TRES)
                .addTipoFormato(TipoFormatoReporte.XLSX)
                .addTipoReportes(TipoReportes.ReporteConceptosTercerosClaveFila)
                .addTipoProcedencia(TipoProcedencia.LISTADO_SAT)
                .addPath(carpeta)
                .addIDBConnection(conexion)
                .addConfiguraciones(global::Negocio.Startup.Configuracion)
                .addParametrosSQL(busqueda)
                .addTotalCFDIs(procedencia.comprobantes.Count())
                .addComprobantes(procedencia.comprobantes)
                .Build();

            var error = Record.Exception(() => new GeneraradorReporteImpl(parametros).generar());

            Assert.True(error == null || error is System.ComponentModel.Win32Exception, error?.ToString());
            string archivo = Assert.Single(Directory.GetFiles(carpeta, "*.xlsx"));
            using (var paquete = new ExcelPackage(new FileInfo(archivo)))
            {
                var hoja = paquete.Workbook.Worksheets[1];
                // Range(2, End.Row - 1) yields rows 2 through End.Row, skipping header row 1; with
                // End.Row = 3 it gives rows 2 and 3.
                var renglones = Enumerable.Range(2, hoja.Dimension.End.Row - 1)
                    .Select(r => hoja.Cells[r, 1, r, hoja.Dimension.End.Column].Select(c => c.Text).ToList()).ToList();
                // Assert.Single fails if the UUID is in no row or in more than one, so each
                // invoice must occupy exactly one row.
                var renglon1 = Assert.Single(renglones, r => r.Contains(uuid1));
                var renglon2 = Assert.Single(renglones, r => r.Contains(uuid2));
                Assert.Contains("Servicio uno", renglon1);
                Assert.DoesNotContain("Servicio dos", renglon1);
                Assert.Contains("Servicio dos", renglon2);
                Assert.DoesNotContain("Servicio uno", renglon2);
                foreach (int r in Enumerable.Range(2, hoja.Dimension.End.Row - 1))
                {
                    // Empty cells are dropped, so the last six non-null values are the closing
                    // totals wherever the last column falls.
                    var celdas = hoja.Cells[r, 1, r, hoja.Dimension.End.Column].Where(c => c.Value != null).ToList();
                    // With fewer than six non-null cells, Skip gets a negative count and skips
                    // nothing, so the sequence is not six long and the comparison below fails.
                    var totales = celdas.Skip(celdas.Count - 6).Select(c => System.Convert.ToDouble(c.Value));
                    // Each invoice has one 1000.00 line and no taxes, so both the third-party
                    // triple and the invoice triple are subtotal 1000, taxes 0, total 1000.
                    Assert.Equal(new double[] { 1000, 0, 1000, 1000, 0, 1000 }, totales);
                }
            }
        }

        /// <summary>
        /// "Conceptos cuenta terceros por claves (columna)" of a stored CFDI 3.3 with a line of key
        /// 90111501 and one of key 80131500, both on behalf of a third party: the sheet holds both
        /// lines, each in its key's section.
        /// </summary>
        [Fact]
        public void ReporteConceptosTercerosClave33_EscribeLosConceptosDeCadaClave()
        {
            // One invoice holding two lines with different keys; both must appear, each under its
            // key's section.
            const string uuid = "5E4B2D3C-0004-4A4B-8C8D-444444444444";
            var startup = Importacion.Importar("rep_terceros_clave", new[] { "EKU9003173C9" },
                (uuid, XmlTerceros(uuid, ("90111501", "Hospedaje"), ("80131500", "Renta de local"))));
            var conexion = startup.getConnection();
            string carpeta = Path.Combine(Path.GetTempPath(), "rep_terceros_clave", "Reportes");
            Directory.CreateDirectory(carpeta);
            var busqueda = new ParametrosBusquedaSQL { TipoProcedencia = TipoProcedencia.LISTADO_SAT };
            var procedencia = new ProcedenciaFactory(busqueda, conexion, TipoVersion.TRES_TRES, global::Negocio.Startup.Configuracion).getAll();
            var parametros = new ParametrosBuilder()
                .addTipoVersion(TipoVersion.TRES_TRES)
                .addTipoFormato(TipoFormatoReporte.XLSX)
                .addTipoReportes(TipoReportes.ReporteConceptosTercerosClave)
                .addTipoProcedencia(TipoProcedencia.LISTADO_SAT)
                .addPath(carpeta)
                .addIDBConnection(conexion)
                .addConfiguraciones(global::Negocio.Startup.Configuracion)
                .addParametrosSQL(busqueda)
                .addTotalCFDIs(procedencia.comprobantes.Count())
                .addComprobantes(procedencia.comprobantes)
                .Build();

            var error = Record.Exception(() => new GeneraradorReporteImpl(parametros).generar());

            Assert.True(error == null || error is System.ComponentModel.Win32Exception, error?.ToString());
            string archivo = Assert.Single(Directory.GetFiles(carpeta, "*.xlsx"));
            using (var paquete = new ExcelPackage(new FileInfo(archivo)))
            {
                var hoja = paquete.Workbook.Worksheets[1];
                // Dimension is null on a sheet with no cells; the empty list then makes the
                // Contains checks fail with a message instead of a NullReferenceException.
                var textos = hoja.Dimension == null ? new List<string>() : hoja.Cells[hoja.Dimension.Address].Select(c => c.Text).ToList();
                Assert.Contains("Hospedaje", textos);
                Assert.Contains("Renta de local", textos);
            }
        }

        /// <summary>
        /// "Conceptos terceros por clave" (3.3, 4.0 and both) of a line item with IVA at 8 % and an
        /// IEPS: the IVA, rate and base columns hold the IVA entry's own figures; the total keeps
        /// every transferred tax.
        /// </summary>
        [Theory]
        [InlineData(TipoVersion.TRES_TRES)]
        [InlineData(TipoVersion.CUATRO_CERO)]
        [InlineData(TipoVersion.AMBOS)]
        public void ReporteConceptosTercerosClave_IvaAlOcho_EscribeSuTasaYSuBase(TipoVersion version)
        {
            const string uuid = "5E4B2D3C-0003-4A4B-8C8D-333333333333";
            // The report parameters are built by hand rather than from a database.
            var claves = new ParametrosReporteConceptosTerceroClaveEspecializado();
            // Every generic-typed property receives an empty array of its element type, so key
            // sections other than 83111501 hold no entries instead of null.
            foreach (var propiedad in claves.GetType().GetProperties().Where(p => p.PropertyType.IsGenericType))
                propiedad.SetValue(claves, Array.CreateInstance(propiedad.PropertyType.GetGenericArguments()[0], 0));
            // Only key 83111501 gets an entry: one 100.00 line with IVA (002) at 0.08 = 8 and IEPS
            // (003) at 0.03 = 3.
            claves.ParametrosConceptosClave83111501 = new[] { new ParametrosConceptosClave83111501
            {
                // The empty TimbreFiscal object and the Vigente status are set alongside the UUID,
                // which is what locates the row later.
                Comprobante = new ComprobanteModel { UUID = uuid, Fecha = new DateTime(2024, 3, 1), TimbreFiscal = new TimbreFiscalModel(), Status = "Vigente", TipoComprobante = "I" },
                Concepto = new ConceptoModel { ClaveProductoServicio = "83111501", Importe = 100, ConceptoImpuestosTrasladados = new List<ConceptoImpuestoTrasladadoModel>
                {
                    new ConceptoImpuestoTrasladadoModel { Impuesto = "002", TipoFactor = "Tasa", TasaCouta = "0.080000", Base = 100, Importe = 8 },
                    new ConceptoImpuestoTrasladadoModel { Impuesto = "003", TipoFactor = "Tasa", TasaCouta = "0.030000", Base = 100, Importe = 3 },
                } },
            } };
            // A Guid in the file name keeps the three theory cases from writing to the same path.
            string ruta = Path.Combine(Path.GetTempPath(), "rep_terceros_clave_" + Guid.NewGuid().ToString("N") + ".xlsx");

            // The factory is built per version, so each version's layout must put these figures in
            // the same columns.
            var reporte = new ReporteConceptosCuentaTercerosCLaveXLSXFactory(version).build();
            reporte.create(new ParametrosReporteBuilder { ParametrosReporteConceptosTerceroClaveEspecializados = claves }).save(ruta);

            using (var paquete = new ExcelPackage(new FileInfo(ruta)))
            {
                var hoja = paquete.Workbook.Worksheets[1];
                // Single also fails if the UUID heads more than one row. The expected values trace
                // as: IVA amount 8, rate 0.08 (the IEPS rate 0.03 must not appear), base 100, and
                // total 100 + 8 + 3 = 111.
                int r = Enumerable.Range(1, hoja.Dimension.End.Row).Single(f => hoja.Cells[f, 1].Text == uuid);
                // Total Trasladado IVA, Tasa, Base, Importe Total
                Assert.Equal(new[] { 8, 0.08, 100, 111 }, new[] { 19, 21, 22, 23 }.Select(c => Convert.ToDouble(hoja.Cells[r, c].Value)));
            }
        }

        /// <summary>
        /// The dollar-peso conversion report and "Completo especializado 2" (3.3, 4.0 and both)
        /// from their factories: an invoice without a status stops create, and a save into a
        /// folder that is gone fails, so neither a partial sheet nor a missing file is taken as
        /// written.
        /// </summary>
        [Fact]
        public void ReportesEspecializados_Xlsx_ElErrorLlegaAlQueLlama()
        {
            // Each entry pairs a builder with a version; the specialized report 2 factory is run
            // once per version, the dollar-peso one only with AMBOS.
            var reportes = new (Func<ParametrosReportes, IReporter> build, TipoVersion version)[]
            {
                (p => new ReporteCompletoEspecializadoDolarPeso_Factory().build(p), TipoVersion.AMBOS),
                (p => new ReporteCompletoEspecializado_2_Factory().build(p), TipoVersion.TRES_TRES),
                (p => new ReporteCompletoEspecializado_2_Factory().build(p), TipoVersion.CUATRO_CERO),
                (p => new ReporteCompletoEspecializado_2_Factory().build(p), TipoVersion.AMBOS),
            };
            foreach (var (build, version) in reportes)
            {
                // The parameters carry only version and format, which is all the factory's build
                // receives.
                var parametros = new ParametrosBuilder().addTipoVersion(version).addTipoFormato(TipoFormatoReporte.XLSX).Build();
                // Status is left null so that create throws a NullReferenceException, the exact
                // type asserted below.
                var comprobante = new ComprobanteModel { UUID = "6F1E2D3C-0083-4000-8000-000000000083", Fecha = new DateTime(2024, 3, 1), Status = null, TipoComprobante = "I", Moneda = "MXN", SubTotal = 100, Total = 116 };
                var cuerpo = new ParametrosReporteBuilder { ParametrosReporteCompleto = new List<ParametrosReporteCompleto> { new ParametrosReporteCompleto { Comprobante = comprobante } } };
                // The using disposes each report even when create throws; a fresh report is built
                // for the save check so the failed instance is not reused.
                using (var reporte = build(parametros))
                    Assert.Throws<NullReferenceException>(() => reporte.create(cuerpo));

                // The same comprobante object is referenced by cuerpo, so setting Status here lets
                // the second create succeed.
                comprobante.Status = "Vigente";
                // The Guid-named parent folder is never created, so save must fail; ThrowsAny
                // accepts any exception type.
                var ruta = Path.Combine(Path.GetTempPath(), "rep_especializado_" + Guid.NewGuid().ToString("N"), "reporte.xlsx");
                using (var reporte = build(parametros))
                    Assert.ThrowsAny<Exception>(() => reporte.create(cuerpo).save(ruta));
            }
        }

        /// <summary>
        /// The dollar-peso conversion report adds each invoice's total in pesos: a 100 USD invoice
        /// at 17.50 and a 116 MXN invoice give 1,866.00 of income, not 216.
        /// </summary>
        [Fact]
        public void ReporteDolarPeso_SumaLosTotalesEnPesos()
        {
            var parametros = new ParametrosBuilder().addTipoVersion(TipoVersion.AMBOS).addTipoFormato(TipoFormatoReporte.XLSX).Build();
            // 100 USD at 17.50 is 1,750 pesos; with the 116 MXN invoice the income total is 1,750
            // + 116 = 1,866.
            var dolares = new ComprobanteModel { UUID = "6F1E2D3C-0080-4000-8000-000000000080", Fecha = new DateTime(2024, 3, 1), Status = "Vigente", TipoComprobante = "I", Moneda = "USD", TipoCambio = "17.50", SubTotal = 100, Total = 100 };
            var pesos = new ComprobanteModel { UUID = "6F1E2D3C-0080-4000-8000-000000000081", Fecha = new DateTime(2024, 3, 2), Status = "Vigente", TipoComprobante = "I", Moneda = "MXN", SubTotal = 100, Total = 116 };
            var cuerpo = new ParametrosReporteBuilder { ParametrosReporteCompleto = new List<ParametrosReporteCompleto> { new ParametrosReporteCompleto { Comprobante = dolares }, new ParametrosReporteCompleto { Comprobante = pesos } } };
            var ruta = Path.Combine(Path.GetTempPath(), "rep_dolarpeso_" + Guid.NewGuid().ToString("N") + ".xlsx");
            using (var reporte = new ReporteCompletoEspecializadoDolarPeso_Factory().build(parametros))
                reporte.create(cuerpo).save(ruta);
            using (var paquete = new ExcelPackage(new FileInfo(ruta)))
            {
                var hoja = paquete.Workbook.Worksheets[1];
                // First throws if the label is missing, which also fails the test.
                var etiqueta = hoja.Cells[hoja.Dimension.Address].First(c => c.Text == "TOTAL INGRESOS :");
                // The amount is read from column 4 of the label's row and compared to two decimal
                // places.
                Assert.Equal(1866.0, Convert.ToDouble(hoja.Cells[etiqueta.Start.Row, 4].Value), 2);
            }
        }

        /// <summary>
        /// Builds a stamped CFDI 3.3 with one line per (key, description) pair, each 1000.00 and
        /// carrying a PorCuentadeTerceros complement. SubTotal and Total are the line count times
        /// 1000; two lines give "2000.00". The UUID is placed in the TimbreFiscalDigital
        /// complement, and doubled quotes are literal quotes in the verbatim interpolated string.
        /// </summary>
        private static string XmlTerceros(string uuid, params (string clave, string descripcion)[] conceptos)
        {
            return
$@"<?xml version=""1.0"" encoding=""UTF-8""?>
<cfdi:Comprobante xmlns:cfdi=""http://www.sat.gob.mx/cfd/3"" xmlns:tfd=""http://www.sat.gob.mx/TimbreFiscalDigital"" xmlns:terceros=""http://www.sat.gob.mx/terceros""
  Version=""3.3"" Serie=""T"" Folio=""1"" Fecha=""2024-03-01T10:00:00"" Sello=""c2VsbG8="" NoCertificado=""00001000000500000001"" Certificado=""Y2VydA==""
  SubTotal=""{conceptos.Length * 1000}.00"" Moneda=""MXN"" Total=""{conceptos.Length * 1000}.00"" TipoDeComprobante=""I"" MetodoPago=""PUE"" FormaPago=""03"" LugarExpedicion=""06600"">
  <cfdi:Emisor Rfc=""EKU9003173C9"" Nombre=""ESCUELA KEMPER URGATE"" RegimenFiscal=""601""/>
  <cfdi:Receptor Rfc=""XIA190128J61"" Nombre=""XENON INDUSTRIAL ARTICLES"" UsoCFDI=""G03""/>
  <cfdi:Conceptos>{string.Concat(conceptos.Select(c => $@"
    <cfdi:Concepto ClaveProdServ=""{c.clave}"" Cantidad=""1"" ClaveUnidad=""E48"" Descripcion=""{c.descripcion}"" ValorUnitario=""1000.00"" Importe=""1000.00"">
      <cfdi:ComplementoConcepto>
        <terceros:PorCuentadeTerceros version=""1.1"" rfc=""MAG041126GT8"" nombre=""TERCERO DE EJEMPLO""/>
      </cfdi:ComplementoConcepto>
    </cfdi:Concepto>"))}
  </cfdi:Conceptos>
  <cfdi:Complemento>
    <tfd:TimbreFiscalDigital Version=""1.1"" UUID=""{uuid}"" FechaTimbrado=""2024-03-01T10:00:00"" RfcProvCertif=""SAT970701NN3"" SelloCFD=""c2VsbG8="" NoCertificadoSAT=""00001000000500000002"" SelloSAT=""c2F0""/>
  </cfdi:Complemento>
</cfdi:Comprobante>";
        }
    }
}
