/*
 * Round-trips a settings object through YAML. The builder writes it under the folder given by
 * Storage.PathConfig. The same reader instance then parses the written text back, and the test
 * compares fields of that copy against the original.
 */
using System;
using System.IO;
using AccesoDatosYaml;
using Common.src.ConfiguracionImpl;
using Common.src.Model.Configuraciones;
using Xunit;

namespace Tests.AccesoDatosYaml
{
    public class ConfiguracionYamlTests
    {
        [Fact]
        public void SavedSettingsReadBackThroughTheYamlReader()
        {
            var reader = new ConfiguracionReaderYaml();
            var configuracion = new Configuracion();
            configuracion.Server.GestorBd = "Mysql";
            configuracion.Server.Host = "127.0.0.1";
            configuracion.Server.Password2 = "cfdi";
            configuracion.ReportePersonalizadoExcel.ListaReportesGuardados.Add("Mi reporte:UUID,Total");
            // The test reads the result back from this folder as t003_config.yaml, so the name
            // passed to Add becomes the file name.
            configuracion.Storage.PathConfig = Path.GetTempPath();

            new ConfigurationBuilderYaml(reader).Add("t003_config", configuracion);

            var leida = reader.deserializar(File.ReadAllText(Path.Combine(Path.GetTempPath(), "t003_config.yaml")));
            Assert.Equal("Mysql", leida.Server.GestorBd);
            Assert.Equal("127.0.0.1", leida.Server.Host);
            // Password2 is marked YamlIgnore: it never reaches the file.
            Assert.Null(leida.Server.Password2);
            Assert.Equal(new[] { "Mi reporte:UUID,Total" }, leida.ReportePersonalizadoExcel.ListaReportesGuardados);
            // Predefined report names are never set here, so this checks only that the
            // constructor's defaults come through the round trip unchanged.
            Assert.Equal(configuracion.ReportePersonalizadoExcel.ListaNombresReportesPredefinidos, leida.ReportePersonalizadoExcel.ListaNombresReportesPredefinidos);
        }
    }
}
