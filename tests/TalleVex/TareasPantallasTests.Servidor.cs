/*
 * Drives the sign-in window's server-settings dialog, each test on its own fresh database.
 * Servidor opens the dialog through Responder, sets one property on the grid's selected object and
 * presses the button with the given text. One test then checks the running settings, and the other
 * checks the settings file as read back from disk.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Common.src.Model.Configuraciones;
using AccesoDatosYaml;
using Common.src.Utilerias.Security;
using global::TalleVex.src.Formularios.Loggin;
using Negocio;
using Xunit;

namespace Tests.TalleVex
{
    public partial class TareasPantallasTests
    {
        /// <summary>"Configurar servidor", Cancelar: the database edited in the grid stays out of the running settings.</summary>
        [Fact]
        public void ConfigurarServidorYCancelar_DejaLaConfiguracion()
        {
            // After Cancelar, Database still holds the name that Arrancar started with rather than
            // the edited "otra".
            Servidor("tareas_servidor_cancelar", "Database", "otra", "Cancelar");
            Assert.Equal("tareas_servidor_cancelar", Startup.Configuracion.Server.Database);
        }

        /// <summary>"Configurar servidor", Guardar: a new password is saved encrypted in the settings file.</summary>
        [Fact]
        public void ConfigurarServidorConContrasenaNueva_LaGuarda()
        {
            // The grid property is named Password2, and that name is used as it stands.
            Servidor("tareas_servidor_password", "Password2", "nueva", "Guardar");
            string archivo = Path.Combine(Startup.Configuracion.Storage.PathConfig, Startup.ARCHIVO_CONFIGURACION);
            // Deserializing the file checks what was written to disk, not the in-memory settings.
            // The password is decrypted before it is compared.
            Configuracion guardada = new ConfiguracionReaderYaml().deserializar(File.ReadAllText(archivo));
            Assert.Equal("nueva", EncryptAESHelp.DecryptKey(guardada.Server.Password));
        }

        /// <summary>Opens the sign-in's server settings, sets one property of the grid and presses the button.</summary>
        private static void Servidor(string baseDatos, string propiedad, string valor, string boton)
        {
            IDbConnection conexion = Arrancar(baseDatos);
            using (var login = new FormLogginCSNuevo(conexion, new global::TalleVex.Form1(conexion, Startup.Configuracion)))
            {
                login.Show();
                bool hecho = false;
                // Only FormConfiguracion is answered. For any other window the callback returns
                // false, so Responder goes on polling, and setting hecho after the button press is
                // what ends the wait.
                Responder(() => ((Button)login.Controls.Find("button4", true).Single()).PerformClick(), f =>
                {
                    if (!(f is FormConfiguracion configuracion)) return false;
                    var propiedades = Descendientes(configuracion).OfType<PropertyGrid>().Single();
                    // The property is set through its TypeDescriptor on the grid's selected
                    // object, the way an edit typed into the grid would set it.
                    System.ComponentModel.TypeDescriptor.GetProperties(propiedades.SelectedObject)[propiedad].SetValue(propiedades.SelectedObject, valor);
                    Descendientes(configuracion).OfType<Button>().Single(b => b.Text == boton).PerformClick();
                    return hecho = true;
                }, vistos => hecho);
            }
        }
    }
}
