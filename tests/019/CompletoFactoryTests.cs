using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common.src.Enum;
using Common.src.Model;
using OfficeOpenXml;
using Reporteador.src;
using Reporteador.src.Completo;
using Reporteador.src.Impl;
using Reporteador.src.Parametros;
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
