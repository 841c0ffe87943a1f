/*
 * Returns a plain-text access token, logging in again when the stored one has expired. It reads
 * only the first stored token row and compares its FechaExpiracion with local DateTime.Now; a
 * missing row yields an empty string.
 */
using System;
using System.Data;
using System.Net.Http;
using AccesoDatos.src.Contratos.Auth;
using AccesoDatos.src.Repositorios.Auth;
using Common.src.Entidades.Auth;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias.Security;
using Negocio.src.Contratos.DrariVex;
using Negocio.src.Servicio.DrariVex;
using WSISO.src.Impl;
using WSISO.src.Impl.Contractos;

namespace Negocio.src.Servicio.Auth.ISO
{
    public class RefreshTokenService : IRefreshTokenService
    {
        private readonly IDbConnection _connection;
        private readonly Configuracion configuracion;
        private readonly ITokensRepository _tokensRepository;
        private readonly IISOAcountImpl _iSOAcountImpl;
        private readonly IAutenticacionService _autenticacionService;
        public RefreshTokenService(IDbConnection connection, Configuracion configuracion, ITokensRepository tokensRepository = null, IISOAcountImpl iSOAcountImpl = null, IAutenticacionService autenticacionService = null) {
            this._connection = connection;
            this.configuracion = configuracion;
            this._tokensRepository = tokensRepository ?? new TokensRepository(connection, configuracion);
            this._iSOAcountImpl = iSOAcountImpl ?? new ISOAcountImpl();
            this._autenticacionService = autenticacionService ?? new AutenticacionService(connection, configuracion);
        }
      
        public String actualizarToken()
        {
            String token = "";

            Tokens tokenResult = this._tokensRepository.findFirst();
            if (tokenResult != null)
            {
                // Expired branch: logs in with the first stored authentication row, lowercasing
                // its RFC and sending its Password as stored. If no such row exists, entidad is
                // null and the property read throws.
                if (DateTime.Compare(DateTime.Now, tokenResult.FechaExpiracion) > 0)
                {
                    var entidad = this._autenticacionService.getFirst();

                    WSISO.src.Credenciales credenciales = new WSISO.src.Credenciales()
                    {
                        email = entidad.RFC.ToLower(),
                        password = entidad.Password
                    };

                    ILoginImpl loginImpl = _iSOAcountImpl.login(credenciales);

                    // The row keeps its IdAutenticacion and FechaCreacion and gets a new expiry. A
                    // reported lifetime of 3600 seconds sets FechaExpiracion one hour ahead, while
                    // a null lifetime adds 0 seconds, so the very next call logs in again.
                    Tokens entidadTokens = new Tokens()
                    {
                        IdAutenticacion = tokenResult.IdAutenticacion,
                        FechaCreacion= tokenResult.FechaCreacion,
                        FechaExpiracion = DateTime.Now.AddSeconds(loginImpl.getTiempoExperirar()==null?0: loginImpl.getTiempoExperirar().Value),
                        Token= EncryptAESHelp.EncryptKey(loginImpl.getToken()),
                        TokenRefresh= EncryptAESHelp.EncryptKey(loginImpl.getTokenRefresh())
                    };
                    this._tokensRepository.update(entidadTokens);

                    // Returned unencrypted; only the saved copy is encrypted.
                    token = loginImpl.getToken();
                }
                else if (DateTime.Compare(DateTime.Now, tokenResult.FechaExpiracion) < 0)
                {
                    // A token that has not yet expired, and one expiring at exactly this instant
                    // in the final branch, are both decrypted from storage and returned as is.
                    token = EncryptAESHelp.DecryptKey(tokenResult.Token);

                }
                else
                {
                    token = EncryptAESHelp.DecryptKey(tokenResult.Token);
                }
            }


            return token;

           
        }
    }
}
