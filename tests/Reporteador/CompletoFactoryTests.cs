using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.BlackList;
using Common.src.Model.Impuestos_locales;
using Common.src.Model.Parcial_Construccion;
using OfficeOpenXml;
using Reporteador.src;
using Reporteador.src.Completo;
using Reporteador.src.Conceptos;
using Reporteador.src.Impl;
using Reporteador.src.IO.Completo.XLSX.Especializados.Completo_Impuestos_Locales;
using Reporteador.src.IO.Conceptos.XLSX;
using Reporteador.src.IO.ConceptosCuentaTercerosClave.XLSX;
using Reporteador.src.Parametros;
using Reporteador.src.Parametros.Especializado.ConceptosClaves;
using Reporteador.src.Reportes.BlackList.XLSX;
using Xunit;

namespace Tests.Reporteador
{
    public class CompletoFactoryTests
    {
        /// <summary>
        /// The complete report of CFDI 4.0 receipts goes through its factory (the one ReporteadorSAT
        /// maps ReporteCompleto to) into the EPPlus workbook: the .xlsx holds each receipt's UUID.
        /// </summary>
        [Fact]
        public void ReporteCompleto40_Xlsx_EscribeUnRenglonPorComprobante()
        {
            var carpeta = Path.Combine(Path.GetTempPath(), "test019_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(carpeta);
            var ruta = Path.Combine(carpeta, "completo.xlsx");
            var parametros = new ParametrosBuilder()
                .addTipoReportes(TipoReportes.ReporteCompleto)
                .addTipoVersion(TipoVersion.CUATRO_CERO)
                .addTipoFormato(TipoFormatoReporte.XLSX)
                .addPath(carpeta)
                .Build();
            var cuerpo = new ParametrosReporteBuilder();
            cuerpo.ParametrosReporteCompleto.Add(new ParametrosReporteCompleto { Comprobante = Comprobante("6F1E2D3C-0001-4000-8000-000000000001", 1160) });
            cuerpo.ParametrosReporteCompleto.Add(new ParametrosReporteCompleto { Comprobante = Comprobante("6F1E2D3C-0002-4000-8000-000000000002", 580) });

            using (var reporte = new CompletoFactory().build(parametros))
            {
                reporte.create(cuerpo).save(ruta);
            }

            var textos = new List<string>();
            using (var paquete = new ExcelPackage(new FileInfo(ruta)))
            {
                var hoja = paquete.Workbook.Worksheets[1];
                foreach (var celda in hoja.Cells[hoja.Dimension.Address])
                    textos.Add(celda.Text);
            }
            Assert.Contains("6F1E2D3C-0001-4000-8000-000000000001", textos);
            Assert.Contains("6F1E2D3C-0002-4000-8000-000000000002", textos);
        }

        /// <summary>
        /// Rows of a line without a tax, or of an invoice without a local tax node, keep the
        /// header's columns, and the 25101503 section of the third-party by key report is written
        /// once.
        /// </summary>
        [Fact]
        public void Reportes_SinImpuesto_QuedanBajoSusEncabezados()
        {
            // Local taxes: the invoice without a node still gets its (zero) local tax cells.
            var conLocal = Comprobante("6F1E2D3C-0011-4000-8000-000000000011", 1160);
            conLocal.ImpuestoLocalModel = new ImpuestoLocalModel { TotalImpuestosTrasladados = 30 };
            conLocal.ImpuestoLocalModel.ImpuestoLocalTraslados.Add(new ImpuestoLocalTrasladadoModel { Impuesto = "ISH", Tasa = "3", Importe = 30 });
            var sinLocal = Comprobante("6F1E2D3C-0012-4000-8000-000000000012", 580);
            var cuerpo = new ParametrosReporteBuilder();
            cuerpo.ParametrosReporteCompleto.Add(new ParametrosReporteCompleto { Comprobante = conLocal });
            cuerpo.ParametrosReporteCompleto.Add(new ParametrosReporteCompleto { Comprobante = sinLocal });
            var libro = new ExcelPackageManager();
            new ReporteCompletoImpuestosLocales(libro).create(cuerpo);
            Assert.Equal<object>(sinLocal.SubTotal, Celda(libro.getWorksheet(), sinLocal.UUID, "Subtotal"));

            // Concepts: a line without transferred taxes still writes the two transferred totals.
            var retenido = new ConceptoImpuestoRetenidoModel { Base = 1000, Impuesto = "001", TipoFactor = "Tasa", TasaCouta = "0.100000", Importe = 100 };
            cuerpo.ParametrosReporteConceptos = new[] { new ParametrosReporteConceptos { Comprobante = sinLocal, Concepto = new ConceptoModel { Importe = 1000, ConceptoImpuestosRetenidos = new List<ConceptoImpuestoRetenidoModel> { retenido } } } };
            libro = new ExcelPackageManager();
            new ReporteConceptosTodos(libro).create(cuerpo);
            Assert.Equal<object>(1000.0, Celda(libro.getWorksheet(), sinLocal.UUID, "Retenido - Base 1"));

            // Third party by key: one 25101503 line gives one 25101503 row.
            var claves = cuerpo.ParametrosReporteConceptosTerceroClaveEspecializados;
            foreach (var p in claves.GetType().GetProperties().Where(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(IEnumerable<>)))
                p.SetValue(claves, Array.CreateInstance(p.PropertyType.GetGenericArguments()[0], 0));
            claves.ParametrosConceptosClave25101503 = new[] { new ParametrosConceptosClave25101503 { Comprobante = sinLocal, Concepto = new ConceptoModel { ClaveProductoServicio = "25101503", Importe = 500 } } };
            libro = new ExcelPackageManager();
            new ReporteConceptosCuentaTerceroClaveTodas(libro).create(cuerpo);
            var hoja = libro.getWorksheet();
            Assert.Single(hoja.Cells[hoja.Dimension.Address].Where(c => c.Text == sinLocal.UUID));
        }

        /// <summary>
        /// The 3.2 line-item report from its factory: a line item that came without its invoice
        /// stops create, and a save into a folder that is gone fails, so neither a partial sheet nor
        /// a missing file is taken as written.
        /// </summary>
        [Fact]
        public void ReporteConceptos32_Xlsx_ElErrorLlegaAlQueLlama()
        {
            var parametros = new ParametrosBuilder().addTipoReportes(TipoReportes.Conceptos).addTipoVersion(TipoVersion.TRES_DOS).addTipoFormato(TipoFormatoReporte.XLSX).Build();
            var cuerpo = new ParametrosReporteBuilder { ParametrosReporteConceptos = new[] { new ParametrosReporteConceptos { Concepto = new ConceptoModel { Importe = 100 } } } };
            using (var reporte = new ConceptosFactory().build(parametros))
                Assert.Throws<NullReferenceException>(() => reporte.create(cuerpo));

            cuerpo.ParametrosReporteConceptos = new[] { new ParametrosReporteConceptos { Comprobante = Comprobante("6F1E2D3C-0021-4000-8000-000000000021", 116), Concepto = new ConceptoModel { Importe = 100 } } };
            var ruta = Path.Combine(Path.GetTempPath(), "test019_" + Guid.NewGuid().ToString("N"), "conceptos.xlsx");
            using (var reporte = new ConceptosFactory().build(parametros))
                Assert.ThrowsAny<Exception>(() => reporte.create(cuerpo).save(ruta));
        }

        /// <summary>
        /// The local-tax reports (3.3, 4.0, all versions, and all with or without local taxes) and the
        /// private-schools report, as ReporteadorSAT hands them out: an invoice stored without a status
        /// stops create, and a save into a folder that is gone fails; so does such a save of the
        /// construction-services report for all versions. So neither a partial sheet nor a missing
        /// file is taken as written.
        /// </summary>
        [Fact]
        public void ReportesEspecializados_Xlsx_ElErrorLlegaAlQueLlama()
        {
            var casos = new List<Tuple<TipoReportes, TipoVersion>>
            {
                Tuple.Create(TipoReportes.Impuestos_Locales_v3_3, TipoVersion.TRES_TRES),
                Tuple.Create(TipoReportes.Impuestos_Locales_v3_3, TipoVersion.CUATRO_CERO),
                Tuple.Create(TipoReportes.Impuestos_Locales_v3_3, TipoVersion.AMBOS),
                Tuple.Create(TipoReportes.ReporteSinOCon_ImpuestosLocales, TipoVersion.AMBOS),
                Tuple.Create(TipoReportes.Institucion_educativa_privada_v3_3, TipoVersion.AMBOS),
            };
            var ruta = Path.Combine(Path.GetTempPath(), "test019_" + Guid.NewGuid().ToString("N"), "reporte.xlsx");
            foreach (var caso in casos)
            {
                var parametros = new ParametrosBuilder().addTipoReportes(caso.Item1).addTipoVersion(caso.Item2).addTipoFormato(TipoFormatoReporte.XLSX).Build();
                var sinStatus = Comprobante("6F1E2D3C-0031-4000-8000-000000000031", 116);
                sinStatus.Status = null;
                var cuerpo = new ParametrosReporteBuilder();
                cuerpo.ParametrosReporteCompleto.Add(new ParametrosReporteCompleto { Comprobante = sinStatus });
                using (var reporte = ReporteadorSAT.InitializeFactories().ExecuteCreation(caso.Item1, parametros))
                    Assert.Throws<NullReferenceException>(() => reporte.create(cuerpo));

                cuerpo = new ParametrosReporteBuilder();
                cuerpo.ParametrosReporteCompleto.Add(new ParametrosReporteCompleto { Comprobante = Comprobante("6F1E2D3C-0032-4000-8000-000000000032", 116) });
                using (var reporte = ReporteadorSAT.InitializeFactories().ExecuteCreation(caso.Item1, parametros))
                    Assert.ThrowsAny<Exception>(() => reporte.create(cuerpo).save(ruta));
            }

            var construccion = new ParametrosBuilder().addTipoReportes(TipoReportes.Complemento_ServicioParcialConstruccion).addTipoVersion(TipoVersion.AMBOS).addTipoFormato(TipoFormatoReporte.XLSX).Build();
            var conObra = Comprobante("6F1E2D3C-0033-4000-8000-000000000033", 116);
            conObra.ParcialConstruccion = new ParcialConstruccionModel { NumeroPerLicoAut = "LIC-1" };
            var cuerpoObra = new ParametrosReporteBuilder();
            cuerpoObra.ParametrosReporteCompleto.Add(new ParametrosReporteCompleto { Comprobante = conObra });
            using (var reporte = ReporteadorSAT.InitializeFactories().ExecuteCreation(TipoReportes.Complemento_ServicioParcialConstruccion, construccion))
                Assert.ThrowsAny<Exception>(() => reporte.create(cuerpoObra).save(ruta));
        }

        /// <summary>
        /// The black-list report writes a taxpayer's non-existent operation under its own headers:
        /// the presumption's DOF date under "Fecha publicación DOF presunto", and the columns after
        /// "Fecha actualización operación" keep their own values.
        /// </summary>
        [Fact]
        public void ReporteBlackList_Operacion_QuedaBajoSusEncabezados()
        {
            var contribuyente = new BlackContribuyentesModel { RFC = "AAA010101AAA" };
            contribuyente.OperacionesInexistentes.Add(new BlackOperacionesInexistentesModel { Situacion = "Definitivo", FechaPublicadoDOFPresunto = new DateTime(2020, 5, 4), FechaPublicadoDofSentencia = new DateTime(2022, 7, 8), SentenciaDesde = "Primera instancia" });
            var cuerpo = new ParametrosReporteBuilder { ParametrosBlackLists = new List<ParametrosBlackList> { new ParametrosBlackList { Contribuyentes = contribuyente } } };
            var libro = new ExcelPackageManager();
            new ReporteBlackListXLSX(libro).create(cuerpo);
            Assert.Contains("2020", (string)Celda(libro.getWorksheet(), "AAA010101AAA", " 1 - Fecha publicación DOF presunto"));
            Assert.Equal("Primera instancia", Celda(libro.getWorksheet(), "AAA010101AAA", " 1 - Sentencia desde"));
        }

        private static object Celda(ExcelWorksheet hoja, string uuid, string encabezado)
        {
            var celdas = hoja.Cells[hoja.Dimension.Address];
            int columna = celdas.First(c => c.Start.Row == 1 && c.Text == encabezado).Start.Column;
            int renglon = celdas.First(c => c.Text == uuid).Start.Row;
            return hoja.Cells[renglon, columna].Value;
        }

        private static ComprobanteModel Comprobante(string uuid, double total)
        {
            return new ComprobanteModel
            {
                UUID = uuid,
                Version = "4.0",
                Fecha = new DateTime(2024, 3, 1, 10, 0, 0),
                Tipo = "I",
                TipoComprobante = "I",
                Status = "Vigente",
                Moneda = "MXN",
                SubTotal = total / 1.16,
                Total = total,
                Emisor = new EmisorModel { RFC = "AAA010101AAA", Nombre = "EMISOR", RegimenFiscal = "601" },
                Receptor = new ReceptorModel { RFC = "XAXX010101000", Nombre = "PUBLICO EN GENERAL", UsoCFDI = "S01" },
                TimbreFiscal = new TimbreFiscalModel { UUID = uuid, FechaTimbrado = new DateTime(2024, 3, 1, 10, 5, 0) }
            };
        }
    }
}
