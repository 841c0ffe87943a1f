/*
 * Authenticates against the download web service with the stored Parametros by delegating to
 * IDescargaMasivaSAT. Auticarse and AuticarseAsync keep the result in _autenticador. getToken and
 * getTokenAsync run a new authentication on every call and read the token from that result, so
 * they do not need Auticarse to have run first.
 */
using System.Threading.Tasks;
using WSDescargaMasivaSAT.src.Impl.Contractos;
using WSDescargaMasivaSAT.src.Impl.Contractos.SAT;

namespace Negocio.src.Servicio.WS_SAT
{
    public class AutenticarService : IAutenticarService
    {
        private readonly IDescargaMasivaSAT _descargaImp;
        private readonly WSDescargaMasivaSAT.src.Parametros _parametros;
        /// <summary>
        /// Set only by Auticarse or AuticarseAsync, and stays null until one of them succeeds.
        /// </summary>
        private IAutenticacion _autenticador;

        public AutenticarService(IDescargaMasivaSAT descargaImp, WSDescargaMasivaSAT.src.Parametros parametros)
        {
            _descargaImp = descargaImp;
            _parametros = parametros;
        }

        // Autenticarse en el WS del SAT
        public void Auticarse()
        {
            if (_parametros == null)
            {
                throw new System.ArgumentNullException("Los parametros no debén estar vacios");
            }
            _autenticador = _descargaImp.autenticar(_parametros);
        }
        // Autenticarse en el WS del SAT
        public async Task AuticarseAsync()
        {
            if (_parametros == null)
            {
                throw new System.ArgumentNullException("Los parametros no debén estar vacios");
            }
            _autenticador = await _descargaImp.autenticarAsync(_parametros);
        }
        // Obtenemos el token del WS del SAT
        public string getToken()
        {
            // Unlike Auticarse, this does not check _parametros for null first; it goes straight
            // to autenticar.
            return _descargaImp.autenticar(_parametros).getToken();
        }

        public async Task<string> getTokenAsync()
        {
            IAutenticacion autenticarse = await _descargaImp.autenticarAsync(_parametros);
            return autenticarse.getToken();
        }
    }
}
