/*
 * Runs the automatic processing service over a folder holding one CFDI 4.0 file with export and
 * PDF turned on. It then checks that both the XML and its PDF end up in a folder path built from
 * the JSON parameters. The test sets up a temp root with a configuration file that Startup reads,
 * starts Startup, and deserializes the parameters from JSON. It passes Startup's connection and
 * static Configuracion to ProcesarAtomaticoService.
 */
using System.IO;
using Common.src.Model.ParametrosAutomatico;
using Common.src.Utilerias.Security;
using Negocio;
using Negocio.src.Servicio.ProcesarAutomatico;
using Tests.ConsolaCSReporter;
using Tests.Support;
using Xunit;

namespace Tests.Negocio
{
    public class ExportacionMasivaTests
    {
        /// <summary>
        /// Console 016 with export and PDF on: after the import, ExportacionMasivaImpl copies the
        /// stored XML, and writes its PDF through 021, into the folder tree the JSON argument names
        /// (base path, then the company RFC, year, month and serie-folio levels; not there yet), under the UUID.
        /// </summary>
        [Fact]
        public void ExportsTheImportedXmlIntoTheFolderTreeOfTheParameters()
        {
            const string baseDatos = "implocal_exportar";
            TestDatabase.Fresh(baseDatos);
            string raiz = Path.Combine(Path.GetTempPath(), baseDatos);
            // Removes the root from any earlier run, so previously exported files cannot satisfy
            // the File.Exists checks.
            if (Directory.Exists(raiz))
                Directory.Delete(raiz, true);
            string carpetaXML = Path.Combine(raiz, "XML");
            string carpetaExportacion = Path.Combine(raiz, "Exportacion");
            Directory.CreateDirectory(carpetaXML);
            // The input file is named after the document's UUID, and the exported copies keep that
            // name.
            File.WriteAllText(Path.Combine(carpetaXML, ProcesarAutomaticoTests.Uuid + ".xml"), ProcesarAutomaticoTests.Cfdi40);
            // The configuration file stores the password in the form EncryptAESHelp.EncryptKey
            // produces, and points Storage.PathConfig at the same root.
            File.WriteAllText(Path.Combine(raiz, Startup.ARCHIVO_CONFIGURACION),
                "Server:\n  GestorBd: Mysql\n" +
                $"  Host: {TestDatabase.Host}\n  Port: \"3306\"\n  Database: {baseDatos}\n" +
                $"  User: {TestDatabase.User}\n  Password: {EncryptAESHelp.EncryptKey(TestDatabase.Password)}\nStorage:\n  PathConfig: {raiz}\n");
            var startup = new Startup(raiz);
            startup.init();
            // JsonConvert.ToString quotes and escapes each path (backslashes included) so it can
            // be placed inside the JSON text; isNuevaVersion is given as a string.
            var parametros = Newtonsoft.Json.JsonConvert.DeserializeObject<ParametrosAutomatico>(
                "{\"rutaCarpeta\":" + Newtonsoft.Json.JsonConvert.ToString(carpetaXML) +
                ",\"isExportacion\":true,\"isPDF\":true,\"pathBase\":" + Newtonsoft.Json.JsonConvert.ToString(carpetaExportacion) +
                ",\"CarpetasUsadas\":\"RFCEmpresa,Año,Mes,Serie-Folio\",\"ListaEmpresa\":[\"EKU9003173C9\"],\"isNuevaVersion\":\"false\"}");

            // The levels follow the CarpetasUsadas order: RFCEmpresa, year, month as a Spanish
            // name, then serie-folio. The values 2024, enero and A-123 come from the Cfdi40
            // document.
            string destino = carpetaExportacion + @"\EKU9003173C9\2024\enero\A-123";

            // Wait blocks until the asynchronous processing is done, so the file checks see its
            // final output.
            new ProcesarAtomaticoService(startup.getConnection(), Startup.Configuracion, parametros).procesarAsync().Wait();

            Assert.True(File.Exists(destino + @"\" + ProcesarAutomaticoTests.Uuid + ".xml"));
            Assert.True(File.Exists(destino + @"\" + ProcesarAutomaticoTests.Uuid + ".pdf"));
        }
    }
}
