using System.IO;
using Common.src.Model.ParametrosAutomatico;
using Common.src.Utilerias.Security;
using Negocio;
using Negocio.src.Servicio.ProcesarAutomatico;
using Tests.Negocio;

namespace Tests.Support
{
    /// <summary>
    /// Console 016's job as Program joins it, for the tests that need stored CFDIs: Startup connects
    /// to a fresh database (settings file, schema) and ProcesarAtomaticoService imports the XML files
    /// given, for the companies given; the SAT status service answers Vigente from this machine.
    /// </summary>
    internal static class Importacion
    {
        internal const string Vigente = "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><ConsultaResponse xmlns=\"http://tempuri.org/\"><ConsultaResult xmlns:a=\"http://schemas.datacontract.org/2004/07/Sat.Cfdi.Negocio.ConsultaCfdi.Servicio\" xmlns:i=\"http://www.w3.org/2001/XMLSchema-instance\"><a:CodigoEstatus>S - Comprobante obtenido satisfactoriamente.</a:CodigoEstatus><a:EsCancelable>Cancelable sin aceptación</a:EsCancelable><a:Estado>Vigente</a:Estado><a:EstatusCancelacion></a:EstatusCancelacion></ConsultaResult></ConsultaResponse></s:Body></s:Envelope>";

        /// <summary>
        /// The files go to {temp}/{baseDatos}/XML and the settings to {temp}/{baseDatos}/Config;
        /// returns the started program.
        /// </summary>
        internal static Startup Importar(string baseDatos, string[] empresas, params (string uuid, string xml)[] archivos)
        {
            return Importar(baseDatos, empresas, (accion, cuerpo) => Vigente, archivos);
        }

        /// <summary>The same, with the SAT status service answering through respuestaSAT.</summary>
        internal static Startup Importar(string baseDatos, string[] empresas, System.Func<string, string, string> respuestaSAT, params (string uuid, string xml)[] archivos)
        {
            // The program's connection string keeps a pool of at least ten connections per
            // database; the idle pools of the earlier tests are closed so a run stays within the
            // server's connection limit.
            MySql.Data.MySqlClient.MySqlConnection.ClearAllPools();
            TestDatabase.Fresh(baseDatos);
            string raiz = Path.Combine(Path.GetTempPath(), baseDatos);
            if (Directory.Exists(raiz))
                Directory.Delete(raiz, true);
            string carpetaConfig = Path.Combine(raiz, "Config");
            string carpetaXML = Path.Combine(raiz, "XML");
            Directory.CreateDirectory(carpetaConfig);
            Directory.CreateDirectory(carpetaXML);
            foreach (var archivo in archivos)
                File.WriteAllText(Path.Combine(carpetaXML, archivo.uuid + ".xml"), archivo.xml);
            File.WriteAllText(Path.Combine(carpetaConfig, Startup.ARCHIVO_CONFIGURACION),
                "Server:\n" +
                "  GestorBd: Mysql\n" +
                $"  Host: {TestDatabase.Host}\n" +
                "  Port: \"3306\"\n" +
                $"  Database: {baseDatos}\n" +
                $"  User: {TestDatabase.User}\n" +
                $"  Password: {EncryptAESHelp.EncryptKey(TestDatabase.Password)}\n" +
                "Storage:\n" +
                $"  PathConfig: {carpetaConfig}\n" +
                $"  PathLogos: {Path.Combine(raiz, "Logos")}\n");

            var startup = new Startup(carpetaConfig);
            using (SatListener sat = new SatListener(respuestaSAT))
            {
                System.Environment.SetEnvironmentVariable(ConsultaEstatusCFDI.ConfiguracionWS.URL_SETTING, sat.Url);
                try
                {
                    startup.init();
                    var parametros = Newtonsoft.Json.JsonConvert.DeserializeObject<ParametrosAutomatico>(
                        "{\"rutaCarpeta\":" + Newtonsoft.Json.JsonConvert.ToString(carpetaXML) +
                        ",\"ListaEmpresa\":" + Newtonsoft.Json.JsonConvert.SerializeObject(empresas) + ",\"isNuevaVersion\":\"false\"}");
                    new ProcesarAtomaticoService(startup.getConnection(), Startup.Configuracion, parametros).procesarAsync().Wait();
                }
                finally
                {
                    System.Environment.SetEnvironmentVariable(ConsultaEstatusCFDI.ConfiguracionWS.URL_SETTING, null);
                }
            }
            return startup;
        }
    }
}
