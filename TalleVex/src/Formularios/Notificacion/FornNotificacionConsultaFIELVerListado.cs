using System.Windows.Forms;

namespace TalleVex.src.Formularios.Notificacion
{
    /// <summary>
    /// Reports the result of a processed e.firma request and asks whether to go to the listing;
    /// confirmacionForm returns true when the user chooses to.
    /// </summary>
    public class FornNotificacionConsultaFIELVerListado : FormNotificacionMensaje
    {
        public FornNotificacionConsultaFIELVerListado(string mensaje) : base("Consulta e.firma (FIEL)", mensaje, "Ver listado")
        {
        }

        public static bool confirmacionForm(string mensaje)
        {
            using (var form = new FornNotificacionConsultaFIELVerListado(mensaje))
            {
                return form.ShowDialog() == DialogResult.OK;
            }
        }
    }
}
