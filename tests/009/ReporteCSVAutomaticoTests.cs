using System.IO;
using Common.src.Model.Parametros;
using Negocio;
using Negocio.src.Servicio.ReporteCSVAutomatico;
using Tests.Consola016;
using Xunit;

namespace Tests.Consola009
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
    }
}
