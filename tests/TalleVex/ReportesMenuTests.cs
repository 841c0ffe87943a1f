using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Common.src.Utilerias.Security;
using Negocio.src.Servicio.DrariVex;
using OfficeOpenXml;
using Tests.ConsolaCSReporter;
using Tests.Negocio;
using Tests.Support;
using Xunit;

namespace Tests.TalleVex
{
    /// <summary>
    /// The main window's jobs that open a modal dialog. Each option is clicked in the menu; while
    /// its dialog is open, a timer on the window thread works the dialog's own controls and
    /// closes the notices that follow.
    /// </summary>
    [Collection("Pantalla")]
    public class ReportesMenuTests
    {
        private const string UuidFuera = "5FB2822E-396D-4725-8521-000000000002";

        /// <summary>
        /// Reporteador and Reporte personalizado (all invoice columns): the dialog's options with
        /// the listing's search (January 2024) write a report of the invoice of that month, not
        /// of the other one.
        /// </summary>
        [Fact]
        public void ReportesDelListado_EscribenLosComprobantesDeLaBusqueda()
        {
            string otra = ProcesarAutomaticoTests.Cfdi40.Replace(ProcesarAutomaticoTests.Uuid, UuidFuera).Replace("2024-01-05", "2023-06-05");
            var conexion = Importacion.Importar("reportes_listado", new[] { "EKU9003173C9" },
                (ProcesarAutomaticoTests.Uuid, ProcesarAutomaticoTests.Cfdi40), (UuidFuera, otra)).getConnection();
            var configuracion = global::Negocio.Startup.Configuracion;
            string carpeta = Carpeta("reportes_listado");
            configuracion.Reporte.PathReporteListados = carpeta;
            configuracion.ReportePersonalizadoExcel.PathFull = carpeta;
            using (var form1 = Principal(conexion))
            {
                // The all-CFDI tab shown (a button of a hidden tab takes no click), searched for
                // January 2024: the reports take its search.
                TabControl pestanas = form1.Controls.OfType<TabControl>().Single();
                TabPage todos = pestanas.TabPages.Cast<TabPage>().Single(p => p.Text == "Todos");
                pestanas.SelectedTab = todos;
                ((ComboBox)todos.Controls.Find("cbMes", true)[0]).SelectedItem = "01";
                ((ComboBox)todos.Controls.Find("cbAnio", true)[0]).SelectedItem = "2024";
                ((Button)todos.Controls.Find("btBuscar", true)[0]).PerformClick();

                Elegir(form1, "Reporteador...", dialogo => Boton(dialogo, "gunaButton1"));
                var reporte = Assert.Single(Directory.GetFiles(carpeta, "*.xlsx"));
                Assert.Contains(ProcesarAutomaticoTests.Uuid, Celdas(reporte));
                Assert.DoesNotContain(UuidFuera, Celdas(reporte));
                File.Delete(reporte);

                // "Pasar todas las columnas" leaves the dialog open; then "Generar Reporte".
                DialogResult trasPasar = DialogResult.None;
                Elegir(form1, "Reporte personalizado...", dialogo =>
                {
                    Boton(dialogo, "gunaButton4");
                    trasPasar = dialogo.DialogResult;
                    Boton(dialogo, "gunaButton1");
                });
                Assert.Equal(DialogResult.None, trasPasar);
                reporte = Assert.Single(Directory.GetFiles(carpeta, "*.xlsx"));
                Assert.Contains("RFC Emisor", Celdas(reporte));
                Assert.Contains(ProcesarAutomaticoTests.Uuid, Celdas(reporte));
                Assert.DoesNotContain(UuidFuera, Celdas(reporte));
            }
        }

