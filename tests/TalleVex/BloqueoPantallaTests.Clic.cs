/*
 * These lock-screen tests each import a fresh database, tick boxes through Clic, then build a new
 * Startup from the same settings folder and check the lock flags it loads. The checks therefore
 * pass only if the clicks were written to the settings file. The first test hosts CUBloqueo
 * through Abrir, and the second opens it from the main window's menu.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Common.src.Clave;
using Negocio;
using Tests.Support;
using Xunit;

namespace Tests.TalleVex
{
    public partial class BloqueoPantallaTests
    {
        /// <summary>Lock screen: with Emitido ticked, a click on Recibido leaves Recibido alone ticked, and saved.</summary>
        [Fact]
        public void ClicEnRecibidoConEmitido_DejaSoloRecibido()
        {
            Importacion.Importar("bloqueo_movimiento", new[] { "EKU9003173C9" });
            // Read after Importar, this is {temp}/bloqueo_movimiento/Config, which the reload at
            // the end needs.
            string carpetaConfig = Startup.Configuracion.Storage.PathConfig;
            using (var ventana = Abrir())
            {
                // Emitido is ticked before Recibido, so the last click is the one that has to
                // clear Emitido.
                foreach (string casilla in new[] { "cbActivar", "cbEmitido", "cbRecibido" })
                    Clic(ventana, casilla);
                Assert.False(((CheckBox)ventana.Controls.Find("cbEmitido", true)[0]).Checked);
                Assert.True(((CheckBox)ventana.Controls.Find("cbRecibido", true)[0]).Checked);
            }
            // init reloads Startup.Configuracion from the file, replacing the in-memory values the
            // screen changed.
            new Startup(carpetaConfig).init();
            Assert.Equal(SeguridadComprobante.RECIBIDO_TRUE, Startup.Configuracion.Bloqueo.IsRecibido);
        }

        /// <summary>Lock screen opened from the main window's menu: Activar unticked alone is saved when the window closes.</summary>
        [Fact]
        public void DesactivarYCerrarElBloqueo_GuardaLaConfiguracion()
        {
            var conexion = Importacion.Importar("bloqueo_activar", new[] { "EKU9003173C9" }).getConnection();
            string carpetaConfig = Startup.Configuracion.Storage.PathConfig;
            // Activar is saved as ticked first, so the one click below unticks it.
            Startup.Configuracion.Bloqueo.IsActivar = SeguridadComprobante.ISTRUE;
            new global::Negocio.src.Servicio.ConfiguracionData.ConfiguracionService().save(Startup.Configuracion);
            using (var form1 = new global::TalleVex.Form1(conexion, Startup.Configuracion))
            {
                form1.Show();
                // Only second-level menu items are searched, and Single fails unless exactly one
                // is captioned Bloqueo.
                form1.MainMenuStrip.Items.OfType<ToolStripMenuItem>().SelectMany(g => g.DropDownItems.OfType<ToolStripMenuItem>())
                    .Single(o => o.Text == "Bloqueo").PerformClick();
                // The lock window must be the only form owned by the main window.
                Form ventana = Assert.Single(form1.OwnedForms);
                Application.DoEvents();
                Clic(ventana, "cbActivar");
                // Close comes before Dispose, so the saving done on closing runs while the window
                // is still whole.
                ventana.Close();
            }
            new Startup(carpetaConfig).init();
            Assert.Equal(SeguridadComprobante.ISFALSE, Startup.Configuracion.Bloqueo.IsActivar);
        }

        /// <summary>The user's click on a box, as the control receives it.</summary>
        private static void Clic(Control ventana, string casilla)
        {
            // OnClick is protected, and invoking it by reflection dispatches to the override, so
            // CheckBox toggles Checked and the Click handlers run as they would on a mouse click.
            // Find throws if the name is absent, because [0] is taken on an empty array.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ventana.Controls.Find(casilla, true)[0], new object[] { EventArgs.Empty });
        }
    }
}
