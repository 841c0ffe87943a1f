/*
 * Logs a user in through the licensing client and keeps the session locally. login validates the
 * credentials, logs in, checks the returned token's contract as CSUATH and only then stores the
 * user, encrypted password and encrypted token. isLogin attempts the same login but turns any
 * login failure into false; when both connectivity checks pass and the error reports a wrong
 * password, it clears stored sessions and releases one installation. loginSegurity only reports
 * whether a token came back.
 */
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model.DrariVex;
using Common.src.Model.Loggin;
using DrariVex;
using DrariVex.Impl;
using Negocio.src.Contratos.DrariVex;
using Negocio.src.Mapping.DrariVex;
using System;
using System.Data;
using System.Linq;


namespace Negocio.src.Servicio.DrariVex
{
    public class LoginAuthService : ILoginService
    {
        //SE DEFINEN SERVICIOS A UTILIZAR

        private readonly IAuthenticationImp _authenticationImp;
        private readonly IContratacionLoginService _contratacionLoginService;
        private IConsumosAuthService _consumosAuthService;
        private readonly IAutenticacionService _autenticacionService;
        private Common.src.Model.Configuraciones.Configuracion _configuracion;


        /// <summary>
        /// Each dependency left null is built here; the default AutenticacionService receives the
        /// connection and configuration, and _configuracion later supplies the licensing type used
        /// when releasing an installation.
        /// </summary>
        public LoginAuthService(IDbConnection connection,  Common.src.Model.Configuraciones.Configuracion configuracion, IAuthenticationImp? authenticationImp = null, IContratacionLoginService? contratacionLoginService = null, IAutenticacionService autenticacionService =null)
        {
            _configuracion = configuracion;
            _authenticationImp = authenticationImp ?? new AuthenticationImp();
            _autenticacionService = autenticacionService ?? new AutenticacionService(connection, configuracion);
            _contratacionLoginService = contratacionLoginService ?? new ContratacionLoginService();
            // The consumption service is created here with a null argument and, unlike the other
            // dependencies, cannot be injected.
            _consumosAuthService = new ConsumosAuthService(null);

        }

        /// <summary>
        /// Returns true only when the client login returns without throwing. Null credentials, user
        /// or password still throw before any call; every exception from login is caught, logged
        /// and turned into false.
        /// </summary>
        public bool isLogin(CredencialesModel login)
        {
            bool resultado = false;
            GarvoTra.Impl.ILoginImpl auth = null;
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

            global::DrariVex.Credenciales credenciales = DrariVexMapping.MappingAPiDrariVexToModel(login);

            try
            {
                 auth = _authenticationImp.login(credenciales);
                resultado = true;
            }
            catch (Exception ex)
            {
                if (!resultado)
                {
                    LoggerService.LogError(ex.Message??"");
                    // The stored session is read before the deleteAll below, so its token is still
                    // in hand for releasing an installation after the store is cleared.
                    AutenticacionModel? token = _autenticacionService.getFirst();
                    string? tokenS = null;
                    if(token != null)
                    {
                        tokenS = token.Token;
                    }else
                    {

                        if (auth != null)
                        {
                            tokenS = auth.getToken();
                        }

                    }

                    // Stored sessions are cleared only when the general check and the service
                    // check both pass and the message contains the wrong-password text; any other
                    // failure, including having no connection, leaves them in place.
                    bool isConexion = Common.src.Utilerias.VerificarConexion.IsConexionThrowNullConnection2();
                    if (isConexion)
                    {
                        if (Common.src.Utilerias.VerificarConexion.IsConexionDrariVexThrowNullConnection2())
                        {
                            if (ex.Message.Contains("Usuario o password incorrecto"))
                            {
                                _autenticacionService.deleteAll();
                                LoggerService.LogError("No se puede validar las credenciales del usuario parece que fueron cambiados, se tiene que ingresarlos de nuevo " + ex.Message);
                            }
                        }
                    }

                    if (tokenS != null)
                    {
                        // Failures while releasing are logged and swallowed, so isLogin still
                        // returns false instead of throwing.
                        try
                        {
                            if (isConexion)
                            {
                                if (Common.src.Utilerias.VerificarConexion.IsConexionDrariVexThrowNullConnection2())
                                {
                                    if (ex.Message.Contains("Usuario o password incorrecto"))
                                    {
                                        _consumosAuthService.liberarUnainstalacion(tokenS, TipoAccionConsumo.LIBERAR, _configuracion.Extras.TipoLicenciamiento);
                                        LoggerService.LogError("No se puede validar las credenciales del usuario por eso se liberó una instalación " + ex.Message);
                                    }
                                }
                            }
                        }
                        catch (Exception ex2)
                        {
                            LoggerService.LogError("Error en liberar una instalación | " + ex2.Message);
                        }
                    }

                }


            }

            return resultado;
        }

        /// <summary>
        /// Any exception from validation, login, the contract check or storage propagates to the
        /// caller.
        /// </summary>
        public void login(CredencialesModel login)
        {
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

            global::DrariVex.Credenciales credenciales = DrariVexMapping.MappingAPiDrariVexToModel(login);

            GarvoTra.Impl.ILoginImpl auth = _authenticationImp.login(credenciales);
            string? token = auth.getToken();

            // The token obtained from login is checked as CSUATH whatever the configured
            // licensing type is.
            _contratacionLoginService.contratacion(token, TipoLicenciamiento.CSUATH);

            // Reached only after the contract check returned, so a token whose check throws is
            // never stored. Password and token go through EncryptKey; the user name is kept as
            // given, in the RFC field.
            AutenticacionModel autenticacionModel = new AutenticacionModel()
            {
                RFC = login.Usuario,
                Password = Common.src.Utilerias.Security.EncryptAESHelp.EncryptKey(login.Password),
                Token = Common.src.Utilerias.Security.EncryptAESHelp.EncryptKey(token)
            };

            _autenticacionService.add(autenticacionModel);


        }


        /// <summary>
        /// Checks only that the client login yields a non-null token: nothing is stored and no
        /// contract check runs. Login failures propagate as exceptions instead of producing false.
        /// </summary>
        public bool loginSegurity(CredencialesModel login)
        {
            bool resultado = false;
            if (login == null)
            {
                throw new Exception("RFC y Password no declarados");
            }

            if (login.Usuario == null)
            {
                throw new Exception("RFC no declarado");
            }

            if (login.Password == null)
            {
                throw new Exception("Password no declarado");
            }

            global::DrariVex.Credenciales credenciales = DrariVexMapping.MappingAPiDrariVexToModel(login);

            GarvoTra.Impl.ILoginImpl auth = _authenticationImp.login(credenciales);
            string? token = auth.getToken();

            if (token != null)
            {
                resultado = true;
            }

           


            return resultado;




        }
    }
}
