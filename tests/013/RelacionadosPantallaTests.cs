using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Dapper;
using Tests.Negocio;
using Tests.Support;
using Xunit;

namespace Tests.TalleVex
{
    [Collection("Pantalla")]
    public class RelacionadosPantallaTests
    {
        /// <summary>
        /// CFDIs relacionados (main window menu): on the credit note of the listing and on the invoice
        /// it relates, "PDF" writes the row's PDF into the folder chosen and "Descargar XML" opens its
        /// stored XML (Mono has no viewer: each opening ends in the 'Access denied' notice).
        /// </summary>
        [Fact]
        public void PDFYXMLDeAmbasListas_AbrenElCFDIDelRenglon()
        {
            IDbConnection conexion = Importacion.Importar("relacionados_pantalla", new[] { "EKU9003173C9" },
                (RecepcionPagosTests.UuidFactura, RecepcionPagosTests.FacturaPPD), (CFDIRelacionadoTests.UuidNota, CFDIRelacionadoTests.NotaCredito)).getConnection();
            string carpeta = ReportesMenuTests.Carpeta("relacionados_pantalla");
            var avisos = new List<string>();
            using (var form1 = ReportesMenuTests.Principal(conexion))
            using (var dialogos = new Timer { Interval = 200 })
            {
                dialogos.Tick += (s, e) =>
                {
                    foreach (Form dialogo in Application.OpenForms.OfType<Form>().Where(f => f.Modal).ToList())
                    {
                        if (dialogo.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(dialogo) is FolderBrowserDialog carpetas)
                            carpetas.SelectedPath = carpeta;
                        else
                            avisos.Add((string)dialogo.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(dialogo));
                        dialogo.DialogResult = DialogResult.OK;
                    }
                };
                Form relacionados = PantallaCIEC.Abrir(form1, "CFDIs relacionados");
                var notas = PantallaCIEC.Control<ListView>(relacionados, "LwCFDIRelacionado");
                var facturas = PantallaCIEC.Control<ListView>(relacionados, "LwCFDIRelacionados");
                PantallaCIEC.Esperar(() => notas.Items.Count > 0);
                dialogos.Start();
                // Selecting the note lists the invoice it relates.
                foreach (ListView lista in new[] { notas, facturas })
                {
                    lista.Items[0].Selected = true;
                    foreach (string opcion in new[] { "PDF", "Descargar XML" })
                        lista.ContextMenuStrip.Items.OfType<ToolStripItem>().Single(o => o.Text == opcion).PerformClick();
                }
            }

            Assert.Equal(new[] { CFDIRelacionadoTests.UuidNota, RecepcionPagosTests.UuidFactura }.OrderBy(u => u),
                Directory.GetFiles(carpeta, "*.pdf").Select(Path.GetFileNameWithoutExtension).OrderBy(u => u));
            Assert.Equal(Enumerable.Repeat("Error en encontrar el archivo | Mensaje: Access denied", 4), avisos);
        }

        /// <summary>
        /// Respaldo › Importar respaldo V2...: a CSV\Metadatos.csv row with no XML is stored in the
        /// SAT listing with the CSV's Total.
        /// </summary>
        [Fact]
        public void ImportarRespaldoV2_LaMetadataGuardaSuTotal()
        {
            const string uuid = "0B7E3F1A-5C2D-4E8F-9A61-3D2C1B0A9F88";
            IDbConnection conexion = Importacion.Importar("relacionados_respaldo", new[] { "EKU9003173C9" }).getConnection();
            string zip = Path.Combine(Path.GetTempPath(), "relacionados_respaldo", "respaldo.zip");
            using (ZipArchive archivo = ZipFile.Open(zip, ZipArchiveMode.Create))
            {
                // The backup's XML folder is there, empty: the row's CFDI came as a PDF.
                archivo.CreateEntry("XML/");
                using (var escritor = new StreamWriter(archivo.CreateEntry("CSV/Metadatos.csv").Open()))
                    escritor.Write(uuid + ",2024-01-06 11:00:00,2024-01-06 11:05:00,EKU9003173C9,ESCUELA KEMPER URGATE,XAXX010101000,PUBLICO EN GENERAL,SAT970701NN3,Vigente,99.5,I,otra.xml,EMITIDAS,,PDF,CIEC\n");
            }

            IEnumerable<Control> controles(Control c) => c.Controls.Cast<Control>().SelectMany(h => new[] { h }.Concat(controles(h)));
            using (var form1 = ReportesMenuTests.Principal(conexion))
                ReportesMenuTests.Elegir(form1, "Importar respaldo V2...", dialogo =>
                {
                    controles(dialogo).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = zip;
                    ((Button)dialogo.AcceptButton).PerformClick();
                });

            Assert.Equal(99.5m, conexion.ExecuteScalar<decimal>("SELECT Total FROM cfdi_sat WHERE UUID = @uuid", new { uuid }));
        }
    }
}
