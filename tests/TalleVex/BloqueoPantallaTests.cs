using System;
using System.Windows.Forms;
using Common.src.Clave;
using Tests.Negocio;
using Tests.Support;
using Xunit;

namespace Tests.TalleVex
{
    [Collection("Pantalla")]
    public partial class BloqueoPantallaTests
    {
        /// <summary>
        /// Settings, lock screen (CUBloqueo): ticking Activar, Ingreso, Nómina and Emitido saves the
        /// settings through the settings service and the YAML writer; on the next start the screen
        /// shows the four ticked, and Nómina can be switched off again.
        /// </summary>
        [Fact]
        public void CambiarElBloqueoDeIngresos_GuardaLaConfiguracion()
        {
            Importacion.Importar("catal_bloqueo", new[] { "EKU9003173C9" });
            string carpetaConfig = global::Negocio.Startup.Configuracion.Storage.PathConfig;
            string[] casillas = { "cbActivar", "cbIngreso", "cbNomina", "cbEmitido" };
            using (var ventana = Abrir())
                foreach (string casilla in casillas)
                    Clic(ventana, casilla);

            new global::Negocio.Startup(carpetaConfig).init();
            Assert.Equal(SeguridadComprobante.INGRESO_TRUE, global::Negocio.Startup.Configuracion.Bloqueo.Ingreso);
            using (var ventana = Abrir())
            {
                Assert.All(casillas, casilla => Assert.True(((CheckBox)ventana.Controls.Find(casilla, true)[0]).Checked, casilla));
                Clic(ventana, "cbNomina");
            }
            new global::Negocio.Startup(carpetaConfig).init();
            Assert.Equal(SeguridadComprobante.NOMINA_FALSE, global::Negocio.Startup.Configuracion.Bloqueo.Nomina);
        }

        private static Form Abrir()
        {
            var ventana = new Form();
            var bloqueo = new global::TalleVex.src.Formularios.Configuraciones.CUBloqueo();
            ventana.Controls.Add(bloqueo);
            ventana.Show();
            for (int i = 0; i < 20 && bloqueo.Bloqueo == null; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            return ventana;
        }
    }
}
