using System;
using System.IO;
using System.Windows.Forms;
using AccesoDatosYaml;
using Common.src.Clave;
using Tests.Negocio;
using Xunit;

namespace Tests.TalleVex
{
    [Collection("Pantalla")]
    public class BloqueoPantallaTests
    {
        /// <summary>
        /// Settings, lock screen (CUBloqueo): switching the income-invoice lock saves the settings
        /// through the settings service and the YAML writer; the saved file reads back with the
        /// new value.
        /// </summary>
        [Fact]
        public void CambiarElBloqueoDeIngresos_GuardaLaConfiguracion()
        {
            RecepcionPagosTests.Importar("catal_bloqueo");
            string archivo = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "appConfigurations.yaml");
            File.Delete(archivo);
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
                Assert.Equal(esperado, new ConfiguracionReaderYaml().deserializar(File.ReadAllText(archivo)).Bloqueo.Ingreso);
            }
        }
    }
}
