/*
 * Signs a user in against the remote account service and keeps the resulting tokens in local
 * storage, encrypted with EncryptAESHelp. All three public methods check the credentials object,
 * then its Usuario, then its Password, and throw on the first null. isLogin and login both send
 * the user name lowercased as email. isLogin returns the outcome and refreshes the stored token
 * row, while login throws on rejection and writes new authentication and token rows. loginSegurity
 * only checks the credentials, sending them as client, and stores nothing.
 */
using System;
using System.Data;
using Common.src.Entidades.Auth;
using Common.src.Model.DrariVex;
using Common.src.Model.Configuraciones;
using Common.src.Model.Loggin;
using Common.src.Utilerias.Security;
using Negocio.src.Contratos.DrariVex;
using Negocio.src.Models.Auth;
using Negocio.src.Servicio.DrariVex;
using WSISO.src.Impl;
using WSISO.src.Impl.Contractos;

namespace Negocio.src.Servicio.Auth.ISO
{
    public class LoginISOService : ILoginService
    {
        private readonly IISOAcountImpl _iSOAcountImpl;
        private readonly IAutenticacionService _autenticacionService;
        private readonly ITokensService _tokensService;

        public LoginISOService(IDbConnection connection,  Configuracion configuracion, IISOAcountImpl iSOAcountImpl = null, IAutenticacionService autenticacionService = null, ITokensService tokensService = null)
        {
            this._iSOAcountImpl = iSOAcountImpl ?? new ISOAcountImpl();
            this._autenticacionService = autenticacionService ?? new AutenticacionService(connection,  configuracion);
            this._tokensService = tokensService ?? new TokenService(connection,  configuracion);
        }

        public Boolean isLogin(CredencialesModel login)
        {
            Boolean isLogint = false;
            // The check on the whole object comes first, so the property reads below cannot fail
            // on a null reference.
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

            WSISO.src.Credenciales credenciales = new WSISO.src.Credenciales()
            {
                email = login.Usuario.ToLower(),
                password = login.Password
            };

            ILoginImpl loginImpl = _iSOAcountImpl.login(credenciales);
            isLogint = loginImpl.getIsEstatus();

            // A rejected login does not throw here; it clears every stored token row and returns
            // false.
            if (!isLogint)
            {
                this._tokensService.deleteAll();
            }
            else
            {
                // Only the first stored row is updated. When none exists, the new tokens are read
                // but not saved, yet the method still returns true.
                TokensModel entidad = this._tokensService.getFirst();
                if (entidad != null)
                {
                    String token = loginImpl.getToken();
                    String tokenRefresh = loginImpl.getTokenRefresh();
                    // Tokens are kept encrypted at rest and go through DecryptKey before use, as
                    // RefreshTokenService does.
                    token = EncryptAESHelp.EncryptKey(token);
                    tokenRefresh = EncryptAESHelp.EncryptKey(tokenRefresh);


                    entidad.Token = token;
                    entidad.TokenRefresh = tokenRefresh;
                    this._tokensService.update(entidad);
                }

            }

            return isLogint;

        }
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
            WSISO.src.Credenciales credenciales = new WSISO.src.Credenciales()
            {
                email = login.Usuario.ToLower(),
                password = login.Password
            };


            ILoginImpl loginImpl = _iSOAcountImpl.login(credenciales);
            
            Boolean isLogint = loginImpl.getIsEstatus();
            
            if (!isLogint)
            {
                // The service's own message becomes the exception text, so callers see why the
                // login was refused.
                throw new Exception(loginImpl.getMensaje());
            }
            String token = loginImpl.getToken();
            String tokenRefresh = loginImpl.getTokenRefresh();
            int? tiempoExperirar = loginImpl.getTiempoExperirar();

            // RFC gets Usuario exactly as typed, not lowercased; RefreshTokenService lowercases it
            // when it logs in again with these stored values.
            AutenticacionModel entidadAutenticacion = new AutenticacionModel()
            {
                RFC = login.Usuario,
                Password = EncryptAESHelp.EncryptKey(login.Password),
                Token = EncryptAESHelp.EncryptKey(token),
            };
            this._autenticacionService.add(entidadAutenticacion);
            // The new token row is linked to whatever getFirst returns. Its IdAutenticacion
            // therefore comes from the first stored authentication row, which need not be the one
            // just added if others already exist.
            AutenticacionModel res = this._autenticacionService.getFirst();
            if (res != null)
            {
                // Segundos keeps the lifetime reported by the service and may be null.
                TokensModel tokens = new TokensModel() {
                    Token = EncryptAESHelp.EncryptKey(token),
                    TokenRefresh = EncryptAESHelp.EncryptKey(tokenRefresh),
                    Segundos = tiempoExperirar,
                    IdAutenticacion = res.IdAutenticacion
                };
                this._tokensService.add(tokens);
            }



        }

        public Boolean loginSegurity(CredencialesModel login)
        {
            Boolean islogint = false;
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
            // Unlike the other two methods, the user value goes in the client field and is not
            // lowercased.
            WSISO.src.Credenciales credenciales = new WSISO.src.Credenciales()
            {
                client = login.Usuario,
                password = login.Password
            };


            ILoginImpl loginImpl = _iSOAcountImpl.login(credenciales);
            Boolean isLogint= loginImpl.getIsEstatus();

            if (!isLogint)
            {
                throw new Exception(loginImpl.getMensaje());
            }
            String token = loginImpl.getToken();
            // A successful response that carries a null token still returns false.
            if (token != null)
            {
                islogint = true;
            }


            return islogint;



        }

    }
}
