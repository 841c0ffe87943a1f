/*
 * Files a download request with the SAT web service and keeps the response so its request id can
 * be read later. Solicitar or SolicitarAsync must run before getSolicitud, because the stored
 * response stays null until then. VerificarService relies on this order when it is given a
 * SolicitudService instead of a UUID.
 */
using System.Threading.Tasks;
using WSDescargaMasivaSAT.src;
using WSDescargaMasivaSAT.src.Impl.Contractos;
using WSDescargaMasivaSAT.src.Impl.Contractos.SAT;

namespace Negocio.src.Servicio.WS_SAT
{
    public class SolicitudService: ISolicitudService
    {
        private readonly IDescargaMasivaSAT _descargaImp;
        private readonly Parametros _parametros;
        private IAutenticarService _token;
        private ISolicitudDescarga solicitud;

        public SolicitudService(IDescargaMasivaSAT descargaImp, Parametros parametros, IAutenticarService token)
        {
            _descargaImp = descargaImp;
            _parametros = parametros;
            _token = token;
        }
        // Solicitar la descarga en el WS del SAT
        public void Solicitar()
        {
            if(_parametros==null|| _token == null)
            {
                throw new System.ArgumentNullException("Los parametros o el token no debe estar vacio");
            }
            // Each request gets a new token through the token service; with AutenticarService,
            // that means a fresh authentication.
            solicitud = _descargaImp.solicitudDescarga(_parametros, _token.getToken());
        }

        public async Task SolicitarAsync()
        {
            if (_parametros == null || _token == null)
            {
                throw new System.ArgumentNullException("Los parametros o el token no debe estar vacio");
            }
            // The token is fetched synchronously even in this asynchronous path.
            solicitud = await _descargaImp.solicitudDescargaAsync(_parametros, _token.getToken());
        }
        // Obtenemos la solictud de descarga del WS SAT
        public string getSolicitud()
        {

            return solicitud.getIDSolicitud();
        }

    }
}
