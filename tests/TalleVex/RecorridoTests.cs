/*
 * Drives desktop screens, and once the whole program, against freshly imported databases, and
 * checks what the user sees or what gets written. The RFC combo test captures the screen and
 * counts text pixels against the box's most common colour. The black-list test reads the detail
 * window's three lists. The personalized-report test reads the .xlsx that ReportesMenuTests' menu
 * helpers produce. The sign-in test invokes Program.Main by reflection while a window timer fills,
 * submits and closes dialogs and a LocalServer refuses the sign-in. Tests share the static
 * Startup.Configuracion and environment variables, which the "Pantalla" collection keeps from
 * running at the same time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Common.src.Model;
using Common.src.Model.BlackList;
using Common.src.Utilerias.Security;
using global::TalleVex.Formularios.BlackList;
using global::TalleVex.src.Formularios.Documento_SAT;
using global::TalleVex.src.Formularios.Loggin;
using Negocio.src.Servicio.BlackList;
using OfficeOpenXml;
using src.Negocio.Servicio;
using Tests.Clients;
using Tests.ConsolaCSReporter;
using Tests.Support;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace Tests.TalleVex
{
    /// <summary>Faults seen running the desktop app against the replacements of the outside servers.</summary>
    [Collection("Pantalla")]
    public class RecorridoTests
    {
        /// <summary>
        /// "Descargar Constancia de Situación Fiscal": the dialog's RFC combo (a Guna combo the form
        /// sets to owner drawing) shows the company chosen on the screen.
        /// </summary>
        [Fact]
        public void DocumentosSAT_ElDialogoMuestraElRFCElegido()
        {
            var conexion = Importacion.Importar("e2e_documentos", new[] { "AAA010101AAA" }).getConnection();
            // Storing the company gives the dialog's RFC combo an entry to select.
            new EmpresaDalrozoService(conexion, global::Negocio.Startup.Configuracion).add(new EmpresaDALROZOModel { RFC = "AAA010101AAA", RazonSocial = "EMPRESA DE EJEMPLO", Password = "ciecA123" });
            using (var dialogo = new ConusltaDocumentoSATForm(conexion, "Descargar Constancia de Situación Fiscal", "Descargar CSF"))
            {
                dialogo.Show();
                var rfc = (ComboBox)dialogo.Controls.Find("comboBoxRFC", true)[0];
                // Polls at most 100 times, 100 ms apart (about 10 s), and stops as soon as the
                // combo has a selection. Each pass pumps window messages so work posted to the
                // window thread can run.
                for (int i = 0; i < 100 && rfc.SelectedIndex < 0; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(100);
                }
                // The text can be right even when nothing is drawn, so the pixel check follows.
                Assert.Equal("AAA010101AAA", rfc.Text);
                // One more pump lets the combo repaint before the screen is copied.
                Application.DoEvents();
                // What the screen shows of the combo.
                using (var imagen = new Bitmap(rfc.Width, rfc.Height))
                {
                    // CopyFromScreen reads the real screen, so the dialog must be shown and not
                    // covered.
                    using (Graphics g = Graphics.FromImage(imagen))
                        g.CopyFromScreen(rfc.PointToScreen(Point.Empty), Point.Empty, rfc.Size);
                    // The text's pixels stand out from the box's own colour (the most common one).
                    var colores = new Dictionary<int, int>();
                    // Margins of 4 px on the left, 24 px on the right and 3 px top and bottom are
                    // skipped. For example, a 200×24 combo samples x from 4 to 175 and y from 3 to
                    // 20.
                    for (int x = 4; x < rfc.Width - 24; x++)
                        for (int y = 3; y < rfc.Height - 3; y++)
                        {
                            int c = imagen.GetPixel(x, y).ToArgb();
                            colores[c] = colores.TryGetValue(c, out int n) ? n + 1 : 1;
                        }
                    // The most frequent colour in the sampled area is taken as the box's
                    // background.
                    Color fondo = Color.FromArgb(colores.OrderByDescending(c => c.Value).First().Key);
                    int texto = 0;
                    for (int x = 4; x < rfc.Width - 24; x++)
                        for (int y = 3; y < rfc.Height - 3; y++)
                        {
                            Color p = imagen.GetPixel(x, y);
                            // The sum of channel differences ranges from 0 to 765. Black on white
                            // gives 765 and counts. Grey 200,200,200 on white gives 165 and does
                            // not.
                            if (Math.Abs(p.R - fondo.R) + Math.Abs(p.G - fondo.G) + Math.Abs(p.B - fondo.B) > 200)
                                texto++;
                        }
                    // More than 20 contrasting pixels means some text was drawn.
                    Assert.True(texto > 20, "el RFC elegido no se dibuja");
                }
            }
        }

        /// <summary>
        /// "Ver detalle" of a black-listed RFC: the detail window lists the incidences stored with the
        /// taxpayer (a credit and a not-located entry), not only the taxpayer.
        /// </summary>
        [Fact]
        public void ListaNegra_ElDetalleMuestraLasIncidenciasGuardadas()
        {
            var conexion = Importacion.Importar("e2e_listanegra", new[] { "AAA010101AAA" }).getConnection();
            new BlackContribuyenteService(conexion, global::Negocio.Startup.Configuracion).add(new BlackContribuyentesModel
            {
                RFC = "GOMJ800101AB1", RazonSocial = "JUAN GOMEZ MARTINEZ", TipoPersona = "FISICA",
                Creditos = new List<BlackCreditosModel> { new BlackCreditosModel { Supuesto = "FIRMES", Monto = 15000, FechaPrimeraPublicacion = new DateTime(2025, 1, 15), FechaActualizacion = new DateTime(2025, 1, 15) } },
                Locaalizaciones = new List<BlackLocalizacionesModel> { new BlackLocalizacionesModel { Supuesto = "NO_LOCALIZADOS", FechaNoLocalizacion = new DateTime(2025, 2, 1), FechaActualizacion = new DateTime(2025, 2, 1) } },
            });
            // The form is never shown, so the lists must already be filled when the constructor
            // returns.
            using (var detalle = new FormListoBlacList(conexion, "GOMJ800101AB1"))
            {
                // The first child holds the lists in order: taxpayer, credits, then not-located
                // entries.
                var listas = detalle.Controls[0].Controls;
                Assert.Single(((ListView)listas[0]).Items);
                // Each list must hold exactly one row. SubItems[2] carries the entry's Supuesto.
                Assert.Equal("FIRMES", ((ListViewItem)Assert.Single(((ListView)listas[1]).Items)).SubItems[2].Text);
                Assert.Equal("NO_LOCALIZADOS", ((ListViewItem)Assert.Single(((ListView)listas[2]).Items)).SubItems[2].Text);
            }
        }
    
        /// <summary>
        /// Reporte personalizado from the menu, every receipt column: the terms of payment, the
        /// certificate number and the export key hold the receipt's own values (the terms column
        /// held the series, and the others, which the listing's row lacks, were blank).
        /// </summary>
        [Fact]
        public void ReportePersonalizado_LasColumnasDelComprobanteTienenSuValor()
        {
            // A CondicionesDePago attribute is inserted before MetodoPago, so the terms column has
            // a value that differs from the series.
            string xml = ProcesarAutomaticoTests.Cfdi40.Replace("MetodoPago=\"PUE\"", "CondicionesDePago=\"Contado\" MetodoPago=\"PUE\"");
            var conexion = Importacion.Importar("e2e_personalizado", new[] { "EKU9003173C9" }, (ProcesarAutomaticoTests.Uuid, xml)).getConnection();
            string carpeta = ReportesMenuTests.Carpeta("e2e_personalizado");
            // This is static configuration, so the path stays set for later tests in the same
            // process.
            global::Negocio.Startup.Configuracion.ReportePersonalizadoExcel.PathFull = carpeta;
            using (var form1 = ReportesMenuTests.Principal(conexion))
                ReportesMenuTests.Elegir(form1, "Reporte personalizado...", dialogo =>
                {
                    // gunaButton4 passes all columns and keeps the dialog open. gunaButton1 then
                    // generates the report.
                    ReportesMenuTests.Boton(dialogo, "gunaButton4");
                    ReportesMenuTests.Boton(dialogo, "gunaButton1");
                });

            // Carpeta empties the folder, so exactly one workbook must appear.
            using (var paquete = new ExcelPackage(new FileInfo(Assert.Single(Directory.GetFiles(carpeta, "*.xlsx")))))
            {
                var hoja = paquete.Workbook.Worksheets.First(h => h.Dimension != null);
                // Finds the column whose row-1 heading equals the title and returns row 2's text.
                // Single fails if the heading is missing or repeated.
                Func<string, string> valor = titulo => Enumerable.Range(1, hoja.Dimension.End.Column)
                    .Where(c => hoja.Cells[1, c].Text == titulo).Select(c => hoja.Cells[2, c].Text).Single();
                Assert.Equal("Contado", valor("Condiciones de Pago"));
                Assert.Equal("30001000000500003416", valor("NoCertificado"));
                Assert.Equal("01-No aplica", valor("Exportación"));
            }
        }
    
        /// <summary>
        /// The program's start: a sign-in the account service refuses shows its notice and the
        /// sign-in opens again for another try (the program ended after the first refusal); closed,
        /// the program ends without the main window.
        /// </summary>
        [Fact]
        public void InicioDeSesion_RechazadoSeVuelveAAbrir()
        {
            TestDatabase.Fresh("e2e_inicio");
            // Pointing XDG_DATA_HOME at datos makes the program find this configuration under
            // CSReporterV3/Config.
            string datos = Path.Combine(Path.GetTempPath(), "e2e_inicio", "datos"), config = Path.Combine(datos, "CSReporterV3", "Config");
            Directory.CreateDirectory(config);
            File.WriteAllText(Path.Combine(config, global::Negocio.Startup.ARCHIVO_CONFIGURACION),
                "Server:\n  GestorBd: Mysql\n" +
                $"  Host: {TestDatabase.Host}\n  Port: \"3306\"\n  Database: e2e_inicio\n" +
                $"  User: {TestDatabase.User}\n  Password: {EncryptAESHelp.EncryptKey(TestDatabase.Password)}\n");
            // The previous value is kept so it can be restored afterwards.
            string anterior = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            var avisos = new List<string>();
            // States: 0 means the sign-in is not filled yet, 1 means it was filled and submitted,
            // 2 means the reopened sign-in was closed after a notice.
            int abierto = 0;
            // The timer is created on the test thread, which Main then runs on, so its ticks fire
            // while the program's dialogs are modal.
            var timer = new Timer { Interval = 300 };
            timer.Tick += (sender, e) =>
            {
                // A snapshot is taken because closing forms changes Application.OpenForms during
                // the loop.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal).ToList())
                {
                    if (f.GetType().Name.StartsWith("FormNotificacion"))
                    {
                        // Every notice's text, including its child controls, is recorded before it
                        // is closed.
                        avisos.Add(Textos(f));
                        f.Close();
                    }
                    else if (f is FormLogginCSNuevo login && abierto == 0)
                    {
                        abierto = 1;
                        login.Controls.Find("txtRFC", true)[0].Text = "AAA010101AAA";
                        login.Controls.Find("txtPassword2", true)[0].Text = "contrasena1";
                        // "Entrar" after this tick, so the notice it shows gets the next ticks.
                        login.BeginInvoke(new Action(((Button)login.Controls.Find("button1", true)[0]).PerformClick));
                    }
                    else if (f is FormLogginCSNuevo && avisos.Count > 0)
                    {
                        // A sign-in seen again after a notice proves it reopened. Closing it
                        // should end the program without the main window.
                        abierto = 2;
                        f.Close();
                    }
                }
            };
            // The server answers every request with 400 and the error body, so any sign-in attempt
            // is refused.
            using (new LocalServer("DRARIVEX_URL", r => LocalServer.Answer(400, "{\"error\":\"Usuario o password incorrecto\"}")))
            {
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", datos);
                try
                {
                    timer.Start();
                    // Main is non-public and static. The call returns only when the program ends,
                    // so the timer drives every step, and a sign-in that never closes leaves the
                    // test waiting.
                    typeof(global::TalleVex.Form1).Assembly.GetType("TalleVex.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                }
                finally
                {
                    timer.Dispose();
                    Environment.SetEnvironmentVariable("XDG_DATA_HOME", anterior);
                }
            }
            // 2 is reached only if the sign-in reappeared after a notice and was then closed.
            Assert.Equal(2, abierto);
            // Exactly one notice must appear, and it carries the server's error text.
            Assert.Contains("Usuario o password incorrecto", Assert.Single(avisos));
        }

        private static string Textos(Control c)
        {
            // Depth-first: the control's own text followed by that of every descendant, separated
            // by spaces.
            return c.Text + " " + string.Join(" ", c.Controls.Cast<Control>().Select(Textos));
        }
    }
}
