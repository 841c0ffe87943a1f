using System;
using System.Windows.Forms;
using Common.src.Clave;
using Tests.Negocio;
using Tests.Support;
using Xunit;

namespace Tests.TalleVex
{
    [Collection("Pantalla")]
    public class BloqueoPantallaTests
    {
        /// <summary>
        /// Settings, lock screen (CUBloqueo): switching the income-invoice lock saves the settings
        /// through the settings service and the YAML writer; the next start reads the new value.
        /// </summary>
        [Fact]
        public void CambiarElBloqueoDeIngresos_GuardaLaConfiguracion()
        {
            Importacion.Importar("catal_bloqueo", new[] { "EKU9003173C9" });
            string carpetaConfig = global::Negocio.Startup.Configuracion.Storage.PathConfig;
            using (var ventana = new Form())
            {
                var bloqueo = new global::TalleVex.src.Formularios.Configuraciones.CUBloqueo();
                ventana.Controls.Add(bloqueo);
                ventana.Show();
                for (int i = 0; i < 20 && bloqueo.Bloqueo == null; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
                var ingreso = (CheckBox)bloqueo.Controls.Find("cbIngreso", true)[0];
                ingreso.Checked = !ingreso.Checked;

                string esperado = ingreso.Checked ? SeguridadComprobante.INGRESO_TRUE : SeguridadComprobante.INGRESO_FALSE;
                new global::Negocio.Startup(carpetaConfig).init();
                Assert.Equal(esperado, global::Negocio.Startup.Configuracion.Bloqueo.Ingreso);
            }
        }
    }
}
