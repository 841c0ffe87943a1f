using System.IO;
using Common.src.Model.Parametros;
using Negocio;
using Negocio.src.Servicio.ReporteCSVAutomatico;
using Tests.ConsolaCSReporter;
using Tests.Negocio;
using Tests.Support;
using Xunit;

namespace Tests.ConsolaReporteCSV
{
    public class ReporteCSVAutomaticoTests
    {
        /// <summary>
        /// Console 009's job as Program joins it, on the rows console 016 imported: the JSON search
        /// criteria, isFechaCompleto forced on, ReporteCSVAutomatico writing ReporteCSV into the
        /// folder that ReportePersonalizadoExcel.PathFull names.
        /// </summary>
        [Fact]
        public void WritesTheCsvOfTheImportedRows()
        {
            string carpeta = Path.Combine(Path.GetTempPath(), "csv009");
            if (Directory.Exists(carpeta))
                Directory.Delete(carpeta, true);
            Directory.CreateDirectory(carpeta);
            using (var conexion = ProcesarAutomaticoTests.Importar("csv_009", ProcesarAutomaticoTests.Uuid, ProcesarAutomaticoTests.Cfdi40))
            {
                var parametros = Newtonsoft.Json.JsonConvert.DeserializeObject<ParametrosBusquedaSQL>(
                    "{\"RFCEmpresa\":\"EKU9003173C9\",\"isFecha\":true,\"FechaDesde\":\"2024-01-01\",\"FechaHasta\":\"2026-12-31\"}");
                parametros.isFechaCompleto = true;
                Startup.Configuracion.ReportePersonalizadoExcel.PathFull = carpeta;

                new ReporteCSVAutomatico(conexion, Startup.Configuracion, parametros).generarReporteCSVAsync().Wait();
            }

            string[] archivos = Directory.GetFiles(carpeta, "ReporteCSV*.csv");
            Assert.Single(archivos);
            Assert.Contains(ProcesarAutomaticoTests.Uuid + "|", File.ReadAllText(archivos[0]));
        }

        private const string UuidOtraEmpresa = "6C1A0000-0004-4000-8000-00000000C004";

        /// <summary>An invoice of a second company, CCC030303CCC, of 7350.50 plus 1176.08 IVA.</summary>
        private static readonly string FacturaOtraEmpresa = RecepcionPagosTests.FacturaPPD
            .Replace(RecepcionPagosTests.UuidFactura, UuidOtraEmpresa)
            .Replace(@"Rfc=""EKU9003173C9""", @"Rfc=""CCC030303CCC""")
            .Replace("1000.00", "7350.50").Replace("1160.00", "8526.58").Replace("160.00", "1176.08");

        /// <summary>
        /// Console 009's job on the CFDIs of two companies that console 016 imported: the search
        /// criteria of the JSON argument, as Program hands them on. Returns the CSV's text.
        /// </summary>
        private static string ReporteCSV(string baseDatos, string json)
        {
            var startup = Importacion.Importar(baseDatos, new[] { "EKU9003173C9", "CCC030303CCC" },
                (RecepcionPagosTests.UuidFactura, RecepcionPagosTests.FacturaPPD), (UuidOtraEmpresa, FacturaOtraEmpresa));
            string carpeta = Path.Combine(Path.GetTempPath(), baseDatos, "CSV");
            Directory.CreateDirectory(carpeta);
            var parametros = Newtonsoft.Json.JsonConvert.DeserializeObject<ParametrosBusquedaSQL>(json);
            parametros.isFechaCompleto = true;
            Startup.Configuracion.ReportePersonalizadoExcel.PathFull = carpeta;
            new ReporteCSVAutomatico(startup.getConnection(), Startup.Configuracion, parametros).generarReporteCSVAsync().Wait();
            return File.ReadAllText(Assert.Single(Directory.GetFiles(carpeta, "ReporteCSV*.csv")));
        }

        /// <summary>RFCEmpresa keeps the CSV to the CFDIs that company issued or received.</summary>
        [Fact]
        public void RFCEmpresaLimitaElCsvALosCFDIDeEsaEmpresa()
        {
            string csv = ReporteCSV("fallas_csv_empresa", "{\"RFCEmpresa\":\"CCC030303CCC\",\"isFecha\":true,\"FechaDesde\":\"2024-01-01\",\"FechaHasta\":\"2026-12-31\"}");

            Assert.Contains(UuidOtraEmpresa + "|", csv);
            Assert.DoesNotContain(RecepcionPagosTests.UuidFactura, csv);
        }

        /// <summary>
        /// With no RFCEmpresa the CSV holds every company's CFDIs, and the amounts are written as
        /// the CFDI and the database hold them.
        /// </summary>
        [Fact]
        public void LosImportesSeEscribenComoSeGuardaron()
        {
            string csv = ReporteCSV("fallas_csv_importes", "{\"isFecha\":true,\"FechaDesde\":\"2024-01-01\",\"FechaHasta\":\"2026-12-31\"}");

            Assert.Contains(RecepcionPagosTests.UuidFactura + "|", csv);
            Assert.Contains("|7350.5|1176.08|0|8526.58|", csv);
        }
    }
}
