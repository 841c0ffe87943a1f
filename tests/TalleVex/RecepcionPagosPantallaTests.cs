using System.IO;
using System.Linq;
using System.Windows.Forms;
using Tests.Negocio;
using Tests.Support;
using Xunit;

namespace Tests.TalleVex
{
    [Collection("Pantalla")]
    public class RecepcionPagosPantallaTests
    {
        /// <summary>
        /// Payments reception screen: the related-CFDI list of a PPD invoice (loaded as selecting the
        /// invoice loads it) holds its credit note, and the list's "PDF" option writes that ordinary
        /// CFDI's PDF into the folder chosen in the folder dialog.
        /// </summary>
        [Fact]
        public void PDFDeUnCFDIRelacionado_SeEscribeEnLaCarpetaElegida()
        {
            var conexion = Importacion.Importar("logs_pagos_pdf", new[] { "EKU9003173C9" },
                (RecepcionPagosTests.UuidFactura, RecepcionPagosTests.FacturaPPD), (CFDIRelacionadoTests.UuidNota, CFDIRelacionadoTests.NotaCredito)).getConnection();
            string carpeta = Path.Combine(Path.GetTempPath(), "logs_pagos_pdf", "PDF");
            Directory.CreateDirectory(carpeta);
            using (var pantalla = new global::TalleVex.src.Formularios.Pagos.FormRecepcionPagos(conexion))
            using (var dialogos = new Timer { Interval = 200 })
            {
                // The folder dialog gets the folder and OK; the notice that Mono can't open the PDF is closed.
                dialogos.Tick += (s, e) =>
                {
                    foreach (Form dialogo in Application.OpenForms.OfType<Form>().Where(f => f.Modal).ToList())
                    {
                        if (!TareasPantallasTests.Carpeta(dialogo, carpeta))
                            dialogo.DialogResult = DialogResult.OK;
                    }
                };
                pantalla.Show();
                pantalla.findUUIDCFDIRelacionado(RecepcionPagosTests.UuidFactura);
                pantalla.readCFDIRelacionadosListView();
                var lista = (ListView)pantalla.Controls.Find("LwCFDIRelacionados", true)[0];
                ((ListViewItem)Assert.Single(lista.Items)).Selected = true;
                dialogos.Start();
                lista.ContextMenuStrip.Items.OfType<ToolStripItem>().Single(o => o.Text == "PDF").PerformClick();
            }

            Assert.Single(Directory.GetFiles(carpeta, "*.pdf"));
        }
    }
}
