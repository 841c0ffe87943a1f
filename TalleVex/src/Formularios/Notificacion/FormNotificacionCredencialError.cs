using System.Windows.Forms;

namespace TalleVex.src.Formularios.Notificacion
{
    /// <summary>Reports that a sign-in failed, with the service's message.</summary>
    public class FormNotificacionCredencialError : FormNotificacionMensaje
    {
        public FormNotificacionCredencialError(string mensaje) : base("Inicio de sesión", mensaje)
        {
        }

        /// <summary>
        /// Modal: the caller waits until the user closes it, and the form is disposed afterwards.
        /// </summary>
        public static void confirmacionForm(string mensaje)
        {
            using (var form = new FormNotificacionCredencialError(mensaje))
            {
                form.ShowDialog();
            }
        }
    }
}
