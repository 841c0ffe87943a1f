using System;
using System.Collections.Generic;
using System.IO;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Model.Pago;
using OfficeOpenXml;
using Reporteador.src;
using Reporteador.src.CDIRelacinados;
using Reporteador.src.Pagos;
using Reporteador.src.Parametros;
using Reporteador.src.Reportes.ComprobantesPagos;
using Xunit;

namespace Tests.Reporteador
{
    public class ComprobantesPagosReporteTests
    {
        /// <summary>
        /// The payment-receipts report goes through its factory into the .xlsx: each receipt's row
        /// carries its UUID and, in "Estado del Pago", its number and the state of its stored code.
        /// </summary>
        [Fact]
        public void ReporteComprobantesPagos_Xlsx_EscribeUUIDYEstadoDelPago()
        {
            var carpeta = Path.Combine(Path.GetTempPath(), "test019pagos_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(carpeta);
            var ruta = Path.Combine(carpeta, "pagos.xlsx");
            var parametros = new ParametrosBuilder()
                .addTipoReportes(TipoReportes.ComplementoPago)
                .addTipoFormato(TipoFormatoReporte.XLSX)
                .addPath(carpeta)
                .Build();
            var cuerpo = new ParametrosReporteBuilder();
            cuerpo.ParametrosReporteComprobantePagos.Add(Pago("7A000000-0001-4000-8000-000000000001", "2", new DateTime(2024, 3, 2)));
            cuerpo.ParametrosReporteComprobantePagos.Add(Pago("7A000000-0002-4000-8000-000000000002", "3", new DateTime(2024, 3, 1)));

            using (var reporte = new ReporteComprobantesPagosFactory().build(parametros))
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
            Assert.Contains("7A000000-0001-4000-8000-000000000001", textos);
            Assert.Contains("7A000000-0002-4000-8000-000000000002", textos);
            Assert.Contains("1 - PARCIALMENTE PAGADO", textos);
            Assert.Contains("2 - PAGADO", textos);
        }

        /// <summary>
        /// Saving into a folder that does not exist reaches the caller as an error instead of
        /// passing for a written report.
        /// </summary>
        [Fact]
        public void ReporteComprobantesPagos_CarpetaInexistente_FallaAlGuardar()
        {
            var ruta = Path.Combine(Path.GetTempPath(), "test019pagos_" + Guid.NewGuid().ToString("N"), "pagos.xlsx");
            var parametros = new ParametrosBuilder().addTipoReportes(TipoReportes.ComplementoPago).addTipoFormato(TipoFormatoReporte.XLSX).Build();
            var cuerpo = new ParametrosReporteBuilder();
            cuerpo.ParametrosReporteComprobantePagos.Add(Pago("7A000000-0003-4000-8000-000000000003", "2", new DateTime(2024, 3, 2)));

            using (var reporte = new ReporteComprobantesPagosFactory().build(parametros))
            {
                Assert.ThrowsAny<Exception>(() => reporte.create(cuerpo).save(ruta));
            }
        }

        /// <summary>
        /// The related-CFDI reports of each version (3.3, 4.0, both) from their factory: a row that
        /// came without its invoice stops create, and a save into a folder that is gone fails, so
        /// neither a partial sheet nor a missing file passes for a written report.
        /// </summary>
        [Fact]
        public void ReporteCFDIRelacionados_Xlsx_ElErrorLlegaAlQueLlama()
        {
            foreach (var version in new[] { TipoVersion.TRES_TRES, TipoVersion.CUATRO_CERO, TipoVersion.AMBOS })
            {
                var parametros = new ParametrosBuilder().addTipoReportes(TipoReportes.CDI_Relacionados).addTipoVersion(version).addTipoFormato(TipoFormatoReporte.XLSX).Build();
                var relacionados = new CFDIRelacionadosModel { TipoRelacion = "01", CFDIRelacionado = new List<CFDIRelacionadoModel> { new CFDIRelacionadoModel { UUIDRelacionado = "7A000000-0010-4000-8000-000000000010" } } };
                var cuerpo = new ParametrosReporteBuilder();
                cuerpo.ParametrosReporteCFDIRelacionados.Add(new ParametrosReporteCFDIRelacionados { CFDIRelacionados = relacionados });
                using (var reporte = new ReporteCFDIRelacionadoFactory().build(parametros))
                    Assert.Throws<NullReferenceException>(() => reporte.create(cuerpo));

                cuerpo.ParametrosReporteCFDIRelacionados[0].Comprobante = new ComprobanteModel { UUID = "7A000000-0011-4000-8000-000000000011", Fecha = new DateTime(2024, 3, 2), Status = "Vigente", Tipo = "I" };
                var ruta = Path.Combine(Path.GetTempPath(), "test019relacionados_" + Guid.NewGuid().ToString("N"), "relacionados.xlsx");
                using (var reporte = new ReporteCFDIRelacionadoFactory().build(parametros))
                {
                    reporte.create(cuerpo);
                    Assert.ThrowsAny<Exception>(() => reporte.save(ruta));
                }
            }
        }

        /// <summary>
        /// The payment reports of each layout and version from their factory: the 3.3 column report
        /// stops create on a payment that came without its invoice, and every one of them fails a
        /// save into a folder that is gone instead of passing for a written report.
        /// </summary>
        [Fact]
        public void ReportePagos_Xlsx_ElErrorLlegaAlQueLlama()
        {
            Func<TipoReporteColumnaFila, TipoVersion, ParametrosReportes> parametros = (orientacion, version) => new ParametrosBuilder()
                .addTipoReportes(TipoReportes.Pago_v1).addTipoVersion(version).addTipoFormato(TipoFormatoReporte.XLSX).addTipoReporteColumnaFila(orientacion).Build();
            var cuerpo = new ParametrosReporteBuilder();
            cuerpo.ParametrosReportePagos.Add(new ParametrosReportePagos { Pago = new PagoModel { Monto = 116, DocumentoRelacionado = new DocumentoRelacionadoModel { IdDocumento = "7A000000-0013-4000-8000-000000000013" } } });
            using (var reporte = new ReportePagosFactory().build(parametros(TipoReporteColumnaFila.COLUMNA, TipoVersion.TRES_TRES)))
                Assert.Throws<NullReferenceException>(() => reporte.create(cuerpo));

            cuerpo.ParametrosReportePagos[0].Comprobante = new ComprobanteModel { UUID = "7A000000-0012-4000-8000-000000000012", Fecha = new DateTime(2024, 3, 2), Status = "Vigente", Tipo = "P", TipoComprobante = "P" };
            foreach (var orientacion in new[] { TipoReporteColumnaFila.COLUMNA, TipoReporteColumnaFila.FILA })
                foreach (var version in new[] { TipoVersion.TRES_TRES, TipoVersion.CUATRO_CERO, TipoVersion.AMBOS })
                {
                    var ruta = Path.Combine(Path.GetTempPath(), "test019pagos_" + Guid.NewGuid().ToString("N"), "pagos.xlsx");
                    using (var reporte = new ReportePagosFactory().build(parametros(orientacion, version)))
                    {
                        reporte.create(cuerpo);
                        Assert.ThrowsAny<Exception>(() => reporte.save(ruta));
                    }
                }
        }

        private static ParametrosComprobanteModel Pago(string uuid, string tipoComprobantePago, DateTime fecha)
        {
            return new ParametrosComprobanteModel
            {
                ComprobantePagosModel = new ComprobantePagosModel
                {
                    UUID = uuid,
                    RFCEmisor = "AAA010101AAA",
                    RFCReceptor = "XAXX010101000",
                    Fecha = fecha,
                    TipoComprobante = "P",
                    Status = "Vigente",
                    Moneda = "XXX",
                    TipoComprobantePago = tipoComprobantePago
                }
            };
        }
    }
}
