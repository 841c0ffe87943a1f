using System;
using System.Windows.Forms;
using Common.Loggin;
using Negocio.src.Servicio.DrariVex;
using TalleVex.src.Formularios.Notificacion;
using TalleVex.src.Impl.ImportarCSRV2;

namespace TalleVex
{
    /// <summary>
    /// Main window: import of a V2 backup ZIP, and the sign-in token the e.firma screen checks the
    /// licence with.
    /// </summary>
    public partial class Form1
    {
        /// <summary>
        /// The chosen ZIP goes through ImplCSRV2Importacion, which shows its own progress and
        /// summary; an error is shown as a notice.
        /// </summary>
        private void importarRespaldoV2(object sender, EventArgs e)
        {
            using (OpenFileDialog dialogo = new OpenFileDialog { Title = "Importar respaldo V2", Filter = "Respaldo V2 (*.zip)|*.zip" })
            {
                if (dialogo.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                try
                {
                    new ImplCSRV2Importacion(_connection).procesar(dialogo.FileName);
                }
                catch (Exception ex)
                {
                    LoggerService.LogError("Error al importar el respaldo V2 | " + ex.Message);
                    FormNotificacionConsultaError.confirmacionForm("Error al importar el respaldo V2 | " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Token of the stored sign-in, as the screens read it (AutenticacionService.getFirst).
        /// </summary>
        private string tokenSesion()
        {
            return new AutenticacionService(_connection, _configuracion).getFirst()?.Token;
        }
    }
}
