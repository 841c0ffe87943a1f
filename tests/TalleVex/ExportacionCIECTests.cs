using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Common.src.Model.Catalogos;
using global::TalleVex;
using Negocio;
using Negocio.src.Servicio.CatalogoService;
using Tests.Negocio;
using Xunit;

namespace Tests.TalleVex
{
    [Collection("Pantalla")]
    public class ExportacionCIECTests
    {
        /// <summary>
        /// Descargas › Descarga CIEC (normal search, XMLs) with the monitor's export on, as CUMonitor
        /// saves it (folder, folder tree issuer RFC / year / month, PDF): the downloaded CFDI's XML and
        /// its PDF are written into the export tree, the PDF drawn with the logo Catálogos › Logos holds
        /// for its issuer (64x32, not the blank 200x100 default).
        /// </summary>
        [Fact]
        public void ConExportacion_EscribeElXMLYElPDFEnElArbol()
        {
            string exportacion = Path.Combine(Path.GetTempPath(), "ciec_exportar_arbol");
            if (Directory.Exists(exportacion))
                Directory.Delete(exportacion, true);
            IDbConnection conexion = PantallaCIEC.Arrancar("ciec_exportar",
                "Monitor:\n  IsExportacion: \"true\"\n" +
                $"ExportacionMasiva:\n  PathBase: {exportacion}\n  CarpetasUsadas: RFCEmisor,Año,Mes\n  IsPDF: \"true\"\n");
            DescargaCIECTests.RegistrarEmpresa(conexion);
            // As Catálogos › Logos › Agregar Logo stores it: the image copied into Storage.PathLogos, its row through the logo service.
            string logo = Path.Combine(Startup.Configuracion.Storage.PathLogos, DescargaCIECTests.Empresa + ".png");
            using (var imagen = new System.Drawing.Bitmap(64, 32))
                imagen.Save(logo, System.Drawing.Imaging.ImageFormat.Png);
            new LogoService(conexion, Startup.Configuracion).add(new LogoModel { RFCEmpresa = DescargaCIECTests.Empresa, NombreLogo = Path.GetFileName(logo),
                FechaCreacion = DateTime.Now, FechaActualizacion = DateTime.Now, PathFullAppData = logo, PathFullOrigenIcon = logo });
            using (var gateway = new GatewayCIEC(DescargaCIECTests.Empresa, DescargaCIECTests.Ciec, RecepcionPagosTests.FacturaPPD))
            using (var dialogos = new Dialogos())
            using (var form1 = new Form1(conexion, Startup.Configuracion))
            {
                form1.Show();
                Form consulta = PantallaCIEC.Abrir(form1, "Descarga CIEC");
                DescargaCIECTests.Consultar(consulta, 0, new DateTime(2024, 2, 1), new DateTime(2024, 2, 10), 0);

                Assert.Empty(dialogos.Mensajes);
                PantallaCIEC.Cerrar(form1);
            }

            // The tree's path carries Windows-style separators (MONO_IOMAP maps them here).
            string destino = exportacion + @"\EKU9003173C9\2024\febrero\" + RecepcionPagosTests.UuidFactura;
            Assert.True(File.Exists(destino + ".xml"));
            Assert.Contains("/Width 64/Height 32/", File.ReadAllText(destino + ".pdf", System.Text.Encoding.GetEncoding("ISO-8859-1")));
        }
    }
}
