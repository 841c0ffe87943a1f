/*
 * Checks that the desktop screens can be built and that the main window's menu opens them, each on
 * a program started fresh. Arrancar resets the test database, writes a settings file naming that
 * database and a config folder under the temp path, starts the program from it and stores a
 * sign-in. Both tests call it first and pass its connection to the screens. The menu test clicks
 * only the options that open a non-modal owned window, and closes each one before clicking the
 * next.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Common.src.Enum;
using Common.src.Model.DrariVex;
using Common.src.Utilerias.Security;
using global::TalleVex;
using global::TalleVex.src.Formularios.Catalogos;
using global::TalleVex.src.Formularios.CFDI_Relacionado;
using global::TalleVex.src.Formularios.Configuraciones;
using global::TalleVex.src.Formularios.Documento_SAT;
using global::TalleVex.src.Formularios.Generardor_Consultas;
using global::TalleVex.src.Formularios.Pagos;
using global::TalleVex.src.Formularios.Reporteador;
using global::TalleVex.src.Formularios.WS_SAT;
using Negocio;
using Negocio.src.Servicio.DrariVex;
using Tests.Support;
using Xunit;

namespace Tests.TalleVex
{
    /// <summary>The screens of the desktop app on a freshly started program (settings, schema).</summary>
    [Collection("Pantalla")]
    public class PantallasTests
    {
        /// <summary>
        /// Unlike PantallaCIEC.Arrancar, an existing folder is kept and only the settings file is
        /// rewritten. No download folders or extra YAML are given.
        /// </summary>
        private static IDbConnection Arrancar()
        {
            TestDatabase.Fresh("desktop_pantallas");
            string raiz = Path.Combine(Path.GetTempPath(), "desktop_pantallas");
            Directory.CreateDirectory(raiz);
            // The database password is written encrypted, as the settings expect. init then reads
            // this file from raiz.
            File.WriteAllText(Path.Combine(raiz, Startup.ARCHIVO_CONFIGURACION),
                "Server:\n  GestorBd: Mysql\n" +
                $"  Host: {TestDatabase.Host}\n  Port: \"3306\"\n  Database: desktop_pantallas\n" +
                $"  User: {TestDatabase.User}\n  Password: {EncryptAESHelp.EncryptKey(TestDatabase.Password)}\nStorage:\n  PathConfig: {raiz}\n");
            var startup = new Startup(raiz);
            // init must run before getConnection and before Startup.Configuracion is read, since
            // the sign-in service and several screens take it.
            startup.init();
            IDbConnection conexion = startup.getConnection();
            // What a successful sign-in stores; the windows behind the login read it.
            new AutenticacionService(conexion, Startup.Configuracion).add(new AutenticacionModel
            {
                RFC = "AAA010101AAA",
                Password = EncryptAESHelp.EncryptKey("contrasena"),
                Token = EncryptAESHelp.EncryptKey("token")
            });
            return conexion;
        }

        [Fact]
        public void EachTopLevelScreenIsBuilt()
        {
            IDbConnection conexion = Arrancar();
            // Each entry is a factory, so the screens are created and disposed one at a time
            // inside the loop. The login screen also takes a main window built on the same
            // connection.
            Func<Control>[] pantallas =
            {
                () => new FormListadoWSSAT(conexion),
                () => new HistorialConsultasForm(conexion),
                () => new DocumentoSATForm(conexion),
                () => new FormRecepcionPagos(conexion),
                () => new CFDIRelacionadoForm(conexion),
                () => new FormReporteadorNuevo(TipoProcedencia.LISTADO_TODOS, conexion),
                () => new ReporteadorPersonalizadoForm(TipoProcedencia.LISTADO_TODOS, conexion),
                () => new FormsReporteadorCatalogo(TipoCatalogo.Cliente),
                () => new FormEmpleadosCatalogos(conexion, Startup.Configuracion),
                () => new FormLogosCatalogos(conexion, Startup.Configuracion),
                () => new CUMonitor(),
                () => new CUBloqueo(),
                () => new global::TalleVex.src.Formularios.Loggin.FormLogginCSNuevo(conexion, new Form1(conexion, Startup.Configuracion)),
            };
            foreach (Func<Control> pantalla in pantallas)
            {
                using (Control control = pantalla())
                {
                    Assert.NotNull(control);
                }
            }
        }

        [Fact]
        public void MainWindowMenuOpensEachScreen()
        {
            IDbConnection conexion = Arrancar();
            using (var form1 = new Form1(conexion, Startup.Configuracion))
            {
                form1.Show();
                var opciones = form1.MainMenuStrip.Items.OfType<ToolStripMenuItem>()
                    .SelectMany(grupo => grupo.DropDownItems.OfType<ToolStripMenuItem>()).ToList();
                // Counts the second-level options of every top-level menu, dialog ones included. A
                // change to the menu fails here, before any click.
                Assert.Equal(17, opciones.Count);
                // An option ending in "..." opens a modal dialog (tests/TalleVex/ReportesMenuTests).
                foreach (ToolStripMenuItem opcion in opciones.Where(o => !o.Text.EndsWith("...")))
                {
                    opcion.PerformClick();
                    // Assert.Single checks that the click opened exactly one owned window and
                    // returns it. Closing and disposing that window leaves none open, so the next
                    // option's window is again the only one.
                    Form abierta = Assert.Single(form1.OwnedForms);
                    abierta.Close();
                    abierta.Dispose();
                }
            }
        }
    }
}
