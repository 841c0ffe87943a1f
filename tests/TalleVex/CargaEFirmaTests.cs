using System.IO;
using System.Windows.Forms;
using global::TalleVex.src.Formularios.WS_SAT;
using Negocio.src.Servicio.Certificados;
using Tests.Negocio;
using Tests.Support;
using Xunit;

namespace Tests.TalleVex
{
    [Collection("Pantalla")]
    public class CargaEFirmaTests
    {
        /// <summary>
        /// The new-request dialog of the e.firma download with no e.firma stored: its .cer, .key and
        /// password filled and "Cargar" clicked, the e.firma is stored (its PFX in the settings'
        /// certificate folder) and selected, so the request is made with it.
        /// </summary>
        [Fact]
        public void Cargar_GuardaLaEFirmaYLaSelecciona()
        {
            var conexion = Importacion.Importar("carga_efirma", new[] { "AAA010101AAA" }).getConnection();
            string raiz = Path.Combine(Path.GetTempPath(), "carga_efirma");
            global::Negocio.Startup.Configuracion.Storage.PathCertificadoPFX = Directory.CreateDirectory(Path.Combine(raiz, "PFX")).FullName;
            SatListener.EFirmaDePrueba(Path.Combine(raiz, "firma.cer"), Path.Combine(raiz, "firma.key"), "AAA010101AAA", "clave");

            using (var dialogo = new FormDialogWSSATNuevo(conexion, null))
            {
                dialogo.Show();
                dialogo.Controls.Find("txtCer", true)[0].Text = Path.Combine(raiz, "firma.cer");
                dialogo.Controls.Find("txtKey", true)[0].Text = Path.Combine(raiz, "firma.key");
                dialogo.Controls.Find("txtPassword", true)[0].Text = "clave";
                ReportesMenuTests.Boton(dialogo, "btnCargar");

                var parametros = dialogo.getParametrosWSSAT();
                Assert.Equal("AAA010101AAA", parametros.RFC);
                Assert.True(File.Exists(parametros.FirmaModel.PathPxfFull));
            }
            Assert.Equal("EMPRESA DE PRUEBA", new FirmaService(conexion, global::Negocio.Startup.Configuracion).get("AAA010101AAA").RazonSocial);
        }
    }
}
