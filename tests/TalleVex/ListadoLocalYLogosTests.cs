using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Common.src.Clave;
using Common.src.Enum;
using Common.src.Model;
using Negocio;
using Negocio.src.Servicio.Empresas_;
using Tests.ConsolaCSReporter;
using Tests.Support;
using Xunit;

namespace Tests.TalleVex
{
    /// <summary>
    /// Behind the sign-in: the local listing's search by year with month "Todos", the count, the
    /// movement and the files that aren't XML of "Importar XML locales...", and a logo file that
    /// isn't an image.
    /// </summary>
    [Collection("Pantalla")]
    public class ListadoLocalYLogosTests
    {
        /// <summary>The local listing searched for 2024 with month "Todos" shows the imported CFDI of January 2024.</summary>
        [Fact]
        public void ElListadoLocalBuscaUnAnioConMesTodos()
        {
            using (var form1 = ReportesMenuTests.Principal(Importacion.Importar("local_logos_mes", new[] { "EKU9003173C9" }).getConnection()))
            {
                Importar(form1, "local_logos_mes", ProcesarAutomaticoTests.Cfdi40);
                TabPage local = form1.Controls.OfType<TabControl>().Single().SelectedTab;
                ((ComboBox)local.Controls.Find("cbAnio", true)[0]).SelectedItem = "2024";
                ((Button)local.Controls.Find("btBuscar", true)[0]).PerformClick();
                Assert.Single(local.Controls.OfType<ListView>().Single().Items);
            }
        }

        /// <summary>A folder holding one XML that isn't a CFDI: nothing is stored and the notice says so.</summary>
        [Fact]
        public void ImportarXMLLocalesCuentaLosComprobantesGuardados()
        {
            using (var form1 = ReportesMenuTests.Principal(Importacion.Importar("local_logos_cuenta", new[] { "EKU9003173C9" }).getConnection()))
                Assert.Contains("Se importaron 0 comprobantes", Importar(form1, "local_logos_cuenta", "<?xml version=\"1.0\"?><nota>sin CFDI</nota>"));
        }

        /// <summary>
        /// With the lock on for Recibido, each CFDI takes its movement from the program's company: the
        /// issued one is stored as EMITIDA and the received one refused.
        /// </summary>
        [Fact]
        public void ImportarXMLLocalesTomaElMovimientoDeLaEmpresa()
        {
            var conexion = Importacion.Importar("local_logos_movimiento", new[] { "EKU9003173C9" }).getConnection();
            // The company as Descargas › Empresas CIEC registers it.
            new EmpresasService(conexion, Startup.Configuracion).add(new EmpresaModel { RFC = "EKU9003173C9", TipoCredencial = TipoCredencial.CIEC });
            Startup.Configuracion.Bloqueo.IsActivar = SeguridadComprobante.ISTRUE;
            Startup.Configuracion.Bloqueo.IsRecibido = SeguridadComprobante.RECIBIDO_TRUE;
            string recibida = ProcesarAutomaticoTests.Cfdi40.Replace(ProcesarAutomaticoTests.Uuid, "28A00000-0000-4000-8000-000000000001")
                .Replace("EKU9003173C9", "AAA010101AAA").Replace("XAXX010101000", "EKU9003173C9");
            using (var form1 = ReportesMenuTests.Principal(conexion))
                Assert.Contains("Se importaron 1 comprobantes", Importar(form1, "local_logos_movimiento", ProcesarAutomaticoTests.Cfdi40, recibida));
            Assert.Equal(ProcesarAutomaticoTests.Uuid + " EMITIDA|" + ProcesarAutomaticoTests.Uuid + " EMITIDA", TareasPantallasTests.Leer("local_logos_movimiento",
                "SELECT CONCAT((SELECT GROUP_CONCAT(CONCAT(UUID, ' ', Movimiento)) FROM cfdi_local), '|', (SELECT GROUP_CONCAT(CONCAT(UUID, ' ', Movimiento)) FROM cfdi_todos))"));
        }

