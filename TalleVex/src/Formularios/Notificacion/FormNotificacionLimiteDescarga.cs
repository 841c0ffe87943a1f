using System.Windows.Forms;

namespace TalleVex.src.Formularios.Notificacion
{
    /// <summary>Reports that the e.firma download limit of the licence has been reached.</summary>
    public class FormNotificacionLimiteDescarga : FormNotificacionMensaje
    {
        public FormNotificacionLimiteDescarga()
            : base("Descargas", "Estimado usuario, alcanzó el límite de descargas con la e.firma (FIEL) de su plan.")
        {
        }
    }
}
