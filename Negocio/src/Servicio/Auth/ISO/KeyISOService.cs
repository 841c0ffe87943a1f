/*
 * Obtains an id and key from the remote account service and caches them on the instance for later
 * reads. solicitar first asks the refresh service for a usable token, then passes it to
 * apiKeyInclude. getId and getKey only read what that call stored, so they return empty strings
 * until solicitar has succeeded once.
 */
using System;
using System.Data;
using Common.src.Entidades.Auth;
using Common.src.Model.Configuraciones;
using Common.src.Utilerias.Security;
using Negocio.src.Contratos.DrariVex;
using Negocio.src.Servicio.DrariVex;
using WSISO.src.Impl;
using WSISO.src.Impl.Contractos;

namespace Negocio.src.Servicio.Auth.ISO
{
    public class KeyISOService : IKeyISOService
    {
        private readonly IISOAcountImpl _iSOAcountImpl;
        private readonly IAutenticacionService _autenticacionService;
        private readonly IRefreshTokenService _refreshTokenService;
        string _id { get; set; }
        string _key { get; set; }
        /// <summary>
        /// Each dependency left null is built here from the same connection and configuration.
        /// </summary>
        public KeyISOService(IDbConnection connection,  Configuracion configuracion, IISOAcountImpl iSOAcountImpl = null, IAutenticacionService autenticacionService = null, IRefreshTokenService refreshTokenService = null)
        {
            this._iSOAcountImpl = iSOAcountImpl ?? new ISOAcountImpl();
            this._autenticacionService = autenticacionService ?? new AutenticacionService(connection,  configuracion);
            this._refreshTokenService = refreshTokenService ?? new RefreshTokenService(connection, configuracion);
        }
        #region Metodos Publicos
        public void solicitar()
        {
            string token = this._refreshTokenService.actualizarToken();

            // A null or blank token skips the remote call entirely, leaving any id and key from an
            // earlier call in place.
            if (!String.IsNullOrWhiteSpace(token))
            {
                IAPIKeyImpl apiKeyImpl = _iSOAcountImpl.apiKeyInclude(token);
                this._id = apiKeyImpl.getID();
                this._key = apiKeyImpl.getKey();
            }
        }        
        public String getId()
        {
            String id = "";
            if (this._id != null)
            {
                id = this._id;
            }
            return id;
        }
        public String getKey()
        {
            String key = "";
            if(this._key != null)
            {
                key = this._key;
            }
            return key;
        }
        #endregion
    }
}