        /// <summary>
        /// Reporteador with "Mostrar Reportes Especializados" and the list's first entry kept (the
        /// payments report by rows of every version): the report written is the payments report
        /// (ComplementoPago_…), which lists the payment of the PPD invoice.
        /// </summary>
        [Fact]
        public void ReporteEspecializadoSinCambiarLaLista_EscribeElDePagos()
        {
            var conexion = Importacion.Importar("reportes_especializado", new[] { "EKU9003173C9" },
                (RecepcionPagosTests.UuidFactura, RecepcionPagosTests.FacturaPPD), (RecepcionPagosTests.UuidPago, RecepcionPagosTests.Pago20)).getConnection();
            string carpeta = Carpeta("reportes_especializado");
            global::Negocio.Startup.Configuracion.Reporte.PathReporteListados = carpeta;
            using (var form1 = Principal(conexion))
            {
                Elegir(form1, "Reporteador...", dialogo =>
                {
                    typeof(global::TalleVex.src.Formularios.Reporteador.FormReporteadorNuevo).GetMethod("linkReporteEspecializados_LinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(dialogo, new object[] { null, null });
                    Boton(dialogo, "gunaButton1");
                });
            }

            string reporte = Assert.Single(Directory.GetFiles(carpeta, "*.xlsx"));
            Assert.StartsWith("ComplementoPago_", Path.GetFileName(reporte));
            Assert.Contains(RecepcionPagosTests.UuidPago, Celdas(reporte));
        }

        /// <summary>
        /// Reporte personalizado, "Eliminar" of the preset "Ventas" after "Mis Ventas" was saved:
        /// only "Ventas" and its columns leave the settings.
        /// </summary>
        [Fact]
        public void EliminarUnReportePredefinido_DejaLosDemas()
        {
            var conexion = Importacion.Importar("reportes_predefinidos", new[] { "EKU9003173C9" }).getConnection();
            var excel = global::Negocio.Startup.Configuracion.ReportePersonalizadoExcel;
            excel.ListaNombresReportesPredefinidos.AddRange(new[] { "Mis Ventas", "Ventas" });
            excel.ListaReportesGuardados.AddRange(new[] { "Mis Ventas:RFC Emisor", "Ventas:UUID,Total" });
            using (var dialogo = new global::TalleVex.src.Formularios.Reporteador.ReporteadorPersonalizadoForm(global::Common.src.Enum.TipoProcedencia.LISTADO_TODOS, conexion))
            {
                dialogo.Show();
                ((ComboBox)dialogo.Controls.Find("comboBoxRFC", true)[0]).SelectedItem = "Ventas";
                bool confirmado = false;
                TareasPantallasTests.Responder(() => ((Button)dialogo.Controls.Find("botonEliminar", true)[0]).PerformClick(), f =>
                {
                    if (f.GetType().Name != "MessageBoxForm") return false;
                    f.DialogResult = DialogResult.Yes;
                    return confirmado = true;
                }, vistos => confirmado);
            }

            Assert.Equal(new[] { "Mis Ventas" }, excel.ListaNombresReportesPredefinidos.Where(n => n.Contains("Ventas")));
            Assert.Equal(new[] { "Mis Ventas:RFC Emisor" }, excel.ListaReportesGuardados);
        }

        /// <summary>
        /// Catalogue reports: the clients' entry writes the clients' report (Cliente_…) and the
        /// suppliers' entry the suppliers' report (Proveedor_…), each with its own catalogue.
        /// </summary>
        [Fact]
        public void ReportesDeCatalogos_CadaCatalogoEscribeSuReporte()
        {
            var conexion = Importacion.Importar("reportes_catalogos", new[] { "EKU9003173C9" }).getConnection();
            var configuracion = global::Negocio.Startup.Configuracion;
            string carpeta = Carpeta("reportes_catalogos");
            configuracion.Reporte.PathReporteCatalogos = carpeta;
            var fecha = new DateTime(2024, 1, 5);
            new global::Negocio.src.Servicio.CatalogoService.ClienteService(conexion, configuracion).add(new global::Common.src.Model.Catalogos.ClienteModel
                { RFC = "XAXX010101000", RazonSocial = "PUBLICO EN GENERAL", FechaPrimeraFactura = fecha, FechaUltimaFactura = fecha, OrigenProcedencia = "3" });
            new global::Negocio.src.Servicio.CatalogoService.ProveedorService(conexion, configuracion).add(new global::Common.src.Model.Catalogos.ProveedorModel
                { RFC = "XIA190128J61", RazonSocial = "XENON INDUSTRIAL ARTICLES", FechaPrimeraFactura = fecha, FechaUltimaFactura = fecha, OrigenProcedencia = "3" });
            using (var form1 = Principal(conexion))
            {
                Elegir(form1, "Reporte de clientes...", dialogo => Boton(dialogo, "BtnIniciarPrueba"));
                Elegir(form1, "Reporte de proveedores...", dialogo => Boton(dialogo, "BtnIniciarPrueba"));
            }

            var clientes = Celdas(Assert.Single(Directory.GetFiles(carpeta, "Cliente_*.xlsx")));
            Assert.Contains("XAXX010101000", clientes);
            Assert.DoesNotContain("XIA190128J61", clientes);
            var proveedores = Celdas(Assert.Single(Directory.GetFiles(carpeta, "Proveedor_*.xlsx")));
            Assert.Contains("XIA190128J61", proveedores);
            Assert.DoesNotContain("XAXX010101000", proveedores);
        }

        /// <summary>
        /// Import of local XML files: the folder the user chose (here with a subfolder) goes
        /// through Form1's handler into the local listing, which is then shown, and the invoice tables.
        /// </summary>
        [Fact]
        public void ImportarXMLLocales_GuardaLosDeLaCarpetaEnElListadoLocal()
        {
            var conexion = Importacion.Importar("reportes_importar", new[] { "EKU9003173C9" }).getConnection();
            string carpeta = Path.Combine(Path.GetTempPath(), "reportes_importar", "Locales");
            Directory.CreateDirectory(Path.Combine(carpeta, "2024"));
            File.WriteAllText(Path.Combine(carpeta, "2024", ProcesarAutomaticoTests.Uuid + ".xml"), ProcesarAutomaticoTests.Cfdi40);
            using (var form1 = Principal(conexion))
            {
                var importar = typeof(global::TalleVex.Form1).GetMethod("importarXMLLocales", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(string) }, null);
                Atender(() => importar.Invoke(form1, new object[] { carpeta }));
                TabControl pestanas = form1.Controls.OfType<TabControl>().Single();
                Assert.Equal("Local", pestanas.SelectedTab.Text);
                Assert.Contains(ProcesarAutomaticoTests.Uuid, pestanas.SelectedTab.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>()
                    .SelectMany(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>()).Select(c => c.Text));
            }

            using (var leer = new MySql.Data.MySqlClient.MySqlConnection($"Server={TestDatabase.Host};Database=reportes_importar;Uid={TestDatabase.User};Pwd={TestDatabase.Password};SslMode=None"))
            using (var comando = leer.CreateCommand())
            {
                leer.Open();
                comando.CommandText = "SELECT CONCAT(l.RFC_Emisor, '|', CAST(c.Total AS DECIMAL(12,2)), '|', c.Procedencia) FROM cfdi_local l JOIN Comprobantes c ON c.UUID = l.UUID WHERE l.UUID = @uuid";
                comando.Parameters.AddWithValue("@uuid", ProcesarAutomaticoTests.Uuid);
                Assert.Equal("EKU9003173C9|1160.00|2", Convert.ToString(comando.ExecuteScalar()));
            }
        }

