using System.IO;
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
        /// when its window closes is saved, and the next start reads it; the export folder, chosen
        /// before the monitored folder, stays the downloads' export folder; reopened after a restart,
        /// a level moved shows and saves the export folder followed by its levels.
        /// </summary>
        [Fact]
        public void CerrarElMonitor_GuardaLaConfiguracion()
        {
            var conexion = Importacion.Importar("catal_monitor", new[] { "EKU9003173C9" }).getConnection();
            string carpetaConfig = global::Negocio.Startup.Configuracion.Storage.PathConfig;
            string exportar = Directory.CreateDirectory(Path.Combine(carpetaConfig, "Exportar")).FullName;
            string monitoreada = Directory.CreateDirectory(Path.Combine(carpetaConfig, "Monitoreada")).FullName;
            using (var form1 = ReportesMenuTests.Principal(conexion))
            {
                Form ventana = PantallaCIEC.Abrir(form1, "Monitor");
                Application.DoEvents();
                ((CheckBox)ventana.Controls.Find("cbMonitor", true)[0]).Checked = true;
                ((CheckBox)ventana.Controls.Find("cbActivarExportar", true)[0]).Checked = true;
                ((CheckBox)ventana.Controls.Find("rbPdf", true)[0]).Checked = true;
                ((ListBox)ventana.Controls.Find("ListBoxCarpetasUsadas", true)[0]).Items.Add("Año");
                foreach (var (boton, carpeta) in new[] { ("button3", exportar), ("button2", monitoreada) })
                    TareasPantallasTests.Responder(() => ((Button)ventana.Controls.Find(boton, true)[0]).PerformClick(), f => TareasPantallasTests.Carpeta(f, carpeta), vistos => true);
                ventana.Close();

                new global::Negocio.Startup(carpetaConfig).init();
                Assert.Equal("true", global::Negocio.Startup.Configuracion.Monitor.IsMonitorear);
                Assert.Equal(monitoreada, global::Negocio.Startup.Configuracion.Monitor.rutaCarpeta);
                Assert.Equal(exportar, global::Negocio.Startup.Configuracion.ExportacionMasiva.PathBase);
                // The export reads the folder tree and the PDF choice made here.
                Assert.Equal("true", global::Negocio.Startup.Configuracion.ExportacionMasiva.IsPDF);
                Assert.Contains("Año", global::Negocio.Startup.Configuracion.ExportacionMasiva.CarpetasUsadas);
            }

            // Reopened after the restart, a level moved with the arrows: the export folder, then its levels.
            string completa = exportar + @"\Año\Mes";
            using (var form1 = ReportesMenuTests.Principal(conexion))
            {
                Form ventana = PantallaCIEC.Abrir(form1, "Monitor");
                Application.DoEvents();
                ((ListBox)ventana.Controls.Find("ListBoxCarpetasNoUsadas", true)[0]).SelectedItem = "Mes";
                ((Button)ventana.Controls.Find("ButtonDerecha", true)[0]).PerformClick();
                Assert.Equal(completa, ventana.Controls.Find("textPathExportar", true)[0].Text);
                ventana.Close();
            }
            new global::Negocio.Startup(carpetaConfig).init();
            Assert.Equal(completa, global::Negocio.Startup.Configuracion.Monitor.PathFull);
            Assert.Equal(exportar, global::Negocio.Startup.Configuracion.Monitor.PathBase);
        }
    }
}
