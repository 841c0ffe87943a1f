using System.Threading.Tasks;

namespace Negocio.src.Servicio.WS_SAT
{
    /// <summary>
    /// Interface que se encarga de realizar la comunicación con el WS Service SATDescargaMasiva Autenticar
    /// </summary>
    public interface IAutenticarService
    {
        /// <summary>
        /// Realiza la autenticación del Contribuyente con el sistema Descarga Masiva del SAT.
        /// </summary>
        void Auticarse();

        /// <summary>
        /// Realiza la Obtención del Token, para poder consumir los servicios del WS de Descarga Masiva.
        /// </summary>
        Task AuticarseAsync();

        /// <summary>
        /// Obtiene el Token de Descarga Masiva del Contribuyente.
        /// </summary>
        /// <returns>El Token de Descarga Masiva del Contribuyente.</returns>
        string getToken();

        /// <summary>
        /// Only valid after Auticarse or AuticarseAsync has completed.
        /// </summary>
        Task<string> getTokenAsync();
    }
}
