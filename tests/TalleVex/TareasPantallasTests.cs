using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Common.src.Clave;
using Common.src.Model;
using Common.src.Model.DrariVex;
using Common.src.Utilerias.Security;
using global::TalleVex.src.Formularios.Catalogos;
using global::TalleVex.src.Formularios.Documento_SAT;
using global::TalleVex.src.Formularios.Loggin;
using global::TalleVex.src.Formularios.Notificacion;
using global::TalleVex.src.Formularios.WS_SAT;
using Negocio;
using Negocio.src.Servicio.DrariVex;
using Tests.Clients;
using Tests.ConsolaCSReporter;
using Tests.Negocio;
using Tests.Reporteador;
using Tests.Support;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace Tests.TalleVex
{
    /// <summary>
    /// Jobs started from the main window's menu, a screen's own controls or the sign-in window,
    /// behind the stored sign-in: V2 backup import, compliance opinion (OC), employee delete,
    /// database-server settings and the e.firma new request's licence gate.
    /// </summary>
    [Collection("Pantalla")]
    public partial class TareasPantallasTests
    {
        /// <summary>
        /// A V2 backup chosen in the file dialog of "Importar respaldo V2...": its CSV\Metadatos.csv
        /// is read from the extracted backup; the CIEC row with its XML and the metadata-only row
        /// (with the CSV's Total) both land in the SAT listing.
        /// </summary>
        [Fact]
        public void ImportarRespaldoV2_GuardaElXmlYLaMetadata()
        {
            const string soloMetadata = "0B7E3F1A-5C2D-4E8F-9A61-3D2C1B0A9F87";
            IDbConnection conexion = Arrancar("tareas_respaldo");
            string zip = Path.Combine(Path.GetTempPath(), "tareas_respaldo", "respaldo.zip");
            using (ZipArchive archivo = ZipFile.Open(zip, ZipArchiveMode.Create))
            {
                Escribir(archivo, "CSV/Metadatos.csv",
                    ProcesarAutomaticoTests.Uuid + ",2024-01-05 10:15:00,2024-01-05 10:16:00,EKU9003173C9,ESCUELA KEMPER URGATE,XAXX010101000,PUBLICO EN GENERAL,SAT970701NN3,Vigente,1160,I,factura.xml,EMITIDAS,,XML,CIEC\n" +
                    soloMetadata + ",2024-01-06 11:00:00,2024-01-06 11:05:00,EKU9003173C9,ESCUELA KEMPER URGATE,XAXX010101000,PUBLICO EN GENERAL,SAT970701NN3,Vigente,99,I,otra.xml,EMITIDAS,,PDF,CIEC\n");
                Escribir(archivo, "XML/" + ProcesarAutomaticoTests.Uuid.ToLower() + ".xml", ProcesarAutomaticoTests.Cfdi40);
            }

            List<string> avisos;
            using (SatListener sat = new SatListener((accion, cuerpo) => Importacion.Vigente))
            using (var form1 = new global::TalleVex.Form1(conexion, Startup.Configuracion))
            {
                Environment.SetEnvironmentVariable(ConsultaEstatusCFDI.ConfiguracionWS.URL_SETTING, sat.Url);
                try
                {
                    avisos = ImportarRespaldo(form1, zip);
                }
                finally
                {
                    Environment.SetEnvironmentVariable(ConsultaEstatusCFDI.ConfiguracionWS.URL_SETTING, null);
                }
            }

            Assert.Equal(new[] { "Se importaron 1 XMLs y 1 metadatos exitosamente" }, avisos);
            Assert.Equal("2", Leer("tareas_respaldo", "SELECT COUNT(*) FROM cfdi_sat WHERE UUID IN (@uno, @dos)", ProcesarAutomaticoTests.Uuid, soloMetadata));
            Assert.Equal("1160.00", Leer("tareas_respaldo", "SELECT CAST(Total AS DECIMAL(12,2)) FROM Comprobantes WHERE UUID = @uno", ProcesarAutomaticoTests.Uuid));
            Assert.Equal("99.00", Leer("tareas_respaldo", "SELECT CAST(Total AS DECIMAL(12,2)) FROM cfdi_sat WHERE UUID = @uno", soloMetadata));
        }

        /// <summary>
        /// With Recibido locked (Activar + Recibido), a received metadata-only row of a V2 backup
        /// is refused.
        /// </summary>
        [Fact]
        public void ImportarRespaldoV2ConRecibidoBloqueado_NoGuardaLaMetadataRecibida()
        {
            const string recibida = "5A1C2E3F-4B6D-4C8E-9F01-23456789ABCD";
            IDbConnection conexion = Arrancar("tareas_respaldo_bloqueo");
            Startup.Configuracion.Bloqueo.IsActivar = SeguridadComprobante.ISTRUE;
            Startup.Configuracion.Bloqueo.IsRecibido = SeguridadComprobante.RECIBIDO_TRUE;
            string zip = Path.Combine(Path.GetTempPath(), "tareas_respaldo_bloqueo", "respaldo.zip");
            using (ZipArchive archivo = ZipFile.Open(zip, ZipArchiveMode.Create))
            {
                archivo.CreateEntry("XML/");
                Escribir(archivo, "CSV/Metadatos.csv", recibida + ",2024-01-06 11:00:00,2024-01-06 11:05:00,AAA010101AAA,PROVEEDOR,EKU9003173C9,ESCUELA KEMPER URGATE,SAT970701NN3,Vigente,99,I,otra.xml,RECIBIDAS,,PDF,CIEC\n");
            }

            using (var form1 = new global::TalleVex.Form1(conexion, Startup.Configuracion))
                Assert.Equal(new[] { "Se importaron 0 XMLs y 1 metadatos exitosamente" }, ImportarRespaldo(form1, zip));
            Assert.Equal("0", Leer("tareas_respaldo_bloqueo", "SELECT COUNT(*) FROM cfdi_sat WHERE UUID = @uno", recibida));
        }

        /// <summary>
        /// A backup without CSV\Metadatos.csv: the error is shown and the progress window of the
        /// import does not stay open.
        /// </summary>
        [Fact]
        public void ImportarRespaldoV2SinMetadatos_AvisaYCierraElProgreso()
        {
            IDbConnection conexion = Arrancar("tareas_respaldo_malo");
            string zip = Path.Combine(Path.GetTempPath(), "tareas_respaldo_malo", "respaldo.zip");
            using (ZipArchive archivo = ZipFile.Open(zip, ZipArchiveMode.Create))
                Escribir(archivo, "XML/" + ProcesarAutomaticoTests.Uuid.ToLower() + ".xml", ProcesarAutomaticoTests.Cfdi40);

            using (var form1 = new global::TalleVex.Form1(conexion, Startup.Configuracion))
            {
                Assert.Equal(new[] { "Error al importar el respaldo V2 | El archivo no existe" }, ImportarRespaldo(form1, zip));
                Responder(() => { }, f => false, vistos => !Application.OpenForms.OfType<global::TalleVex.src.Formularios.InformaciónCarga.FormInfoCarga2>().Any());
                Assert.Empty(Application.OpenForms.OfType<global::TalleVex.src.Formularios.InformaciónCarga.FormInfoCarga2>());
            }
        }

        /// <summary>
        /// Documentos del SAT, tab "Opinión de Cumplimiento": the compliance opinion of a stored
        /// company is requested (c32d), verified and downloaded from the document service, saved
        /// as a PDF and listed as an OC query; "Eliminar todos" of the tab then empties the list.
        /// </summary>
        [Fact]
        public void OpinionDeCumplimiento_SeDescargaYSeLista()
        {
            IDbConnection conexion = Arrancar("tareas_oc");
            new src.Negocio.Servicio.EmpresaDalrozoService(conexion, Startup.Configuracion).add(new EmpresaDALROZOModel { RFC = "EKU9003173C9", Password = "ciec", RazonSocial = "ESCUELA KEMPER URGATE" });
            string carpeta = Path.Combine(Path.GetTempPath(), "tareas_oc", "Documentos");
            Startup.Configuracion.Storage.PathDocumentoSAT = carpeta;
            // The month folder exists: DirectoryService's access rule has no Mono form.
            Directory.CreateDirectory(Path.Combine(carpeta, "EKU9003173C9", DateTime.Now.ToString("MMMM", new System.Globalization.CultureInfo("es-MX")).ToUpper() + " " + DateTime.Now.Year));
            Func<LocalServer.Seen, Tuple<int, string>> buzon = r =>
            {
                if (r.Method == "POST" && r.Url.AbsolutePath == "/buzon-tributario/c32d") return LocalServer.Answer(201, "{\"id\":\"SOL-OC\",\"status\":\"EN_PROCESO\"}");
                if (r.Url.AbsolutePath == "/queries/SOL-OC") return LocalServer.Answer(200, "{\"id\":\"SOL-OC\",\"status\":\"EXITO\",\"document\":{\"id\":\"DOC-OC\"}}");
                if (r.Url.AbsolutePath == "/c32d/DOC-OC") return LocalServer.Answer(200, "{\"id\":\"DOC-OC\",\"pdf\":\"JVBERi0xLjQK\"}");
                return LocalServer.Answer(404, "{\"mensaje\":\"no existe\"}");
            };
            using (var servidor = new LocalServer("BUZON_TRIBUTARIO_URL", buzon))
            using (var form1 = new global::TalleVex.Form1(conexion, Startup.Configuracion))
            {
                form1.Show();
                Opcion(form1, "Documentos del SAT").PerformClick();
                var documentos = (DocumentoSATForm)Assert.Single(form1.OwnedForms);
                var lista = (DataGridView)documentos.Controls.Find("bunifuCustomDataGrid2", true).Single();
                ((TabControl)documentos.Controls.Find("tabControl1", true).Single()).SelectedIndex = 1;
                List<string> avisos = Responder(() => ((Button)documentos.Controls.Find("gunaButton2", true).Single()).PerformClick(), f =>
                {
                    if (!(f is ConusltaDocumentoSATForm dialogo) || ((ComboBox)dialogo.Controls.Find("comboBoxRFC", true).Single()).Items.Count == 0) return false;
                    ((Button)dialogo.Controls.Find("gunaAdvenceButton1", true).Single()).PerformClick();
                    return true;
                }, vistos => lista.Rows.Count > 0);

                Assert.Contains("Opinión de Cumplimiento descargada con éxito", avisos);
                Assert.Contains("\"X_RFC\":\"EKU9003173C9\"", servidor.Requests[0].Body);
                Assert.Equal("EKU9003173C9|ÉXITO", lista.Rows[0].Cells["RfcOC"].Value + "|" + lista.Rows[0].Cells["EstatusOC"].Value);
                Assert.Equal("%PDF-1.4\n", File.ReadAllText((string)lista.Rows[0].Cells["ArchivoPathFullOC"].Value));

                avisos = Responder(() => ((Button)documentos.Controls.Find("btEliminarTodosOC", true).Single()).PerformClick(), Confirmar, vistos => lista.Rows.Count == 0);
                Assert.Equal(new[] { "Un total de 1 consultas OC fueron eliminadas del sistema exitosamente" }, avisos);
            }
        }

        /// <summary>
        /// Catálogos › Empleados: the "Eliminar" split button deletes the selected employee of a
        /// payroll import, and its "Eliminar todos los empleados" entry deletes the rest.
        /// </summary>
        [Fact]
        public void Empleados_EliminarUnoYTodos()
        {
            string otraNomina = CatalogoEmpleadosReporteTests.Nomina12.Replace(CatalogoEmpleadosReporteTests.UuidNomina, "6C1A0000-0004-4000-8000-00000000B005")
                .Replace("XOJI740919U48", "MISC491214B86").Replace("INGRID XODAR JIMENEZ", "CECILIA MIRANDA SANCHEZ");
            IDbConnection conexion = Arrancar("tareas_empleados", (CatalogoEmpleadosReporteTests.UuidNomina, CatalogoEmpleadosReporteTests.Nomina12), ("6C1A0000-0004-4000-8000-00000000B005", otraNomina));
            using (var form1 = new global::TalleVex.Form1(conexion, Startup.Configuracion))
            {
                form1.Show();
                Opcion(form1, "Empleados").PerformClick();
                var empleados = (FormEmpleadosCatalogos)Assert.Single(form1.OwnedForms);
                var lista = (ListView)empleados.Controls.Find("lwProveedores", true).Single();
                var eliminar = (ToolStripSplitButton)((ToolStrip)empleados.Controls.Find("tsEliminar", true).Single()).Items[0];
                Responder(() => { }, f => false, vistos => lista.Items.Count == 2);
                lista.Items[0].Selected = true;
                string eliminado = lista.Items[0].SubItems[2].Text;

                Responder(() => eliminar.PerformButtonClick(), Confirmar, vistos => lista.Items.Count == 1);
                Assert.Equal(1, lista.Items.Count);
                Assert.NotEqual(eliminado, lista.Items[0].SubItems[2].Text);

                lista.Items[0].Selected = true;
                Responder(() => eliminar.DropDownItems[1].PerformClick(), Confirmar, vistos => lista.Items.Count == 0);
                Assert.Equal("0", Leer("tareas_empleados", "SELECT COUNT(*) FROM Empleados"));
            }
        }

        /// <summary>
        /// Sign-in window, "Configurar servidor": the database settings edited in FormConfiguracion
        /// and saved are the ones the next start connects with.
        /// </summary>
        [Fact]
        public void ConfigurarServidorDesdeElInicioDeSesion_GuardaLaBaseDeDatos()
        {
            IDbConnection conexion = Arrancar("tareas_servidor");
            string carpetaConfig = Startup.Configuracion.Storage.PathConfig;
            TestDatabase.Fresh("tareas_servidor_b");
            using (var login = new FormLogginCSNuevo(conexion, new global::TalleVex.Form1(conexion, Startup.Configuracion)))
            {
                login.Show();
                bool guardado = false;
                Responder(() => ((Button)login.Controls.Find("button4", true).Single()).PerformClick(), f =>
                {
                    if (!(f is FormConfiguracion configuracion)) return false;
                    var propiedades = Descendientes(configuracion).OfType<PropertyGrid>().Single();
                    System.ComponentModel.TypeDescriptor.GetProperties(propiedades.SelectedObject)["Database"].SetValue(propiedades.SelectedObject, "tareas_servidor_b");
                    Descendientes(configuracion).OfType<Button>().Single(b => b.Text == "Guardar").PerformClick();
                    return guardado = true;
                }, vistos => guardado);
            }

            new Startup(carpetaConfig).init();
            Assert.Equal("tareas_servidor_b", Startup.Configuracion.Server.Database);
        }

        /// <summary>
        /// Descarga masiva con e.firma, new request: the screen asks the licence service with the
        /// stored sign-in token before the request dialog opens; the stand-in's refusal shows as a
        /// notice and no dialog opens.
        /// </summary>
        [Fact]
        public void NuevaSolicitudEFirma_MuestraElRechazoDeLaLicencia()
        {
            IDbConnection conexion = Arrancar("tareas_efirma");
            bool dialogo = false;
            using (var licencia = new LocalServer("DRARIVEX_URL", r => LocalServer.Answer(400, "{\"error\":\"Licencia no disponible\"}")))
            using (var form1 = new global::TalleVex.Form1(conexion, Startup.Configuracion))
            {
                form1.Show();
                Opcion(form1, "Descarga masiva con e.firma").PerformClick();
                var efirma = (FormListadoWSSAT)Assert.Single(form1.OwnedForms);
                List<string> avisos = Responder(() => ((Button)efirma.Controls.Find("ButtonFacturasDesdeSAT", true).Single()).PerformClick(),
                    f => { if (!(f is FormDialogWSSATNuevo)) return false; f.Close(); return dialogo = true; }, vistos => vistos.Count > 0);

                Assert.Equal(new[] { "Error: Licencia no disponible" }, avisos);
                Assert.False(dialogo);
                Assert.Equal("Bearer token", licencia.Requests[0].Headers["Authorization"]);
            }
        }

        /// <summary>
        /// "Importar respaldo V2..." with the ZIP typed into its file dialog; returns the notices.
        /// </summary>
        private static List<string> ImportarRespaldo(global::TalleVex.Form1 form1, string zip)
        {
            form1.Show();
            return Responder(() => Opcion(form1, "Importar respaldo V2...").PerformClick(), f => Abrir(f, zip), vistos => vistos.Count > 0);
        }

        /// <summary>Gives a folder dialog the folder and OK; false for any other window.</summary>
        internal static bool Carpeta(Form f, string carpeta)
        {
            if (!(f.GetType().GetField("owner", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)?.GetValue(f) is FolderBrowserDialog dialogo)) return false;
            dialogo.SelectedPath = carpeta;
            f.DialogResult = DialogResult.OK;
            return true;
        }

        /// <summary>Types the file into a file dialog and presses its Open button; false for any other window.</summary>
        internal static bool Abrir(Form f, string archivo)
        {
            ComboBox nombre = Descendientes(f).OfType<ComboBox>().FirstOrDefault(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
            if (!(f.AcceptButton is Button abrir) || nombre == null) return false;
            nombre.Text = archivo;
            f.BeginInvoke(new Action(abrir.PerformClick)); // posted: the timer goes on answering what it opens
            return true;
        }

        /// <summary>
        /// Starts the program on a fresh database with the given CFDIs imported, and stores what a
        /// successful sign-in stores.
        /// </summary>
        private static IDbConnection Arrancar(string baseDatos, params (string uuid, string xml)[] archivos)
        {
            IDbConnection conexion = Importacion.Importar(baseDatos, new[] { "EKU9003173C9" }, archivos).getConnection();
            new AutenticacionService(conexion, Startup.Configuracion).add(new AutenticacionModel
            {
                RFC = "AAA010101AAA",
                Password = EncryptAESHelp.EncryptKey("contrasena"),
                Token = EncryptAESHelp.EncryptKey("token")
            });
            return conexion;
        }

        /// <summary>
        /// Runs the action while a timer answers the windows it opens: notices are read and
        /// closed, any other window goes to responder until it says it answered it; returns the
        /// notices once hasta holds (at most a minute, after which every window still open is closed,
        /// so the test fails instead of waiting).
        /// </summary>
        internal static List<string> Responder(Action accion, Func<Form, bool> responder, Func<List<string>, bool> hasta)
        {
            var avisos = new List<string>();
            var atendidas = new HashSet<Form>();
            DateTime limite = DateTime.Now.AddMinutes(1);
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    if (DateTime.Now > limite)
                    {
                        foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                            f.Close();
                        return;
                    }
                    Form[] abiertas;
                    try { abiertas = Application.OpenForms.Cast<Form>().Where(f => !f.InvokeRequired && !atendidas.Contains(f)).ToArray(); }
                    catch (InvalidOperationException) { return; }
                    foreach (Form f in abiertas)
                    {
                        if (f is FormNotificacionConsulta || f is FormNotificacionConsultaError)
                        {
                            avisos.Add(f.Controls.Find("lbMensaje", true).Single().Text);
                            atendidas.Add(f);
                            f.Close();
                        }
                        else if (responder(f))
                        {
                            atendidas.Add(f);
                        }
                    }
                };
                timer.Start();
                accion();
                while (!hasta(avisos) && DateTime.Now < limite)
                {
                    Application.DoEvents();
                    Thread.Sleep(50);
                }
            }
            return avisos;
        }

        /// <summary>Answers Yes to a confirmation box (and OK to its result box).</summary>
        private static bool Confirmar(Form f)
        {
            if (f.GetType().Name != "MessageBoxForm") return false;
            f.DialogResult = DialogResult.Yes;
            return true;
        }

        private static ToolStripMenuItem Opcion(Form form1, string texto)
        {
            return form1.MainMenuStrip.Items.OfType<ToolStripMenuItem>().SelectMany(g => g.DropDownItems.OfType<ToolStripMenuItem>()).Single(o => o.Text == texto);
        }

        internal static IEnumerable<Control> Descendientes(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendientes(c)));
        }

        private static void Escribir(ZipArchive archivo, string nombre, string texto)
        {
            using (var escritor = new StreamWriter(archivo.CreateEntry(nombre).Open()))
                escritor.Write(texto);
        }

        /// <summary>First value of the query, with @uno and @dos taken from valores.</summary>
        internal static string Leer(string baseDatos, string sql, params string[] valores)
        {
            using (var conexion = new MySql.Data.MySqlClient.MySqlConnection($"Server={TestDatabase.Host};Database={baseDatos};Uid={TestDatabase.User};Pwd={TestDatabase.Password};SslMode=None"))
            using (var comando = conexion.CreateCommand())
            {
                conexion.Open();
                comando.CommandText = sql;
                for (int i = 0; i < valores.Length; i++)
                    comando.Parameters.AddWithValue(i == 0 ? "@uno" : "@dos", valores[i]);
                return Convert.ToString(comando.ExecuteScalar());
            }
        }
    }
}
