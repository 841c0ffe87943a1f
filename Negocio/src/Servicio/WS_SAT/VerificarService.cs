using System.Collections.Generic;
using System.Threading.Tasks;
using WSDescargaMasivaSAT.src;
using WSDescargaMasivaSAT.src.Impl.Contractos;
using WSDescargaMasivaSAT.src.Impl.Contractos.SAT;
using WSDescargaMasivaSAT.src.Impl.Meta;

namespace Negocio.src.Servicio.WS_SAT
{
    /// <summary>
    /// Checks the status of a download request, given either as a request ID string or taken from
    /// an ISolicitudService.
    /// </summary>
    public class VerificarService : IVerificarService
    {
        private readonly IDescargaMasivaSAT _descargaImp;
        private readonly Parametros _parametros;
        private IAutenticarService _token;
        private ISolicitudService _solicitud;
        private string _uuid;
        private IVerificarSolicitud<WSDescargaMasivaSAT.src.Impl.Meta.VerificadorMeta,WSDescargaMasivaSAT.src.TipoEstatus> _verificar;
        public VerificarService(IDescargaMasivaSAT descargaImp, Parametros parametros, IAutenticarService token, ISolicitudService solicitud)
        {
            _descargaImp = descargaImp;
            _parametros = parametros;
            _token = token;
            _solicitud = solicitud; 
        }

        public VerificarService(IDescargaMasivaSAT descargaImp, Parametros parametros, IAutenticarService token, string solicitud)
        {
            _descargaImp = descargaImp;
            _parametros = parametros;
            _token = token;
            _uuid = solicitud;
        }

        //Metodo para verifcar el estatus de una descarga inicializada
        public void verificar()
        {
            if (_parametros == null || _token == null)
            {
                throw new System.ArgumentNullException("Los parametros, token o soliciutd no debe estar vacio");
            }
            // A request ID string passed to the constructor takes precedence; otherwise the ID
            // comes from the solicitud service, which must already have been used.
            if(_uuid!=null)
            {
                _verificar = _descargaImp.verificadorDescarga(_parametros, _token.getToken(), _uuid);
            }
            else
            {
                _verificar = _descargaImp.verificadorDescarga(_parametros, _token.getToken(), _solicitud.getSolicitud());
            }
        }
        public async Task verificarAsync()
        {
            if (_parametros == null || _token == null)
            {
                throw new System.ArgumentNullException("Los parametros, token o soliciutd no debe estar vacio");
            }
            if (_uuid != null)
            {
                _verificar = await _descargaImp.verificadorDescargaAsync(_parametros, _token.getToken(), _uuid);
            }
            else
            {
                _verificar = await _descargaImp.verificadorDescargaAsync(_parametros, _token.getToken(), _solicitud.getSolicitud());
            }
        }

        // Obtener el status de la verifiación
        public VerificadorMeta getStatus()
        {
            return _verificar.getStatus();
        }

        // Verificar la solicitud esta terminada
        public bool isTerminada()
        {
            return _verificar.isTerminada();
        }
        // Verificar la solicitud no tenga problemas
        public bool isFallo()
        {
            return _verificar.isFallo();
        }
        // Verficar la solicitud esta completa sin contar con la descarga de los xml
        public bool isCompletado()
        {
            return _verificar.isCompletado();
        }
        // Obtener el codigo de estatus de la peticion http ejemplo->200, 400, 500
        public TipoEstatus getCodigoEstatus()
        {
            return _verificar.getCodigoEstatus();
        }
        // Obtenener el estado de la solicitud
        public string getEstadoSolicitud()
        {
            return _verificar.getEstadoSolicitud();
        }
        // Obtener el codigo de la solicitud
        public string getCodigoEstadoSolicitud()
        {
            return _verificar.getCodigoEstadoSolicitud();
        }
        // Obtener el número de los CFDI de la solicitud
        public string getNumeroCFDI()
        {
            return _verificar.getNumeroCFDI();
        }
        // Obtener el mesaje del estado de la solicitud
        public string getMensaje()
        {
            return _verificar.getMensaje();
        }
        // Obtener la lista de folio del WS SAT
        public List<string> getListaFolios()
        {
            return _verificar.getListaFolios();
        }
    }
}
