using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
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
                        if (!TareasPantallasTests.Carpeta(dialogo, carpeta))
                        {
                            avisos.Add((string)dialogo.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(dialogo));
                            dialogo.DialogResult = DialogResult.OK;
                        }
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
    }
}
