using System.Data;
using TalleVex.src.Formularios.Notificacion;

namespace TalleVex.src.Formularios.Loggin
{
    /// <summary>
    /// Sign-up window of the login screen. Accounts are created by the online registration
    /// service, which this program does not reach, so the window only says where to register.
    /// </summary>
    public class RegistroWebForm : FormNotificacionMensaje
    {
        public RegistroWebForm(IDbConnection connection, Form1 form1)
            : base("Registro", "El registro de cuentas se realiza en línea; este equipo no tiene acceso al servicio de registro.")
        {
        }
    }
}
