/*
 * Declares the chain of steps against the SAT mass-download web service. autenticar returns an
 * IAutenticarService that solicitud, verificar and descargar all take. The request from solicitud,
 * as an ISolicitudService or as its identifier string, is passed to verificar. descargar takes the
 * request string together with the IVerificarService result. The consultaAutenticación composites
 * take a ParametrosBusquedaWSSAT; only the one ending in Descarga returns the IDescargaService.
 * Each step except descargar and the getters has a Task-returning counterpart with the same
 * parameters.
 */
using Negocio.src.Certificados.EFirma;
using Negocio.src.Servicio;
using Negocio.src.Servicio.WS_SAT;
using System.Threading.Tasks;
using WSDescargaMasivaSAT.src;

namespace Negocio.src.Impl.WS_SAT
{
    public interface IConsultaSATImpl
    {
        // Infestructura
        IAutenticarService autenticar(Parametros parametros);
        Task<IAutenticarService> autenticarAsync(Parametros parametros);
        void consultaAutenticaciónAndSolicitudAndVerificarImpl(ParametrosBusquedaWSSAT parametros);
        Task consultaAutenticaciónAndSolicitudAndVerificarImplAsync(ParametrosBusquedaWSSAT parametros);
        IDescargaService consultaAutenticaciónAndVerificarAndDescargaImpl(ParametrosBusquedaWSSAT parametros, string uuid);
        Task<IDescargaService> consultaAutenticaciónAndVerificarAndDescargaImplAsync(ParametrosBusquedaWSSAT parametros, string uuid);
        void consultaAutenticaciónAndVerificarImpl(ParametrosBusquedaWSSAT parametros, string uuid);
        Task consultaAutenticaciónAndVerificarImplAsync(ParametrosBusquedaWSSAT parametros, string uuid);

        /// <summary>
        /// Takes the request as a plain string, not an ISolicitudService, and has no async variant
        /// in this contract.
        /// </summary>
        IDescargaService descargar(Parametros parametros, IAutenticarService autenticadorService, string solicitud, IVerificarService verificar);
        IAutenticarService getAutenticarService();
        Parametros getParametrosSAT();
        ISolicitudService getSolicitudService();
        IVerificarService getVerificarService();
        ISolicitudService solicitud(Parametros parametros, IAutenticarService autenticadorService);
        Task<ISolicitudService> solicitudAsync(Parametros parametros, IAutenticarService autenticadorService);
        IVerificarService verificar(Parametros parametros, IAutenticarService autenticadorService, ISolicitudService solicitud);
        Task<IVerificarService> verificarAsync(Parametros parametros, IAutenticarService autenticadorService, ISolicitudService solicitud);
        /// <summary>
        /// Overload that takes the request identifier as a string instead of the ISolicitudService
        /// instance.
        /// </summary>
        IVerificarService verificar(Parametros parametros, IAutenticarService autenticadorService, string solicitud);
        Task<IVerificarService> verificarAsync(Parametros parametros, IAutenticarService autenticadorService, string solicitud);
    }
}