        /// <summary>A text file named .xml is logged and the CFDI of the folder is still imported.</summary>
        [Fact]
        public void ImportarXMLLocalesSigueTrasUnArchivoQueNoEsXML()
        {
            using (var form1 = ReportesMenuTests.Principal(Importacion.Importar("local_logos_no_xml", new[] { "EKU9003173C9" }).getConnection()))
                Assert.Contains("Se importaron 1 comprobantes", Importar(form1, "local_logos_no_xml", "no es XML", ProcesarAutomaticoTests.Cfdi40));
        }

        /// <summary>A payroll the company issued to RUVA880808CD4, imported locally, adds its receiver to the employees catalogue.</summary>
        [Fact]
        public void ImportarXMLLocalesAgregaElEmpleadoDeUnaNomina()
        {
            using (var form1 = ReportesMenuTests.Principal(Importacion.Importar("local_logos_empleado", new[] { "EKU9003173C9" }).getConnection()))
                Importar(form1, "local_logos_empleado", Tests.Reporteador.CatalogoEmpleadosReporteTests.Nomina12.Replace("XOJI740919U48", "RUVA880808CD4"));
            Assert.Equal("RUVA880808CD4", TareasPantallasTests.Leer("local_logos_empleado", "SELECT GROUP_CONCAT(RFC) FROM empleados"));
        }

        /// <summary>
        /// Catálogos › Logos › "Agregar Logo", a text file chosen as the image: the error is shown in a
        /// message and the logo window stays open.
        /// </summary>
        [Fact]
        public void UnLogoQueNoEsImagenMuestraElErrorYLaVentanaSigue()
        {
            string texto = Path.Combine(Path.GetTempPath(), "local_logos_imagen.txt");
            File.WriteAllText(texto, "no es una imagen");
            var mensajes = new List<string>();
            bool abierta = false, cerrada = false;
            using (var form1 = ReportesMenuTests.Principal(Importacion.Importar("local_logos_imagen", new[] { "EKU9003173C9" }).getConnection()))
            {
                form1.MainMenuStrip.Items.OfType<ToolStripMenuItem>().SelectMany(g => g.DropDownItems.OfType<ToolStripMenuItem>()).Single(o => o.Text == "Logos").PerformClick();
                Form logos = form1.OwnedForms.Single();
                Form agregar = null;
                // Clicks that open a window are posted, so the timer goes on answering the windows they open.
                TareasPantallasTests.Responder(() => logos.BeginInvoke(new Action(((Button)logos.Controls.Find("gunaButton1", true)[0]).PerformClick)), f =>
                {
                    if (f is global::TalleVex.src.Formularios.Catalogos.FormAddLogo)
                        (agregar = f).BeginInvoke(new Action(f.Controls.OfType<Button>().Single(b => b.Text == "...").PerformClick));
                    else if (f.GetType().Name == "MessageBoxForm")
                    {
                        mensajes.Add((string)f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(f));
                        f.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                        // the logo window, still open after the message, is closed
                        agregar.BeginInvoke(new Action(() => { abierta = agregar.Visible; cerrada = true; agregar.Close(); }));
                    }
                    else
                        return TareasPantallasTests.Abrir(f, texto);
                    return true;
                }, vistos => cerrada);
            }
            Assert.StartsWith("El archivo no es una imagen", Assert.Single(mensajes));
            Assert.True(abierta);
        }

        /// <summary>
        /// "Importar XML locales..." with its folder dialog given a folder holding the XMLs; returns
        /// what the notices said.
        /// </summary>
        private static string Importar(global::TalleVex.Form1 form1, string baseDatos, params string[] xmls)
        {
            string carpeta = Path.Combine(Path.GetTempPath(), baseDatos, "Locales");
            Directory.CreateDirectory(carpeta);
            for (int i = 0; i < xmls.Length; i++)
                File.WriteAllText(Path.Combine(carpeta, i + ".xml"), xmls[i]);
            // Atender writes each notice it closes to the console ("AVISO …").
            TextWriter consola = Console.Out;
            var avisos = new StringWriter();
            Console.SetOut(avisos);
            try
            {
                ReportesMenuTests.Elegir(form1, "Importar XML locales...", dialogo => Assert.True(TareasPantallasTests.Carpeta(dialogo, carpeta)));
            }
            finally
            {
                Console.SetOut(consola);
            }
            return avisos.ToString();
        }
    }
}
