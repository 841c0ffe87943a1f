/*
 * Registers a user with a remote server: registrar builds a GET request through RequestFactory,
 * sends it with UserAgent and stores the decoded JSON reply. isRegistro and mensaje only read that
 * stored reply, so registrar must succeed first. A null user, a non-200 code or a reply status of
 * "301" ends in an exception.
 */
using System;
using BelvaRo.src.Impl.Http;
using BelvaRo.src.Impl.Utils;
using Newtonsoft.Json;

namespace BelvaRo.src.Impl
{
    public interface IIxneToImpl
    {
        void registrar(Usuario usuario);
        Boolean isRegistro();
        String mensaje();
    }

    public class IxneToImpl : IIxneToImpl
    {
        /// <summary>
        /// Null until registrar decodes a reply.
        /// </summary>
        private Meta _meta;

        private UserAgent _userAgent;
        private RequestFactory _requestFactory;

        public IxneToImpl()
        {
            _userAgent = new UserAgent();
            _requestFactory = new RequestFactory();
        }

        public void registrar(Usuario usuario)
        {
            if (usuario == null)
                throw new Exception("El úsuario vació");

            Request request = this._requestFactory.newActivaCuentaRequest(usuario);
            Response response = this._userAgent.open(request);

            // Any code other than 200, redirects already followed, counts as failure.
            if (response.Code != 200)
                throw new Exception("Ocurrió un error al comunicarse con el servidor de Auth de la empresa Facturas Ejemplo" +
                                    " Código del servidor: " + response.Code);

            this._meta = JsonConvert.DeserializeObject<Meta>(response.GSon);
        }

        public Boolean isRegistro() {
            bool res = true;
            // Only "301" is a failure; any other status, even a missing one, gives true.
            if (this._meta.Status == "301")
                throw new Exception(this._meta.Mensaje);
            return res;
        }

        public String mensaje()
        {
            // Called first so a failed registration throws instead of returning its message.
            this.isRegistro();
            return this._meta.Mensaje;
        }

    }
}
