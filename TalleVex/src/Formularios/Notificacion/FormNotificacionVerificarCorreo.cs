using System.Windows.Forms;

namespace TalleVex.src.Formularios.Notificacion
{
    /// <summary>Reports that the account is not active until its e-mail address is verified.</summary>
    public class FormNotificacionVerificarCorreo : FormNotificacionMensaje
    {
        public FormNotificacionVerificarCorreo()
            : base("Verificar correo", "Su cuenta no está activa: verifique su correo electrónico para activarla.")
        {
        }
    }
}
