/*
 * UI tests for the main window's listings, run on a database freshly imported for each test with
 * one CFDI. Every test builds a Pantalla, which imports the data, stores a sign-in, shows Form1,
 * and starts a timer that answers any other open window and records the text of each message it
 * closes. The tests then switch tabs, run searches, click tool-bar actions, and assert on listing
 * cells, the recorded messages, files written to disk, or scalar queries run straight against the
 * test database. Some tests stand up local HTTP listeners for the SAT status, black-list and
 * RFC-validation hosts, pointing the app at them through environment variables. Pantalla also
 * rewrites Startup.Configuracion.Storage.PathPDFs, a static setting the tests share, so these
 * tests belong to the "Pantalla" xUnit collection, which keeps them from running in parallel with
 * each other.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Common.src.Model.DrariVex;
using Common.src.Utilerias.Security;
using MySql.Data.MySqlClient;
using Negocio;
using Negocio.src.Servicio.DrariVex;
using Tests.ConsolaCSReporter;
using Tests.Support;
using Xunit;

namespace Tests.TalleVex
{
    /// <summary>
    /// The main window's listings, behind the sign-in, on the CFDI that console 016 imported
    /// (EKU9003173C9 to XAXX010101000, 2024-01-05, 1160.00): the jobs started from its tabs and tool bar.
    /// </summary>
    [Collection("Pantalla")]
    public class ListadosPantallaTests
    {
        /// <summary>
        /// The same UUID that Pantalla imports together with ProcesarAutomaticoTests.Cfdi40, so
        /// cells can be compared against it directly.
        /// </summary>
        private const string Uuid = ProcesarAutomaticoTests.Uuid;

        /// <summary>
        /// The SAT listing shows the imported CFDI, and its search by company RFC, movement, month and
        /// year finds it only in its month; the all-CFDI listing shows it too.
        /// </summary>
        [Fact]
        public void ElListadoSATBuscaPorEmpresaYFecha()
        {
            // Each test passes its own database name, so it gets a separate imported database and
            // its own temp folder.
            using (var pantalla = new Pantalla("listados_busqueda"))
            {
                // The ListView itself is kept, so later assertions see whatever each search
                // refilled it with.
                ListView lista = pantalla.Lista("SAT");
                // Celda reads only the first row, which here is the one imported CFDI.
                Assert.Equal(Uuid, pantalla.Celda("SAT", "UUID"));
                Assert.Equal("EMITIDA", pantalla.Celda("SAT", "Movimiento"));

                // The arguments are company, movement, month and year. The first search matches
                // all four, and each search after it changes one or two criteria.
                pantalla.Buscar("SAT", "EKU9003173C9", "Todos", "01", "2024");
                Assert.Equal(Uuid, pantalla.Celda("SAT", "UUID"));
                // The CFDI is EMITIDA, so filtering by Recibidas must leave the listing empty.
                pantalla.Buscar("SAT", "EKU9003173C9", "Recibidas", "01", "2024");
                Assert.Empty(lista.Items);
                pantalla.Buscar("SAT", "EKU9003173C9", "Emitidas", "02", "2024");
                Assert.Empty(lista.Items);
                // An RFC the CFDI doesn't carry finds nothing, even with movement, month and year
                // all open.
                pantalla.Buscar("SAT", "AAA010101AAA", "Todos", "Todos", "Todos");
                Assert.Empty(lista.Items);
                pantalla.Buscar("SAT", "Todos", "Todos", "Todos", "2024");
                Assert.Single(lista.Items);

                pantalla.Pestana("Todos");
                Assert.Equal(Uuid, pantalla.Celda("Todos", "UUID"));
            }
        }

        /// <summary>The withholdings listing shows a stored withholding with its first and last month.</summary>
        [Fact]
        public void ElListadoDeRetencionesMuestraSusMeses()
        {
            using (var pantalla = new Pantalla("listados_retenciones"))
            {
                // The withholding is stored after Form1 is already shown, and its row is read once
                // the Retenciones tab is selected.
                new global::Negocio.src.Servicio.Listados.RetencionService(pantalla.Conexion, Startup.Configuracion).add(new global::Common.src.Entidades.Retencion
                {
                    UUID = "AAAAAAAA-BBBB-4CCC-8DDD-EEEEEEEEEEEE", Version = "2.0", FechaEmision = new DateTime(2024, 3, 31), MesIni = "01", MesFin = "03", Ejercicio = "2024",
                    Estatus = "VIGENTE", Movimiento = "RECIBIDA", RFC_Emisor = "AAA010101AAA", RFC_Receptor = "EKU9003173C9", CveRetenc = "16", Total = 100
                });
                pantalla.Pestana("Retenciones");
                // MesIni "01" and MesFin "03" are expected as "01-Enero" and "03-Marzo", joined
                // with "|" so a single assert checks both columns.
                Assert.Equal("01-Enero|03-Marzo", pantalla.Celda("Retenciones", "Mes inicial") + "|" + pantalla.Celda("Retenciones", "Mes final"));
            }
        }

        /// <summary>
        /// The SAT status of every CFDI of the all-CFDI listing's search is asked of the status host and
        /// saved: both listings then show it cancelled. The SAT listing's check of its selected row
        /// asks for that CFDI, with the row's RFCs and total.
        /// </summary>
        [Fact]
        public void ElEstatusSATDelListadoSeGuardaYSeMuestra()
        {
            // A canned SOAP reply with Estado Cancelado. The listener returns it for every
            // request, whatever the action or body.
            const string cancelado = "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><ConsultaResponse xmlns=\"http://tempuri.org/\"><ConsultaResult xmlns:a=\"http://schemas.datacontract.org/2004/07/Sat.Cfdi.Negocio.ConsultaCfdi.Servicio\" xmlns:i=\"http://www.w3.org/2001/XMLSchema-instance\"><a:CodigoEstatus>S - Comprobante obtenido satisfactoriamente.</a:CodigoEstatus><a:EsCancelable>Cancelable sin aceptación</a:EsCancelable><a:Estado>Cancelado</a:Estado><a:EstatusCancelacion>Cancelado sin aceptación</a:EstatusCancelacion></ConsultaResult></ConsultaResponse></s:Body></s:Envelope>";
            using (var pantalla = new Pantalla("listados_estatus"))
            using (var sat = new Tests.Negocio.SatListener((accion, cuerpo) => cancelado))
            {
                // Points the status client at the local listener. The finally block clears the
                // variable so later tests don't inherit it.
                Environment.SetEnvironmentVariable(ConsultaEstatusCFDI.ConfiguracionWS.URL_SETTING, sat.Url);
                try
                {
                    pantalla.Pestana("Todos");
                    pantalla.Accion("Estatus SAT", "De todos");
                    Assert.Contains("Nuevos comprobantes cancelados: 1", pantalla.Mensajes.Single());
                    Assert.Equal("CANCELADO", pantalla.Celda("Todos", "Estatus"));

                    pantalla.Pestana("SAT");
                    Assert.Equal("CANCELADO", pantalla.Celda("SAT", "Estatus"));
                    // Counts the requests made so far, so that Skip(pedidos) below isolates the
                    // ones sent by the single-row check.
                    int pedidos = sat.Recibidos.Count;
                    pantalla.Lista("SAT").Items[0].Selected = true;
                    pantalla.Accion("Estatus SAT", "Del seleccionado");
                    // The row check adds the second message.
                    Assert.Equal(2, pantalla.Mensajes.Count);
                    Assert.NotEmpty(sat.Recibidos.Skip(pedidos));
                    // Each request from the row check carries the issuer and receiver RFCs, the
                    // total with two decimals (1160.00) and the UUID.
                    Assert.All(sat.Recibidos.Skip(pedidos), r => Assert.Contains("?re=EKU9003173C9&rr=XAXX010101000&tt=1160.00&id=" + Uuid, r.cuerpo));
                }
                finally
                {
                    Environment.SetEnvironmentVariable(ConsultaEstatusCFDI.ConfiguracionWS.URL_SETTING, null);
                }
            }
        }

        /// <summary>
        /// The black-list check of every emitter and receiver of the search finds the receiver on the
        /// black-list host; the stored black-listed taxpayers then show it.
        /// </summary>
        [Fact]
        public void LaListaNegraDelListadoGuardaAlContribuyente()
        {
            // A black-list record for XAXX010101000 holding one firm credit, as the black-list
            // host would return it.
            const string listado = "{\"CONTRIBUYENTE\":{\"idContribuyente\":\"1\",\"rfc\":\"XAXX010101000\",\"razonSocial\":\"PUBLICO EN GENERAL\",\"tipoPersona\":\"MORAL\",\"fechaActualizacion\":\"2024-05-01T00:00:00\",\"incidencias\":{" +
                "\"creditos\":[{\"idCredito\":7,\"supuesto\":\"FIRMES\",\"fechaPrimeraPublicacion\":\"2024-01-15\",\"monto\":\"1500.00\",\"fechaRegistroMonto\":\"2024-01-15\",\"fechaActualizacion\":\"2024-05-01\",\"eliminadoDeListado\":false}]," +
                "\"localizacion\":[],\"operacionInexistente\":[]}}}";
            // The black-list host answers 200 with the record only for paths ending in the
            // receiver's RFC, and 422 "not found" for any other RFC. The RFC validator always
            // reports the RFC as active.
            using (var pantalla = new Pantalla("listados_lista_negra"))
            using (new Tests.Clients.LocalServer("BLACKLIST_URL", visto => visto.Url.AbsolutePath.EndsWith("/XAXX010101000")
                ? Tuple.Create(200, listado) : Tuple.Create(422, "{\"noEncontrado\":\"El RFC no se encuentra en la lista\"}")))
            using (new Tests.Clients.LocalServer("VALIDARRFC_URL", visto => Tuple.Create(200, "{\"rfc\":\"XAXX010101000\",\"mensaje\":\"RFC activo\",\"estatus\":true,\"lco\":true,\"nomina\":{\"SNCF\":\"NO\",\"subContratacion\":\"NO\"}}")))
            {
                // Runs from the tab shown at start-up. The notice may arrive after the click
                // returns, so the test polls for it.
                pantalla.Accion("Lista negra", "De todos");
                pantalla.Esperar(() => pantalla.Mensajes.Count > 0);
                Assert.Contains("1 RFC en la Lista Negra", pantalla.Mensajes.Single());

                pantalla.Pestana("Lista negra");
                ListView contribuyentes = pantalla.Lista("Lista negra");
                // SubItems[2] is where the RFC column is expected.
                Assert.Equal("XAXX010101000", Assert.Single(contribuyentes.Items.Cast<ListViewItem>()).SubItems[2].Text);
            }
        }

        /// <summary>
        /// The black-list check of the SAT listing's search when the black-list host fails for every
        /// RFC: the user is told how many could not be checked, not that none is black-listed.
        /// </summary>
        [Fact]
        public void LaListaNegraDelListadoAvisaDeLasConsultasFallidas()
        {
            // A 500 for every RFC. The count of 2 matches the issuer and the receiver of the one
            // imported CFDI.
            using (var pantalla = new Pantalla("listados_lista_negra_falla"))
            using (new Tests.Clients.LocalServer("BLACKLIST_URL", visto => Tuple.Create(500, "{}")))
            {
                pantalla.Accion("Lista negra", "De todos");
                pantalla.Esperar(() => pantalla.Mensajes.Count > 0);
                Assert.Contains("No se pudo consultar 2 RFC's en la Lista Negra", pantalla.Mensajes.Single());
            }
        }

        /// <summary>
        /// The black-list check of the all-CFDI listing, where XAXX010101000 received one CFDI and
        /// issued the other: the black-list host is asked for it once.
        /// </summary>
        [Fact]
        public void LaListaNegraDeTodosConsultaUnaVezAlQueEmiteYRecibe()
        {
            // A second CFDI with issuer and receiver swapped, so XAXX010101000 appears as receiver
            // in one CFDI and as issuer in the other.
            const string uuidRecibida = "5FB2822E-396D-4725-8521-CDC4BDD20CD0";
            string recibida = ProcesarAutomaticoTests.Cfdi40.Replace(Uuid, uuidRecibida)
                .Replace("<cfdi:Emisor Rfc=\"EKU9003173C9\" Nombre=\"ESCUELA KEMPER URGATE\"", "<cfdi:Emisor Rfc=\"XAXX010101000\" Nombre=\"PUBLICO EN GENERAL\"")
                .Replace("<cfdi:Receptor Rfc=\"XAXX010101000\" Nombre=\"PUBLICO EN GENERAL\"", "<cfdi:Receptor Rfc=\"EKU9003173C9\" Nombre=\"ESCUELA KEMPER URGATE\"");
            // The extra (uuid, xml) pair is imported after the default CFDI.
            using (var pantalla = new Pantalla("listados_lista_negra_todos", (uuidRecibida, recibida)))
            using (var listaNegra = new Tests.Clients.LocalServer("BLACKLIST_URL", visto => Tuple.Create(422, "{\"noEncontrado\":\"El RFC no se encuentra en la lista\"}")))
            {
                pantalla.Pestana("Todos");
                pantalla.Accion("Lista negra", "De todos");
                pantalla.Esperar(() => pantalla.Mensajes.Count > 0);
                Assert.Contains("No se encontró ningún RFC en la Lista Negra", pantalla.Mensajes.Single());
                // The predicate overload of Single requires exactly one request for that RFC
                // across both of its roles.
                Assert.Single(listaNegra.Requests, r => r.Url.AbsolutePath.EndsWith("/XAXX010101000"));
            }
        }

        /// <summary>
        /// The PDF of a withholding row (Retenciones tab, PDF › Del seleccionado, the folder chosen in
        /// its dialog) prints the receiver's CURP from the XML with the withholding's amounts.
        /// </summary>
        [Fact]
        public void ElPDFDeLaRetencionLlevaLaCURPDelReceptor()
        {
            using (var pantalla = new Pantalla("retencion_pdf_curp"))
            {
                // Carpeta is the path the timer gives the folder dialog when the PDF action opens
                // it.
                pantalla.Carpeta = Directory.CreateDirectory(Path.Combine(pantalla.Raiz, "PDF")).FullName;
                string xml = Path.Combine(pantalla.Carpeta, "retencion.xml");
                // The XML on disk gets a CurpR attribute right after RfcR, and the stored row's
                // Path points to this file.
                File.WriteAllText(xml, RetencionesCIECTests.Retencion.Replace("RfcR=\"XIA190128J61\"", "RfcR=\"XIA190128J61\" CurpR=\"GOMJ800101HDFMRN09\""));
                new global::Negocio.src.Servicio.Listados.RetencionService(pantalla.Conexion, Startup.Configuracion).add(new global::Common.src.Entidades.Retencion
                {
                    UUID = RetencionesCIECTests.Uuid, Path = xml, Version = "2.0", Estatus = "Vigente", Movimiento = "EMITIDA", FechaEmision = new DateTime(2024, 2, 1),
                    RFC_Emisor = "EKU9003173C9", RFC_Receptor = "XIA190128J61", CveRetenc = "16", Total = 10000,
                });
                pantalla.Pestana("Retenciones");
                Assert.Single(pantalla.Lista("Retenciones").Items.Cast<ListViewItem>()).Selected = true;
                pantalla.Accion("PDF", "Del seleccionado");

                // This PDF is named by the UUID with its hyphens removed. It is read as ISO-8859-1
                // so the raw PDF text can be searched.
                string pdf = File.ReadAllText(Path.Combine(pantalla.Carpeta, RetencionesCIECTests.Uuid.Replace("-", "") + ".pdf"), System.Text.Encoding.GetEncoding("ISO-8859-1"));
                Assert.Contains("montoTotRet: 1000", pdf);
                Assert.Contains("curp: GOMJ800101HDFMRN09", pdf);
            }
        }

        /// <summary>
        /// The printable PDF of the selected row is written into the folder chosen in the folder dialog;
        /// with no company logo it draws the blank logo the start placed in Storage.PathImg, not its path.
        /// </summary>
        [Fact]
        public void ElPDFDeUnaFilaSeEscribeEnLaCarpetaElegida()
        {
            using (var pantalla = new Pantalla("listados_pdf"))
            {
                // The folder lives under the test's own temp root, next to the PDFs folder set by
                // Pantalla.
                string carpeta = Path.Combine(pantalla.Raiz, "PDF");
                Directory.CreateDirectory(carpeta);
                pantalla.Carpeta = carpeta;
                pantalla.Lista("SAT").Items[0].Selected = true;
                pantalla.Accion("PDF", "Del seleccionado");
                // If the file is missing, the failure message lists every dialog text that was
                // collected.
                Assert.True(File.Exists(Path.Combine(carpeta, Uuid + ".pdf")), string.Join("|", pantalla.Mensajes));
                // The PDF text must not contain "Image: ".
                Assert.DoesNotContain("Image: ", File.ReadAllText(Path.Combine(carpeta, Uuid + ".pdf"), System.Text.Encoding.GetEncoding("ISO-8859-1")));
            }
        }

        /// <summary>The PDF summary of the SAT listing's search is written into the settings' PDF folder.</summary>
        [Fact]
        public void ElResumenPDFDelListadoSeEscribe()
        {
            using (var pantalla = new Pantalla("listados_resumen"))
            {
                // The summary is written to PathPDFs, which Pantalla's constructor pointed at this
                // test's folder.
                pantalla.Accion("PDF", "Resumen");
                Assert.Single(Directory.GetFiles(Startup.Configuracion.Storage.PathPDFs, "Resumen_*.pdf"));
            }
        }

        /// <summary>Updating the data of the all-CFDI listing writes the receiver's CFDI use back into the SAT listing.</summary>
        [Fact]
        public void ActualizarDatosDevuelveElUsoCFDIDelReceptor()
        {
            using (var pantalla = new Pantalla("listados_actualizar"))
            {
                // Blanks UsoCFDI first, so "S01" can only come from the update action.
                pantalla.Ejecutar("UPDATE cfdi_sat SET UsoCFDI = ''");
                pantalla.Pestana("Todos");
                pantalla.Accion("Mantenimiento", "Actualizar datos");
                Assert.Equal("S01", pantalla.Leer("SELECT UsoCFDI FROM cfdi_sat"));
            }
        }

        /// <summary>Emptying the listings, once confirmed, leaves the listing and the invoice tables empty.</summary>
        [Fact]
        public void VaciarLosListadosLosDejaVacios()
        {
            using (var pantalla = new Pantalla("listados_vaciar"))
            {
                Assert.NotEmpty(pantalla.Lista("SAT").Items);
                pantalla.Accion("Mantenimiento", "Vaciar listados");
                Assert.Empty(pantalla.Lista("SAT").Items);
                // Both counts come back in one scalar as "count|count".
                Assert.Equal("0|0", pantalla.Leer("SELECT CONCAT((SELECT COUNT(*) FROM cfdi_sat), '|', (SELECT COUNT(*) FROM Comprobantes))"));
            }
        }

        /// <summary>
        /// Form1 on the imported CFDI, behind the stored sign-in; the dialogs it opens are answered
        /// (messages read and closed, confirmations accepted, the folder dialog given Carpeta).
        /// </summary>
        private sealed class Pantalla : IDisposable
        {
            /// <summary>
            /// Temp folder named after the database. Test files and the PDFs folder are placed
            /// under it.
            /// </summary>
            public readonly string Raiz;
            public readonly List<string> Mensajes = new List<string>();
            /// <summary>
            /// Left null unless a test sets it. It is what responder hands to a folder dialog.
            /// </summary>
            public string Carpeta;
            public readonly IDbConnection Conexion;
            private readonly string _baseDatos;
            private readonly global::TalleVex.Form1 _form1;
            /// <summary>
            /// A Windows Forms timer, so its Tick runs on the UI thread whenever messages are
            /// pumped, including inside modal loops and DoEvents.
            /// </summary>
            private readonly Timer _respuestas = new Timer { Interval = 200 };

            /// <summary>
            /// otros holds extra CFDIs to import after the default one.
            /// </summary>
            public Pantalla(string baseDatos, params (string uuid, string xml)[] otros)
            {
                _baseDatos = baseDatos;
                // Imports for the company EKU9003173C9.
                Conexion = Importacion.Importar(baseDatos, new[] { "EKU9003173C9" }, new[] { (Uuid, ProcesarAutomaticoTests.Cfdi40) }.Concat(otros).ToArray()).getConnection();
                Raiz = Path.Combine(Path.GetTempPath(), baseDatos);
                // Overwrites the shared static setting, so each test's summary PDFs land in its
                // own folder.
                Startup.Configuracion.Storage.PathPDFs = Path.Combine(Raiz, "PDFs");
                Directory.CreateDirectory(Startup.Configuracion.Storage.PathPDFs);
                // The stored sign-in Form1 is opened behind: an RFC with an encrypted password and
                // token.
                new AutenticacionService(Conexion, Startup.Configuracion).add(new AutenticacionModel
                {
                    RFC = "AAA010101AAA",
                    Password = EncryptAESHelp.EncryptKey("contrasena"),
                    Token = EncryptAESHelp.EncryptKey("token")
                });
                // The timer starts before Form1 is built, so every dialog shown from then on gets
                // answered.
                _respuestas.Tick += (sender, e) => responder();
                _respuestas.Start();
                _form1 = new global::TalleVex.Form1(Conexion, Startup.Configuracion);
                _form1.Show();
                // Lets the newly shown window process its pending messages before a test touches
                // its controls.
                Application.DoEvents();
            }

            private void responder()
            {
                // Takes a snapshot with ToList, because closing forms changes
                // Application.OpenForms while the loop runs.
                foreach (Form dialogo in Application.OpenForms.Cast<Form>().Where(f => f != _form1).ToList())
                {
                    // Prefers a label named lbMensaje and falls back to the first top-level Label.
                    // Only notification forms use it.
                    Label mensaje = dialogo.Controls.Find("lbMensaje", true).OfType<Label>().FirstOrDefault()
                        ?? dialogo.Controls.OfType<Label>().FirstOrDefault();
                    // A folder dialog answered with Carpeta needs nothing more.
                    if (TareasPantallasTests.Carpeta(dialogo, Carpeta))
                        continue;
                    // MessageBox: the confirmation is accepted, a message read and closed.
                    Button si = dialogo.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "Yes" || b.Text == "OK");
                    if (si != null)
                    {
                        // Reads the private msgbox_text field by reflection. The null-conditional
                        // records null when the type has no such field.
                        Mensajes.Add((string)dialogo.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)?.GetValue(dialogo));
                        si.PerformClick();
                        continue;
                    }
                    // Notification windows have no Yes/OK button, so their label text is recorded
                    // and the window is closed.
                    if (dialogo is global::TalleVex.src.Formularios.Notificacion.FormNotificacionConsulta
                        || dialogo is global::TalleVex.src.Formularios.Notificacion.FormNotificacionConsultaError
                        || dialogo is global::TalleVex.src.Formularios.Notificacion.FormNotificacionListaNegra)
                    {
                        Mensajes.Add(mensaje?.Text);
                        dialogo.Close();
                    }
                }
            }

            /// <summary>
            /// Form1 is expected to hold exactly one TabControl. Single() throws otherwise.
            /// </summary>
            private TabControl Pestanas => _form1.Controls.OfType<TabControl>().Single();

            public void Pestana(string titulo)
            {
                Pestanas.SelectedTab = Pestanas.TabPages.Cast<TabPage>().Single(p => p.Text == titulo);
                Application.DoEvents();
            }

            public ListView Lista(string titulo) => Pestanas.TabPages.Cast<TabPage>().Single(p => p.Text == titulo).Controls.OfType<ListView>().Single();

            public string Celda(string titulo, string columna)
            {
                ListView lista = Lista(titulo);
                // FindIndex returns -1 for an unknown column header, and the indexing on the next
                // line then throws.
                int indice = lista.Columns.Cast<ColumnHeader>().ToList().FindIndex(c => c.Text == columna);
                return lista.Items[0].SubItems[indice].Text;
            }

            public void Buscar(string titulo, string empresa, string movimiento, string mes, string anio)
            {
                TabPage pagina = Pestanas.TabPages.Cast<TabPage>().Single(p => p.Text == titulo);
                // The company is set through Text, while the other three combos are set through
                // SelectedItem.
                pagina.Controls.Find("cbEmpresa", true)[0].Text = empresa;
                ((ComboBox)pagina.Controls.Find("cbTipo", true)[0]).SelectedItem = movimiento;
                ((ComboBox)pagina.Controls.Find("cbMes", true)[0]).SelectedItem = mes;
                ((ComboBox)pagina.Controls.Find("cbAnio", true)[0]).SelectedItem = anio;
                ((Button)pagina.Controls.Find("btBuscar", true)[0]).PerformClick();
            }

            public void Accion(string grupo, string texto)
            {
                // MenuStrip derives from ToolStrip, so it is excluded to search only the tool
                // bar's drop-down buttons. Single() throws unless the group and the item each
                // match exactly once.
                _form1.Controls.OfType<ToolStrip>().Where(t => !(t is MenuStrip)).SelectMany(t => t.Items.OfType<ToolStripDropDownButton>())
                    .Single(g => g.Text == grupo).DropDownItems.Cast<ToolStripItem>().Single(b => b.Text == texto).PerformClick();
                Application.DoEvents();
            }

            public void Esperar(Func<bool> condicion)
            {
                // Polls up to 300 times with 100 ms sleeps, about 30 seconds. On timeout it
                // returns quietly and leaves the caller's assertion to fail.
                for (int i = 0; i < 300 && !condicion(); i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(100);
                }
            }

            /// <summary>
            /// Runs a statement through Leer and discards the scalar it returns.
            /// </summary>
            public void Ejecutar(string sql) => Leer(sql);

            public string Leer(string sql)
            {
                // Opens its own MySQL connection to this test's database, separate from Conexion.
                using (var conexion = new MySqlConnection($"Server={TestDatabase.Host};Database={_baseDatos};Uid={TestDatabase.User};Pwd={TestDatabase.Password};SslMode=None"))
                using (var comando = conexion.CreateCommand())
                {
                    conexion.Open();
                    comando.CommandText = sql;
                    // Returns the first column of the first row as a string, or an empty string
                    // when there is no value.
                    return Convert.ToString(comando.ExecuteScalar());
                }
            }

            public void Dispose()
            {
                // The timer is disposed first, so it stops answering windows before Form1 is
                // disposed.
                _respuestas.Dispose();
                _form1.Dispose();
            }
        }
    }
}
