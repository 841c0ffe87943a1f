/*
 * Looks up the signed-in account's e-mail through the remote detalle call and keeps it on the
 * instance. solicitar first gets a current token from the refresh service. getUsuario then reads
 * what solicitar stored, returning an empty string before any success or when the stored value is
 * blank.
 */
using System;
using System.Data;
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
    public class MeISOService : IMeISOService
    {
        private readonly IISOAcountImpl _iSOAcountImpl;
        private readonly IAutenticacionService _autenticacionService;
        private readonly IRefreshTokenService _refreshTokenService;
        String _usuario { get; set; }
        public MeISOService(IDbConnection connection,  Configuracion configuracion, IISOAcountImpl iSOAcountImpl = null, IAutenticacionService autenticacionService = null, IRefreshTokenService refreshTokenService = null)
        {
            this._iSOAcountImpl = iSOAcountImpl ?? new ISOAcountImpl();
            this._autenticacionService = autenticacionService ?? new AutenticacionService(connection,  configuracion);
            this._refreshTokenService = refreshTokenService ?? new RefreshTokenService(connection, configuracion);
        }
        #region Metodos Publicos

        public void solicitar()
        {
            string token = "";
            // Called outside the try block, so token errors reach the caller instead of being
            // logged.
            token = this._refreshTokenService.actualizarToken();

            try
            {
                IMeImpl meImpl = this._iSOAcountImpl.detalle(token);
                if (meImpl != null)
                {
                    this._usuario = meImpl.getCorreo();
                }
            }
            catch (Exception ex) {
                // A failed lookup is logged and swallowed, so _usuario keeps any value from an
                // earlier call.
                Common.Loggin.LoggerService.LogError(ex.Message, TipoLog.LOG_INFO);
            }
        }
        public String getUsuario()
        {
            String usuario = "";
            if (!String.IsNullOrWhiteSpace(this._usuario))
            {
                usuario = this._usuario;
            }
            return usuario;
        }

        #endregion

    }
}
