/*
 * Drives the e.firma download window (FormListadoWSSAT) against a local SatListener that answers
 * as the SAT's web services, after seeding each test's database with a test e.firma and stored
 * download requests. Both tests point the services' URL environment settings at the listener,
 * clear them again in finally blocks, and pump the window's message loop through Esperar while its
 * background work runs. The first test serves a one-CFDI ZIP package through Responder and checks
 * the XML and PDF written into the export tree set on the shared Startup.Configuracion, once from
 * the SAT and once from the stored package. The second delays the first verification answer so two
 * refreshes overlap, then checks each request's stored status.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Common.src.Model.Certificados;
using Common.src.Utilerias.Security;
using Negocio.src.Certificados.EFirma;
using global::TalleVex.src.Formularios.WS_SAT;
using Negocio.src.Servicio.Certificados;
using Tests.ConsolaCSReporter;
using Tests.Negocio;
using Tests.Support;
using Xunit;

namespace Tests.TalleVex
{
    [Collection("Pantalla")]
    public class ExportacionEFirmaTests
    {
        /// <summary>
        /// e.firma download screen, "Procesar consulta" on a finished request, with the monitor's
        /// export setting on: the package is downloaded from the SAT (a listener here), and its
        /// XML and the XML's PDF are written into the export tree of the settings (issuer RFC,
        /// year, month); processed again from the package already downloaded, it is written again.
        /// </summary>
        [Fact]
        public void ProcesarConsulta_ConExportacion_EscribeElXMLYElPDFEnElArbol()
        {
            // Each test imports its own database by name, so rows left by one test never reach the
            // other.
            var startup = Importacion.Importar("reportes_exportar", new[] { "EKU9003173C9" });
            var conexion = startup.getConnection();
            var configuracion = global::Negocio.Startup.Configuracion;
            string raiz = Path.Combine(Path.GetTempPath(), "reportes_exportar");
            // Startup.Configuracion is static and shared, so these export settings are set before
            // the window is created and hold for the whole test.
            configuracion.Monitor.IsExportacion = "true";
            configuracion.ExportacionMasiva.PathBase = Path.Combine(raiz, "Exportacion");
            configuracion.ExportacionMasiva.CarpetasUsadas = "RFCEmisor,Año,Mes";
            configuracion.ExportacionMasiva.IsPDF = "true";
            // Mono has no access-control lists: the export goes into a folder that exists.
            string destino = configuracion.ExportacionMasiva.PathBase + @"\EKU9003173C9\2024\enero";
            Directory.CreateDirectory(destino);

            // Its first segment matches the package id 4E80345D_01 that Responder returns in the
            // verification answer.
            const string solicitud = "4E80345D-917F-40BB-A98F-4A73939343C5";
            // Downloaded packages, XMLs and temporary files go under the test's own folder, away
            // from other tests' storage.
            configuracion.Storage.PathZIPWSSAT = Path.Combine(raiz, "ZIPWSSAT");
            configuracion.Storage.PathXMLs = Path.Combine(raiz, "XMLs");
            configuracion.Storage.PathTemp = Path.Combine(raiz, "Temp");
            Directory.CreateDirectory(Path.Combine(raiz, "Firma"));
            SatListener.EFirmaDePrueba(Path.Combine(raiz, "Firma", "firma.cer"), Path.Combine(raiz, "Firma", "firma.key"), "EKU9003173C9", "clave");
            // The password is passed already encrypted with EncryptKey, the same helper that
            // encrypts the test key's password "clave".
            var firma = new EFirma(Path.Combine(raiz, "Firma", "firma.cer"), Path.Combine(raiz, "Firma", "firma.key"), EncryptAESHelp.EncryptKey("clave"), Path.Combine(raiz, "Firma")).load();
            firma.RazonSocial = "ESCUELA KEMPER URGATE";
            // The e.firma must be stored for the RFC so the window can sign its calls to the SAT
            // as EKU9003173C9.
            new FirmaService(conexion, configuracion).add(firma);
            // Stored with TotalCFDIS 1, the same count Responder's verification answer reports.
            new ConsultasWSSATService(conexion, configuracion).add(new ConsultaWSSATModel
            {
                UUID = solicitud, RFCSolicitante = "EKU9003173C9", FechaInicio = new DateTime(2024, 1, 1), FechaFinal = new DateTime(2024, 1, 31),
                TipoSolicitud = "CFDI", Tipo = "1", Estatus = "3", Descripcion = "5000", TotalCFDIS = 1,
            });
            // The archive is opened with leaveOpen true and disposed before ToArray, because
            // disposing it writes the ZIP's closing records into the stream and leaving it open
            // keeps the MemoryStream readable.
            var zip = new MemoryStream();
            using (ZipArchive archivo = new ZipArchive(zip, ZipArchiveMode.Create, true))
            using (StreamWriter escritor = new StreamWriter(archivo.CreateEntry(ProcesarAutomaticoTests.Uuid + ".xml").Open()))
                escritor.Write(ProcesarAutomaticoTests.Cfdi40);
            string paquete = Convert.ToBase64String(zip.ToArray());

            // The request body is ignored here; each SOAP action gets the same fixed answer
            // carrying this base64 package.
            using (SatListener sat = new SatListener((accion, cuerpo) => Responder(accion, paquete)))
            using (var pantalla = new FormListadoWSSAT(conexion, uuidProcesandos: new System.Collections.Generic.List<string>()))
            {
                // Both the CFDI status service and the bulk download service read their address
                // from these variables.
                Environment.SetEnvironmentVariable(ConsultaEstatusCFDI.ConfiguracionWS.URL_SETTING, sat.Url);
                Environment.SetEnvironmentVariable(WSDescargaMasivaSAT.src.ConfiguracionWS.URL_SETTING, sat.Url);
                try
                {
                    pantalla.Show();
                    var lista = (ListView)pantalla.Controls.Find("lwFacturasWSST", true)[0];
                    // The list is filled after Show, so the test waits for a row before selecting
                    // it; Procesar acts on the selected row.
                    Esperar(() => lista.Items.Count > 0);
                    lista.Items[0].Selected = true;
                    ReportesMenuTests.Atender(() =>
                    {
                        ReportesMenuTests.Boton(pantalla, "btnProcesar");
                        // The wait also needs UUIDProcesandos empty, so it ends when processing
                        // has finished and not just when the XML appears.
                        Esperar(() => File.Exists(destino + @"\" + ProcesarAutomaticoTests.Uuid + ".xml") && !pantalla.UUIDProcesandos.Any());
                    });
                    // Processed again with its package marked downloaded (as a processing that failed after
                    // the download leaves it), the stored package is read back and exported anew.
                    new ConsultasWSSATService(conexion, configuracion).updateIsDescargaZIP(solicitud, "1");
                    // Deleting the first run's XML means only the second processing can satisfy
                    // the next wait.
                    File.Delete(destino + @"\" + ProcesarAutomaticoTests.Uuid + ".xml");
                    lista.Items[0].Selected = true;
                    ReportesMenuTests.Atender(() =>
                    {
                        ReportesMenuTests.Boton(pantalla, "btnProcesar");
                        Esperar(() => File.Exists(destino + @"\" + ProcesarAutomaticoTests.Uuid + ".xml") && !pantalla.UUIDProcesandos.Any());
                    });
                }
                finally
                {
                    // Cleared even on failure so no later test in the collection still calls this
                    // listener.
                    Environment.SetEnvironmentVariable(ConsultaEstatusCFDI.ConfiguracionWS.URL_SETTING, null);
                    Environment.SetEnvironmentVariable(WSDescargaMasivaSAT.src.ConfiguracionWS.URL_SETTING, null);
                }
            }

            Assert.True(File.Exists(destino + @"\" + ProcesarAutomaticoTests.Uuid + ".xml"));
            // The PDF exists only because IsPDF was set to "true" above.
            Assert.True(File.Exists(destino + @"\" + ProcesarAutomaticoTests.Uuid + ".pdf"));
        }

        /// <summary>
        /// e.firma download screen, "update every request" with two pending requests whose
        /// refreshes overlap (the first verification answers after the second request has
        /// started): each request keeps its own status and CFDI count.
        /// </summary>
        [Fact]
        public void ActualizarTodas_ConConsultasQueSeCruzan_GuardaCadaEstatusEnSuConsulta()
        {
            // A second database and firm folder, both named efirma_actualizar, keep this test
            // apart from the export test.
            var conexion = Importacion.Importar("efirma_actualizar", new[] { "EKU9003173C9" }).getConnection();
            var configuracion = global::Negocio.Startup.Configuracion;
            string firmas = Path.Combine(Path.GetTempPath(), "efirma_actualizar", "Firma");
            Directory.CreateDirectory(firmas);
            SatListener.EFirmaDePrueba(Path.Combine(firmas, "firma.cer"), Path.Combine(firmas, "firma.key"), "EKU9003173C9", "clave");
            var firma = new EFirma(Path.Combine(firmas, "firma.cer"), Path.Combine(firmas, "firma.key"), EncryptAESHelp.EncryptKey("clave"), firmas).load();
            firma.RazonSocial = "ESCUELA KEMPER URGATE";
            new FirmaService(conexion, configuracion).add(firma);
            var consultas = new ConsultasWSSATService(conexion, configuracion);
            // The two UUIDs differ, so the listener can tell from each request body which request
            // is being verified.
            const string terminada = "11111111-1111-1111-1111-111111111111", enProceso = "22222222-2222-2222-2222-222222222222";
            // Both start with Estatus "1" and no CFDIs, so any later value can only come from a
            // verification answer.
            foreach (string solicitud in new[] { terminada, enProceso })
                consultas.add(new ConsultaWSSATModel
                {
                    UUID = solicitud, RFCSolicitante = "EKU9003173C9", FechaInicio = new DateTime(2024, 1, 1), FechaFinal = new DateTime(2024, 1, 31),
                    TipoSolicitud = "CFDI", Tipo = "1", Estatus = "1", Descripcion = "5000", TotalCFDIS = 0,
                });
            // Incremented with Interlocked because the listener may answer the two verifications
            // on different threads at once.
            int verificaciones = 0;
            const string verifica = "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><VerificaSolicitudDescargaResponse xmlns=\"http://DescargaMasivaTerceros.sat.gob.mx\"><VerificaSolicitudDescargaResult CodEstatus=\"5000\" EstadoSolicitud=\"{0}\" CodigoEstadoSolicitud=\"5000\" NumeroCFDIs=\"{1}\" Mensaje=\"Solicitud Aceptada\"></VerificaSolicitudDescargaResult></VerificaSolicitudDescargaResponse></s:Body></s:Envelope>";
            using (SatListener sat = new SatListener((accion, cuerpo) =>
            {
                // Sign-in and any other action get Responder's answers; the package text is empty
                // because nothing is downloaded here.
                if (!accion.EndsWith("/VerificaSolicitudDescarga"))
                    return Responder(accion, "");
                // The first verification answers after the next request has begun its own (10 s apart, each after a 5 s pause).
                if (Interlocked.Increment(ref verificaciones) == 1)
                    Thread.Sleep(12000);
                // The format fills EstadoSolicitud and NumeroCFDIs: the body holding terminada's
                // UUID gets 3 and 7, the other gets 2 and 0, so a swapped save would fail the
                // asserts below.
                return cuerpo.Contains(terminada) ? string.Format(verifica, "3", "7") : string.Format(verifica, "2", "0");
            }))
            using (var pantalla = new FormListadoWSSAT(conexion, uuidProcesandos: new System.Collections.Generic.List<string>()))
            {
                // Only the bulk download address is needed; this test makes no CFDI status calls.
                Environment.SetEnvironmentVariable(WSDescargaMasivaSAT.src.ConfiguracionWS.URL_SETTING, sat.Url);
                try
                {
                    pantalla.Show();
                    // The button pauses the automatic refresh for the batch and starts it again at its end.
                    ReportesMenuTests.Atender(() =>
                    {
                        ReportesMenuTests.Boton(pantalla, "button1");
                        // Up to 600 rounds of 100 ms, about 60 s, enough to cover the 12 s delay
                        // plus the pauses between requests.
                        Esperar(() => pantalla.timerWSSAT.Enabled, 600);
                    });
                }
                finally
                {
                    Environment.SetEnvironmentVariable(WSDescargaMasivaSAT.src.ConfiguracionWS.URL_SETTING, null);
                }
            }

            // Exactly two calls means each request was verified once, with no repeated or skipped
            // request.
            Assert.Equal(2, verificaciones);
            Assert.Equal(("3", 7), (consultas.get(terminada).Estatus, consultas.get(terminada).TotalCFDIS));
            Assert.Equal(("2", 0), (consultas.get(enProceso).Estatus, consultas.get(enProceso).TotalCFDIS));
        }

        /// <summary>The SAT's bulk download (sign-in, a finished request of one package, the package) and its CFDI status.</summary>
        private static string Responder(string accion, string paquete)
        {
            const string soap = "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>{0}</s:Body></s:Envelope>";
            if (accion.EndsWith("/Autentica"))
                return string.Format(soap, "<AutenticaResponse xmlns=\"http://DescargaMasivaTerceros.gob.mx\"><AutenticaResult>TOKEN-1</AutenticaResult></AutenticaResponse>");
            if (accion.EndsWith("/VerificaSolicitudDescarga"))
                return string.Format(soap, "<VerificaSolicitudDescargaResponse xmlns=\"http://DescargaMasivaTerceros.sat.gob.mx\"><VerificaSolicitudDescargaResult CodEstatus=\"5000\" EstadoSolicitud=\"3\" CodigoEstadoSolicitud=\"5000\" NumeroCFDIs=\"1\" Mensaje=\"Solicitud Aceptada\"><IdsPaquetes>4E80345D_01</IdsPaquetes></VerificaSolicitudDescargaResult></VerificaSolicitudDescargaResponse>");
            if (accion.EndsWith("/Descargar"))
                return "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Header><h:respuesta CodEstatus=\"5000\" Mensaje=\"Solicitud Aceptada\" xmlns:h=\"http://DescargaMasivaTerceros.sat.gob.mx\"/></s:Header><s:Body><RespuestaDescargaMasivaTercerosSalida xmlns=\"http://DescargaMasivaTerceros.sat.gob.mx\"><Paquete>" + paquete + "</Paquete></RespuestaDescargaMasivaTercerosSalida></s:Body></s:Envelope>";
            return Importacion.Vigente;
        }

        /// <summary>
        /// Polls up to veces times, by default 300 × 100 ms, about 30 s; on timeout it just
        /// returns, and the assertions that follow report the failure.
        /// </summary>
        private static void Esperar(Func<bool> listo, int veces = 300)
        {
            for (int i = 0; i < veces && !listo(); i++)
            {
                // Pumping the message loop lets the window's events, timers and invokes from
                // background work run while the test waits on the UI thread.
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
            }
        }
    }
}
