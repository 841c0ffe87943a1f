using TalleVex.src.Formularios.Notificacion;

namespace TalleVex.src.Formularios.Loggin
{
    /// <summary>
    /// Password recovery window of the login screen. Recovery is done by the online account
    /// service, which this program does not reach, so the window only says so.
    /// </summary>
    public class FormRecuperarContra : FormNotificacionMensaje
    {
        public FormRecuperarContra()
            : base("Recuperar contraseña", "La recuperación de la contraseña se realiza en línea; este equipo no tiene acceso al servicio de cuentas.")
        {
        }
    }
}
