/*
 * Ends the current session by sending a valid token to the remote logout and then clearing all
 * locally stored tokens.
 */
using System;
using System.Data;
using Common.Loggin;
using Common.src.Entidades.Auth;
using Common.src.Enum;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias.Security;
using Negocio.src.Contratos.DrariVex;
using Negocio.src.Servicio.DrariVex;
using WSISO.src.Impl;
using WSISO.src.Impl.Contractos;

namespace Negocio.src.Servicio.Auth.ISO
{
    public class LogoutService: ILogoutService
    {
        private readonly IISOAcountImpl _iSOAcountImpl;
        private readonly IAutenticacionService _autenticacionService;
        private readonly ITokensService _tokensService;
        private readonly IRefreshTokenService _refreshTokenService;
        public LogoutService(IDbConnection connection,  Configuracion configuracion, IISOAcountImpl iSOAcountImpl = null, IAutenticacionService autenticacionService = null, ITokensService tokensService = null, IRefreshTokenService refreshTokenService = null)
        {
            this._iSOAcountImpl = iSOAcountImpl ?? new ISOAcountImpl();
            this._autenticacionService = autenticacionService ?? new AutenticacionService(connection, configuracion);
            this._tokensService = tokensService ?? new TokenService(connection,  configuracion);
            this._refreshTokenService = refreshTokenService ?? new RefreshTokenService(connection, configuracion);
        }

        /// <summary>
        /// Elimina los datos de session actual
        /// </summary>
        public void logout()
        {
            String token = "";
            
            // Runs outside the try block, so an error while getting or renewing the token
            // propagates and leaves the stored tokens in place. With no stored token it yields an
            // empty string, which is still sent to logout.
            token = this._refreshTokenService.actualizarToken();
            try
            {
                this._iSOAcountImpl.logout(token);
                this._tokensService.deleteAll();
            }
            catch (Exception ex) {
                // Local tokens are cleared even when the remote logout fails, and the failure is
                // only logged at the info level, never rethrown.
                this._tokensService.deleteAll();
                LoggerService.LogError("Logout " + ex.Message, TipoLog.LOG_INFO);
            }
        }
    }
}
