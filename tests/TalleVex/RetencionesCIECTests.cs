/*
 * Starts the program on a fresh MySQL database whose settings file is written to a temp folder,
 * then runs the gateway download twice through WSConsumerFactory. A local HTTP handler answers
 * each gateway route, and the final route returns an in-memory ZIP that holds one withholding XML.
 * After each run, guardada reads the stored withholding through RetencionService and its
 * withheld-tax rows through a separate connection. It joins both into one pipe-separated string,
 * which the test compares with the expected one. The handler captures estatus, so changing estatus
 * between the runs changes the metadata the second download receives.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Common.Enum;
using Common.src.Enum;
using Common.src.Model.Parametros;
using Common.src.Utilerias.Security;
using global::TalleVex.src.Impl;
using Negocio;
using Negocio.src.Models;
using Negocio.src.Models.Auth;
using Negocio.src.Models.Builders;
using Negocio.src.Servicio.Listados;
using Tests.Clients;
using Tests.Support;
using Xunit;

namespace Tests.TalleVex
{
    /// <summary>
    /// xUnit runs test classes that share a collection one after another, never in parallel, which
    /// keeps the static Startup.Configuracion from being changed by two tests at once.
    /// </summary>
    [Collection("Pantalla")]
    public class RetencionesCIECTests
    {
        internal const string Uuid = "7B1E2A3C-4D5E-4F60-8A9B-0C1D2E3F4A5B";

        /// <summary>
        /// The expected string is built from these values: MesFin 12, MontoTotRet 1000.00, and one
        /// ImpRetenidos row with ImpuestoRet 001 and MontoRet 1000.00.
        /// </summary>
        internal const string Retencion = @"<?xml version=""1.0"" encoding=""UTF-8""?>
<retenciones:Retenciones xmlns:retenciones=""http://www.sat.gob.mx/esquemas/retencionpago/2"" xmlns:intp=""http://www.sat.gob.mx/esquemas/retencionpago/1/intereses"" xmlns:tfd=""http://www.sat.gob.mx/TimbreFiscalDigital""
  Version=""2.0"" FolioInt=""R7"" NoCertificado=""30001000000500003416"" Certificado=""MIIB"" Sello=""c2VsbG8="" FechaExp=""2024-02-01T09:00:00"" LugarExpRetenc=""06600"" CveRetenc=""16"">
  <retenciones:Emisor RfcE=""EKU9003173C9"" NomDenRazSocE=""ESCUELA KEMPER URGATE"" RegimenFiscalE=""601""/>
  <retenciones:Receptor NacionalidadR=""Nacional""><retenciones:Nacional RfcR=""XIA190128J61"" NomDenRazSocR=""XENON INDUSTRIAL ARTICLES"" DomicilioFiscalR=""76343""/></retenciones:Receptor>
  <retenciones:Periodo MesIni=""1"" MesFin=""12"" Ejercicio=""2023""/>
  <retenciones:Totales MontoTotOperacion=""10000.00"" MontoTotGrav=""10000.00"" MontoTotExent=""0"" MontoTotRet=""1000.00"">
    <retenciones:ImpRetenidos BaseRet=""10000.00"" ImpuestoRet=""001"" MontoRet=""1000.00"" TipoPagoRet=""01""/>
  </retenciones:Totales>
  <retenciones:Complemento>
    <intp:Intereses Version=""1.0"" SistFinanciero=""SI"" RetiroAORESRetInt=""NO"" OperFinancDerivad=""NO"" MontIntNominal=""10000"" MontIntReal=""9000"" Perdida=""0""/>
    <tfd:TimbreFiscalDigital Version=""1.1"" UUID=""" + Uuid + @""" FechaTimbrado=""2024-02-01T09:05:00"" RfcProvCertif=""SAT970701NN3"" SelloCFD=""c2VsbG8="" NoCertificadoSAT=""00001000000500000002"" SelloSAT=""c2F0""/>
  </retenciones:Complemento>
</retenciones:Retenciones>";

        /// <summary>
        /// A CIEC download (XMLs) whose gateway metadata names a withholding statement (tipo
        /// RETENCION) stores it in the withholdings listing that the main window's Retenciones tab
        /// reads (WSProcesarService marks it Retenciones, which TipoProcedenciaFactory routes to
        /// LoadWSCSManager), with its withheld tax (table TotalesImpuestoRetenidoRetencion). Downloaded
        /// again once cancelled, it replaces the stored one, detail rows included.
        /// </summary>
        [Fact]
        public void LaRetencionDescargadaConCIECQuedaEnElListadoDeRetenciones()
        {
            // This one name is the database, the temp folder under which every storage path is
            // placed, and the Database entry in the settings file.
            const string baseDatos = "retenciones_ciec";
            TestDatabase.Fresh(baseDatos);
            string raiz = Path.Combine(Path.GetTempPath(), baseDatos);
            // Deleting the folder removes XML, ZIP and temp files left by an earlier run, so only
            // this test's download ends up in storage.
            if (Directory.Exists(raiz))
                Directory.Delete(raiz, true);
            Directory.CreateDirectory(raiz);
            // The settings file must exist before Startup.init runs. Its password is written
            // encrypted, and every storage path is placed under raiz.
            File.WriteAllText(Path.Combine(raiz, Startup.ARCHIVO_CONFIGURACION),
                "Server:\n  GestorBd: Mysql\n" +
                $"  Host: {TestDatabase.Host}\n  Port: \"3306\"\n  Database: {baseDatos}\n" +
                $"  User: {TestDatabase.User}\n  Password: {EncryptAESHelp.EncryptKey(TestDatabase.Password)}\n" +
                $"Storage:\n  PathConfig: {raiz}\n  PathXMLs: {Path.Combine(raiz, "XMLs")}\n  PathZIP: {Path.Combine(raiz, "ZIP")}\n  PathTemp: {Path.Combine(raiz, "temp")}\n");
            var startup = new Startup(raiz);
            startup.init();
            var conexion = startup.getConnection();

            byte[] zip;
            using (var memoria = new MemoryStream())
            {
                // The archive has to be disposed, which the using block does, before ToArray runs;
                // otherwise the ZIP's central directory is missing. UTF8Encoding(false) keeps a
                // byte-order mark out of the entry.
                using (var archivo = new ZipArchive(memoria, ZipArchiveMode.Create))
                using (var escritor = new StreamWriter(archivo.CreateEntry(Uuid + ".xml").Open(), new UTF8Encoding(false)))
                    escritor.Write(Retencion);
                zip = memoria.ToArray();
            }
            // The handler reads estatus each time it answers, so setting it to Cancelado before
            // the second run is enough to change the downloaded metadata.
            string estatus = "Vigente";
            Func<LocalServer.Seen, Tuple<int, byte[]>> gateway = r =>
            {
                string ruta = r.Url.AbsolutePath;
                // The handler picks its answer by path suffix. Consultar returns the folio
                // FOLIO-RET, which the later routes reuse, and the summary reports one page. Page
                // /FOLIO-RET/1 carries tipo RETENCION and the current estatus.
                string respuesta = ruta.EndsWith("/consultar") ? "{\"data\":{\"uuid\":\"FOLIO-RET\",\"idContratacion\":\"C-1\",\"contratacion\":true,\"mensaje\":\"\"}}"
                    : ruta.EndsWith("/progreso") ? "{\"estado\":\"COMPLETADO\",\"encontrados\":1}"
                    : ruta.EndsWith("/resumen") ? "{\"total\":1,\"paginas\":1}"
                    : ruta.EndsWith("/FOLIO-RET/1") ? "[{\"folio\":\"" + Uuid + "\",\"emisor\":{\"rfc\":\"EKU9003173C9\",\"razonSocial\":\"ESCUELA KEMPER URGATE\"},\"receptor\":{\"rfc\":\"XIA190128J61\",\"razonSocial\":\"XENON INDUSTRIAL ARTICLES\"},\"PACCertificador\":{\"rfc\":\"SAT970701NN3\"},\"fechaEmision\":\"2024-02-01T09:00:00\",\"fechaCertificacion\":\"2024-02-01T09:05:00\",\"tipo\":\"RETENCION\",\"status\":\"" + estatus + "\",\"url\":\"x\",\"total\":1000}]"
                    : null;
                // Only the bare /FOLIO-RET path returns the ZIP. Because EndsWith is used,
                // /FOLIO-RET/1 does not match here and gets the JSON page instead. Any route not
                // listed gets a 404 with an empty body.
                if (ruta.EndsWith("/FOLIO-RET")) return Tuple.Create(200, zip);
                return respuesta == null ? Tuple.Create(404, new byte[0]) : Tuple.Create(200, Encoding.UTF8.GetBytes(respuesta));
            };
            // Each run builds new parameters, and Configuracion is read only after init has filled
            // Startup.Configuracion.
            Func<ConsultaParametrosCS> parametros = () => new ConsultaParametrosCS(new ConsultaParametrosBuilder
            {
                SATCredenciales = new Credenciales { Usuario = new RFC("EKU9003173C9"), Password = EncryptAESHelp.EncryptKey("ciec") },
                CSCredenciales = new Credenciales { Usuario = new RFC("CONTRATO"), Password = "secreto" },
                FechaInicio = new DateTime(2024, 2, 1),
                FechaFinal = new DateTime(2024, 2, 29),
                Status = Status.VIGENTE,
                Movimiento = Movimiento.EMITIDAS,
                IsMetadata = false,
                TipoDescargaWS = TipoDescargaWS.WS_Gateway_CS,
                TipoConfiguracionConsulta = TipoConfiguracionConsulta.NORMAL,
                Configuracion = Startup.Configuracion,
                TipoDatoConsulta = "XML",
                TOKEN = "token",
            }) { DataID = "id", DataKey = "key" };
            // Assert.Single fails if the second download adds a second withholding instead of
            // replacing the first.
            Func<string> guardada = () =>
            {
                var retencion = Assert.Single(new RetencionService(conexion, Startup.Configuracion).findAllWhereFull(new ParametrosBusquedaSQL()));
                using (var lectura = new MySql.Data.MySqlClient.MySqlConnection($"Server={TestDatabase.Host};Database={baseDatos};Uid={TestDatabase.User};Pwd={TestDatabase.Password};SslMode=None"))
                using (var comando = lectura.CreateCommand())
                {
                    lectura.Open();
                    // The query returns count, tax and amount in one scalar. With one replaced row
                    // this gives 1|001|1000.000000; with duplicated rows the count would be 2.
                    comando.CommandText = "SELECT CONCAT(COUNT(*), '|', MAX(ImpuestoRet), '|', MAX(MontoRet)) FROM TotalesImpuestoRetenidoRetencion WHERE UUID = @uuid";
                    comando.Parameters.AddWithValue("@uuid", Uuid);
                    // The UUID is upper-cased so it matches the upper-case Uuid constant.
                    return $"{retencion.UUID.ToUpper()}|{retencion.RFC_Emisor}|{retencion.Movimiento}|{retencion.MesFin}|{retencion.MontoTotalRetenido}|{retencion.Estatus}|{comando.ExecuteScalar()}";
                }
            };
            using (new LocalServer("SOLSAREN_URL", gateway))
            {
                new WSConsumerFactory().consumer(parametros(), conexion);
                // Traced from the XML and parameters: UUID, issuer RFC, EMITIDA from Movimiento
                // EMITIDAS, MesFin 12, MontoTotRet 1000, status Vigente, then the detail scalar.
                Assert.Equal($"{Uuid}|EKU9003173C9|EMITIDA|12|1000|Vigente|1|001|1000.000000", guardada());

                estatus = "Cancelado";
                new WSConsumerFactory().consumer(parametros(), conexion);
                // Only the status changes, and the detail count stays 1, so the stored row and its
                // tax rows were replaced in place.
                Assert.Equal($"{Uuid}|EKU9003173C9|EMITIDA|12|1000|Cancelado|1|001|1000.000000", guardada());
            }
        }
    }
}
