using Common.Enum;
using Common.src.Model.Configuraciones;
using FluentValidation.Resources;
using System.Threading.Tasks;
using SolsaRen;

namespace Negocio.src.Servicio.WS_CS
{
    /// <summary>
    /// Interfaz que se encarga de realizar la comunicación con el WS Service CSDescargaMasiva Autenticar
    /// </summary>
    public interface IWSCSAutenticarService
    {
        /// <summary>
        ///  Autentica Usuarios para cuenta de repositorio
        /// </summary>
        Task sendAsync(string rfcEmpresa, string passwordEmpresa, Configuracion Configuracion = null, TipoDescargaWS tipoDescargaWS = TipoDescargaWS.WS_Gateway_CS);

        /// <summary>
        /// Reflects only the outcome of the last sendAsync call.
        /// </summary>
        bool getIsOk();
    }
}
