using System;
using System.Collections.Generic;
using System.IO;
using Common.src.Enum;
using Common.src.Model.Pago;
using OfficeOpenXml;
using Reporteador.src;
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
            // A new GUID-named folder for each run, so a workbook left by an earlier run can never
            // satisfy the assertions below. The "N" format gives 32 hex digits with no hyphens.
            var carpeta = Path.Combine(Path.GetTempPath(), "test019pagos_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(carpeta);
            var ruta = Path.Combine(carpeta, "pagos.xlsx");
            var parametros = new ParametrosBuilder()
                .addTipoReportes(TipoReportes.ComplementoPago)
                .addTipoFormato(TipoFormatoReporte.XLSX)
                .addPath(carpeta)
                .Build();
            var cuerpo = new ParametrosReporteBuilder();
            // The dates run backwards from the order the receipts are added. The assertions use
            // Contains, so they hold whatever order the rows are written in.
            cuerpo.ParametrosReporteComprobantePagos.Add(Pago("7A000000-0001-4000-8000-000000000001", "2", new DateTime(2024, 3, 2)));
            cuerpo.ParametrosReporteComprobantePagos.Add(Pago("7A000000-0002-4000-8000-000000000002", "3", new DateTime(2024, 3, 1)));

            // The workbook is opened for reading only after this block has disposed the reporter.
            using (var reporte = new ReporteComprobantesPagosFactory().build(parametros))
            {
                reporte.create(cuerpo).save(ruta);
            }

            var textos = new List<string>();
            using (var paquete = new ExcelPackage(new FileInfo(ruta)))
            {
                var hoja = paquete.Workbook.Worksheets[1];
                // Dimension is null on a sheet with no cells, so an empty report throws here
                // instead of failing an assertion.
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
            // The GUID folder is never created, so save has nowhere to write.
            var ruta = Path.Combine(Path.GetTempPath(), "test019pagos_" + Guid.NewGuid().ToString("N"), "pagos.xlsx");
            // Unlike the first test there is no addPath here, so the target comes only from the
            // path given to save.
            var parametros = new ParametrosBuilder().addTipoReportes(TipoReportes.ComplementoPago).addTipoFormato(TipoFormatoReporte.XLSX).Build();
            var cuerpo = new ParametrosReporteBuilder();
            cuerpo.ParametrosReporteComprobantePagos.Add(Pago("7A000000-0003-4000-8000-000000000003", "2", new DateTime(2024, 3, 2)));

            using (var reporte = new ReporteComprobantesPagosFactory().build(parametros))
            {
                // ThrowsAny passes for any exception type, derived ones included, so the kind of
                // error save raises is not pinned.
                Assert.ThrowsAny<Exception>(() => reporte.create(cuerpo).save(ruta));
            }
        }

        /// <summary>
        /// Only the UUID, the payment code and the date vary. The RFCs, type "P", status and
        /// currency are the same for every receipt.
        /// </summary>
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