        internal static string Carpeta(string nombre)
        {
            string carpeta = Path.Combine(Path.GetTempPath(), nombre, "Reportes");
            if (Directory.Exists(carpeta))
                Directory.Delete(carpeta, true);
            Directory.CreateDirectory(carpeta);
            return carpeta;
        }

        /// <summary>The main window behind the stored sign-in, shown.</summary>
        internal static global::TalleVex.Form1 Principal(System.Data.IDbConnection conexion)
        {
            new AutenticacionService(conexion, global::Negocio.Startup.Configuracion).add(new global::Common.src.Model.DrariVex.AutenticacionModel
            {
                RFC = "AAA010101AAA",
                Password = EncryptAESHelp.EncryptKey("contrasena"),
                Token = EncryptAESHelp.EncryptKey("token")
            });
            var form1 = new global::TalleVex.Form1(conexion, global::Negocio.Startup.Configuracion);
            form1.Show();
            return form1;
        }

        /// <summary>
        /// Clicks the menu option; the first dialog it opens is handed to <paramref name="usar"/>
        /// once.
        /// </summary>
        internal static void Elegir(global::TalleVex.Form1 form1, string opcion, Action<Form> usar)
        {
            bool usado = Atender(() => form1.MainMenuStrip.Items.OfType<ToolStripMenuItem>().SelectMany(g => g.DropDownItems.OfType<ToolStripMenuItem>())
                .Single(o => o.Text == opcion).PerformClick(), usar);
            Assert.True(usado, opcion + " no abrió su diálogo");
        }

        /// <summary>
        /// Runs <paramref name="accion"/> on the window thread while a timer hands the first modal
        /// dialog to <paramref name="usar"/> and closes every notice (FormNotificacion*); returns
        /// whether a dialog was handed over.
        /// </summary>
        internal static bool Atender(Action accion, Action<Form> usar = null)
        {
            bool usado = false;
            var timer = new Timer { Interval = 300 };
            timer.Tick += (sender, e) =>
            {
                timer.Stop();
                foreach (Form abierta in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal).ToList())
                {
                    if (abierta.GetType().Name.StartsWith("FormNotificacion"))
                    {
                        Console.WriteLine("AVISO " + Todo(abierta));
                        abierta.Close();
                    }
                    else if (!usado && usar != null)
                    {
                        usado = true;
                        usar(abierta);
                    }
                }
                timer.Start();
            };
            timer.Start();
            try
            {
                accion();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
            return usado;
        }

        static string Todo(Control c) { return c.Text + " " + string.Join(" ", c.Controls.Cast<Control>().Select(Todo)); }

        internal static void Boton(Form dialogo, string nombre)
        {
            ((Button)dialogo.Controls.Find(nombre, true)[0]).PerformClick();
        }

        internal static List<string> Celdas(string archivo)
        {
            using (var paquete = new ExcelPackage(new FileInfo(archivo)))
            {
                return paquete.Workbook.Worksheets.Where(h => h.Dimension != null)
                    .SelectMany(h => h.Cells[h.Dimension.Address].Select(c => c.Text)).ToList();
            }
        }
    }
}
