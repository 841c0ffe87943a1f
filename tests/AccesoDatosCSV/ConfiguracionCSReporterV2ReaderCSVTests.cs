/*
 * Checks ConfiguracionCSReporterV2ReaderCSV.readCSV in two ways: reading a two-line file with no
 * header into rows whose properties come from field positions, and the error it raises for a path
 * that does not exist.
 */
using System;
using System.IO;
using System.Linq;
using AccesoDatosCSV;
using Xunit;

namespace Tests.AccesoDatosCSV
{
    public class ConfiguracionCSReporterV2ReaderCSVTests
    {
        [Fact]
        public void HeaderlessMetadataRowsAreReadByPosition()
        {
            // The file gets a fixed name in the temp folder, so each run overwrites the one
            // before.
            string path = Path.Combine(Path.GetTempPath(), "t002_metadatos.csv");
            File.WriteAllText(path,
                "9F86D081-884C-4D63-9F08-B2E3A1C4D5E6,2024-03-01 10:00:00,2024-03-01 10:05:00,AAA010101AAA,Emisor SA,BBB010101BBB,Receptor SA,SAT970701NN3,Vigente,1160.5,I,uno.xml,Emitido,,XML,CIEC\n" +
                "0B7E3F1A-5C2D-4E8F-9A61-3D2C1B0A9F87,2024-03-02 11:00:00,2024-03-02 11:05:00,AAA010101AAA,Emisor SA,CCC010101CCC,Otro SA,SAT970701NN3,Cancelado,99,E,dos.xml,Emitido,2024-03-05,PDF,CIEC\n");

            var filas = new ConfiguracionCSReporterV2ReaderCSV().readCSV(path).ToList();

            // No header row: the first line is data.
            Assert.Equal(2, filas.Count);
            Assert.Equal("9F86D081-884C-4D63-9F08-B2E3A1C4D5E6", filas[0].UUID);
            // Total comes from the tenth field, "1160.5", read as a number; TipoCFDI comes from
            // the fifteenth, which follows the fourteenth field, left empty in the first row and
            // holding a date in the second.
            Assert.Equal(1160.5, filas[0].Total);
            Assert.Equal("XML", filas[0].TipoCFDI);
            Assert.Equal("Cancelado", filas[1].Status);
        }

        [Fact]
        public void MissingFileIsAnError()
        {
            // Assert.Throws matches the exact type Exception, so a subclass such as
            // FileNotFoundException would fail this test.
            var ex = Assert.Throws<Exception>(() => new ConfiguracionCSReporterV2ReaderCSV().readCSV(Path.Combine(Path.GetTempPath(), "t002_no_existe.csv")));
            Assert.Equal("El archivo no existe", ex.Message);
        }
    }
}
