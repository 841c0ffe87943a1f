/*
 * Loads the contracting RFC and password from the first authentication record returned by a
 * service built on the given connection and the application-wide configuration, and keeps them in
 * private fields.
 */
using AccesoDatos.src.Contratos.Auth;
using System.Data;
using System.Data.SqlClient;
using Common.src.Model.DrariVex;
using System.Windows.Forms;
using Negocio.src.Servicio.DrariVex;
using Common.src.Model.Configuraciones;
using Microsoft.Extensions.Configuration;
using DataMigrations;
using Negocio.src.Contratos.DrariVex;
using Negocio;

namespace TalleVex.src.Impl.Autenticacion
{
    public class AutenticacionRFCPassword
    {
        private IAutenticacionService _autenticacionService;
        string RFC_CONTRATACION = "";
        string PASSWORD_CONTRATACION = "";
        /// <summary>
        /// Field initializers run before the constructor body, so the service receives whatever
        /// Startup.Configuracion holds when this object is created.
        /// </summary>
        Configuracion configuracion = Startup.Configuracion;
        public AutenticacionRFCPassword(IDbConnection connection)
        {
            _autenticacionService = new AutenticacionService(connection,configuracion);
        }

        public void loadAutenticacion()
        {
            AutenticacionModel autenticacion = _autenticacionService.getFirst();
            RFC_CONTRATACION = autenticacion.RFC;
            PASSWORD_CONTRATACION = autenticacion.Password;
        }
    }
}
