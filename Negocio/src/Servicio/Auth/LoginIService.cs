/*
 * Sends a credential set to one of two login services. It first rejects a null model, user name or
 * password. It then asks EmailUtil.buscarCorreoCadena about the user name: when that returns true
 * the call goes to LoginISOService, otherwise to LoginAuthService. login and isLogin repeat the
 * same checks and the same routing, so both must be kept in step when either changes.
 */
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias;
using Negocio.src.Contratos.DrariVex;
using Negocio.src.Servicio.DrariVex;
using System;
using System.Data;
using Common.src.Model.Loggin;
using Negocio.src.Servicio.Auth.ISO;

namespace Negocio.src.Servicio.Auth
{
    public class LoginIService : ILoginService
    {
        private readonly IDbConnection _connection;
        private readonly Configuracion _configuracion;
        private readonly LoginAuthService _loginAuthService;
        private readonly LoginISOService _loginISOService;
        private IAutenticacionService _autenticacionService;

        
        /// <summary>
        /// Each optional argument left null is replaced by a new instance built from the same
        /// connection and configuracion, so callers may pass only the first two arguments while
        /// tests can inject fakes. The defaults get null for their own optional collaborators.
        /// </summary>
        public LoginIService(IDbConnection connection, Configuracion configuracion, LoginAuthService loginAuthService = null, LoginISOService loginISOService = null, IAutenticacionService autenticacionService = null)
        {
            _connection = connection;
            _configuracion = configuracion;
            _loginAuthService = loginAuthService ?? new LoginAuthService(connection, configuracion, null,null,null);
            _loginISOService = loginISOService ?? new LoginISOService(connection, configuracion,null,null,null);
            _autenticacionService = autenticacionService ?? new AutenticacionService(connection, configuracion, null);
        }

        public void login(CredencialesModel login)
        {
            // CSUATH is the default and changes to ISO only when the user name check passes. For
            // example, a user name for which buscarCorreoCadena returns true ends in
            // _loginISOService.login.
            TipoLicenciamiento licenciamiento = TipoLicenciamiento.CSUATH;

            if (login == null)
            {
                throw new Exception("Usuario y Password no declarados");
            }

            // Checks run in order, so a model with both fields null reports only the missing user.
            // An empty string passes, because only null is tested.
            if (login.Usuario == null)
            {
                throw new Exception("Usuario no declarado");

            }


            if (login.Password == null)
            {
                throw new Exception("Password no declarado");

            }

            // The routing decision rests entirely on this boolean; no other field of the
            // credentials is consulted to choose a service.
            bool valid = EmailUtil.buscarCorreoCadena(login.Usuario);

            if (valid)
            {
                licenciamiento = TipoLicenciamiento.ISO;
            }


            if (licenciamiento == TipoLicenciamiento.CSUATH)
            {
                this._loginAuthService.login(login);
            }
            else
            {
                this._loginISOService.login(login);
            }
        }

        /// <summary>
        /// Applies the same validation and routing as login but returns the chosen service's answer
        /// instead of logging in. Nothing is remembered between a login call and an isLogin call.
        /// </summary>
        public bool isLogin(CredencialesModel login)
        {
            bool alta = false;

            TipoLicenciamiento licenciamiento = TipoLicenciamiento.CSUATH;

            if (login == null)
            {
                throw new Exception("Usuario y Password no declarados");
            }

            if (login.Usuario == null)
            {
                throw new Exception("Usuario no declarado");

            }


            if (login.Password == null)
            {
                throw new Exception("Password no declarado");

            }

            bool valid = EmailUtil.buscarCorreoCadena(login.Usuario);

            if (valid)
            {
                licenciamiento = TipoLicenciamiento.ISO;
            }


            if (licenciamiento == TipoLicenciamiento.CSUATH)
            {
                alta = this._loginAuthService.isLogin(login);
            }
            else
            {
                alta = this._loginISOService.isLogin(login);
            }

            return alta;
        }
    }
}
