using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Negocio;
using Negocio.src.Servicio.Listados;
using Xunit;

namespace Tests.TalleVex
{
    [Collection("Pantalla")]
    public class RetencionPDFTests
    {
        /// <summary>
        /// The PDF of a withholding row (Retenciones tab, PDF › Del seleccionado, the folder chosen in
        /// its dialog) prints the receiver's CURP from the XML with the withholding's amounts.
        /// </summary>
        [Fact]
        public void ElPDFDeLaRetencionLlevaLaCURPDelReceptor()
        {
            const string baseDatos = "retencion_pdf_curp";
            IDbConnection conexion = PantallaCIEC.Arrancar(baseDatos);
            string carpeta = Path.Combine(Path.GetTempPath(), baseDatos, "PDF");
            Directory.CreateDirectory(carpeta);
            string xml = Path.Combine(carpeta, "retencion.xml");
            File.WriteAllText(xml, RetencionesCIECTests.Retencion.Replace("RfcR=\"XIA190128J61\"", "RfcR=\"XIA190128J61\" CurpR=\"GOMJ800101HDFMRN09\""));
            new RetencionService(conexion, Startup.Configuracion).add(new global::Common.src.Entidades.Retencion
            {
                UUID = RetencionesCIECTests.Uuid, Path = xml, Version = "2.0", Estatus = "Vigente", Movimiento = "EMITIDA", FechaEmision = new DateTime(2024, 2, 1),
                RFC_Emisor = "EKU9003173C9", RFC_Receptor = "XIA190128J61", CveRetenc = "16", Total = 10000,
            });
            var form1 = new global::TalleVex.Form1(conexion, Startup.Configuracion);
            var respuestas = new Timer { Interval = 200 };
            respuestas.Tick += (sender, e) =>
            {
                foreach (Form dialogo in Application.OpenForms.Cast<Form>().Where(f => f != form1 && f.Modal).ToList())
                {
                    if (dialogo.GetType().GetField("owner", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)?.GetValue(dialogo) is FolderBrowserDialog carpetas)
                    {
                        carpetas.SelectedPath = carpeta;
                        dialogo.DialogResult = DialogResult.OK;
                    }
                    else
                        dialogo.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "OK")?.PerformClick();
                }
            };
            try
            {
                form1.Show();
                respuestas.Start();
                TabControl pestanas = form1.Controls.OfType<TabControl>().Single();
                pestanas.SelectedTab = pestanas.TabPages.Cast<TabPage>().Single(p => p.Text == "Retenciones");
                Assert.Single(pestanas.SelectedTab.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>()).Selected = true;
                form1.Controls.OfType<ToolStrip>().Where(t => !(t is MenuStrip)).SelectMany(t => t.Items.OfType<ToolStripDropDownButton>())
                    .Single(g => g.Text == "PDF").DropDownItems.Cast<ToolStripItem>().Single(b => b.Text == "Del seleccionado").PerformClick();

                string pdf = File.ReadAllText(Path.Combine(carpeta, RetencionesCIECTests.Uuid.Replace("-", "") + ".pdf"), Encoding.GetEncoding("ISO-8859-1"));
                Assert.Contains("montoTotRet: 1000", pdf);
                Assert.Contains("curp: GOMJ800101HDFMRN09", pdf);
            }
            finally
            {
                respuestas.Dispose();
                form1.Dispose();
            }
        }
    }
}
