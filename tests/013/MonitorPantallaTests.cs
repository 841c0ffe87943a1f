using System.Linq;
using System.Windows.Forms;
using Tests.Negocio;
using Tests.Support;
using Xunit;

namespace Tests.TalleVex
{
    [Collection("Pantalla")]
    public class MonitorPantallaTests
    {
        /// <summary>
        /// Settings, monitor screen (CUMonitor) opened from the main window's menu: what it holds
        /// when its window closes is saved, and the next start reads it.
        /// </summary>
        [Fact]
        public void CerrarElMonitor_GuardaLaConfiguracion()
        {
            var conexion = Importacion.Importar("catal_monitor", new[] { "EKU9003173C9" }).getConnection();
            string carpetaConfig = global::Negocio.Startup.Configuracion.Storage.PathConfig;
            using (var form1 = new global::TalleVex.Form1(conexion, global::Negocio.Startup.Configuracion))
            {
                form1.Show();
                form1.MainMenuStrip.Items.OfType<ToolStripMenuItem>().SelectMany(g => g.DropDownItems.OfType<ToolStripMenuItem>())
                    .Single(o => o.Text == "Monitor").PerformClick();
                Form ventana = Assert.Single(form1.OwnedForms);
                Application.DoEvents();
                var monitor = (CheckBox)ventana.Controls.Find("cbMonitor", true)[0];
                monitor.Checked = !monitor.Checked;
                string esperado = monitor.Checked ? "true" : "false";
                ((CheckBox)ventana.Controls.Find("rbPdf", true)[0]).Checked = true;
                ((ListBox)ventana.Controls.Find("ListBoxCarpetasUsadas", true)[0]).Items.Add("Año");
                ventana.Close();

                new global::Negocio.Startup(carpetaConfig).init();
                Assert.Equal(esperado, global::Negocio.Startup.Configuracion.Monitor.IsMonitorear);
                // The export reads the folder tree and the PDF choice made here.
                Assert.Equal("true", global::Negocio.Startup.Configuracion.ExportacionMasiva.IsPDF);
                Assert.Contains("Año", global::Negocio.Startup.Configuracion.ExportacionMasiva.CarpetasUsadas);
            }
        }
    }
}
