using System;
using System.IO;
using Common.src.Enum;
using Common.src.Model;
using Reporteador.src;
using Reporteador.src.Completo;
using Reporteador.src.Conceptos;
using Reporteador.src.Impl;
using Reporteador.src.Parametros;
using Xunit;

namespace Tests.Reporteador
{
    public class ReporteCompletoCSVTests
    {
        /// <summary>
        /// The CSV form of a report is its workbook copied row by row into the .csv (the
        /// ConvertXlsxToCsvUtil path the complete, related-CFDI, payroll, payment-receipt and
        /// black-list CSV reporters share): once save() returns, the file holds each receipt's UUID.
        /// </summary>
        [Fact]
        public void ReporteCompleto40_Csv_EscribeLosRenglones()
        {
            var carpeta = Path.Combine(Path.GetTempPath(), "test019csv_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(carpeta);
            var ruta = Path.Combine(carpeta, "completo.csv");
            var parametros = new ParametrosBuilder()
                .addTipoReportes(TipoReportes.ReporteCompleto)
                .addTipoVersion(TipoVersion.CUATRO_CERO)
                .addTipoFormato(TipoFormatoReporte.CSV)
                .addPath(carpeta)
                .Build();
            var cuerpo = new ParametrosReporteBuilder();
            cuerpo.ParametrosReporteCompleto.Add(new ParametrosReporteCompleto { Comprobante = Comprobante("8B2C0000-0001-4000-8000-000000000001") });
            cuerpo.ParametrosReporteCompleto.Add(new ParametrosReporteCompleto { Comprobante = Comprobante("8B2C0000-0002-4000-8000-000000000002") });

            string texto;
            using (var reporte = new CompletoFactory().build(parametros))
            {
                reporte.create(cuerpo).save(ruta);
                // Read as generar() hands it on, right after save() and before the reporter goes.
                texto = File.ReadAllText(ruta);
            }

            Assert.Contains("8B2C0000-0001-4000-8000-000000000001", texto);
            Assert.Contains("8B2C0000-0002-4000-8000-000000000002", texto);
        }

        /// <summary>
        /// The line-item CSV reporter the factory hands out for 3.3 and 3.2 writes nothing, but a
        /// using block around it ends without an exception.
        /// </summary>
        [Theory]
        [InlineData(TipoVersion.TRES_TRES)]
        [InlineData(TipoVersion.TRES_DOS)]
        public void ReporteConceptosCsv_EnUnUsing_SeDesechaSinError(TipoVersion version)
        {
            var parametros = new ParametrosBuilder()
                .addTipoReportes(TipoReportes.Conceptos)
                .addTipoVersion(version)
                .addTipoFormato(TipoFormatoReporte.CSV)
                .Build();

            var error = Record.Exception(() => { using (new ConceptosFactory().build(parametros)) { } });

            Assert.Null(error);
        }

        private static ComprobanteModel Comprobante(string uuid)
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
                SubTotal = 100,
                Total = 116,
                Emisor = new EmisorModel { RFC = "AAA010101AAA", Nombre = "EMISOR", RegimenFiscal = "601" },
                Receptor = new ReceptorModel { RFC = "XAXX010101000", Nombre = "PUBLICO EN GENERAL", UsoCFDI = "S01" },
                TimbreFiscal = new TimbreFiscalModel { UUID = uuid, FechaTimbrado = new DateTime(2024, 3, 1, 10, 5, 0) }
            };
        }
    }
}
