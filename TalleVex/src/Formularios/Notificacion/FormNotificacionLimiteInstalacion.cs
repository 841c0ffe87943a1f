using System.Windows.Forms;

namespace TalleVex.src.Formularios.Notificacion
{
    /// <summary>Reports that the account has no installations left.</summary>
    public class FormNotificacionLimiteInstalacion : FormNotificacionMensaje
    {
        public FormNotificacionLimiteInstalacion()
            : base("Instalaciones", "Estimado usuario, su cuenta ya no cuenta con instalaciones disponibles.")
        {
        }
    }
}
