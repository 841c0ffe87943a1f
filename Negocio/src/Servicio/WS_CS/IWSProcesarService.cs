/*
 * Declares processing of a CS download described by ParametrosManagerCSReporter, in manual or
 * automatic form. Each form returns a bool and has an async variant. getResumen returns a
 * ResumenDescargaTotal and takes no arguments.
 */
using Common.src.Model;
using Negocio.src.Builder;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.WS_CS
{
    /// <summary>
    /// arquitectura de Procesar para WS hacía al soporte CS.
    /// </summary>
    public interface IWSProcesarService
    {
        bool procesar(ParametrosManagerCSReporter parametrosManagerCSReporter);
        Task<bool> procesarAsync(ParametrosManagerCSReporter parametrosManagerCSReporter);

        bool procesarAutomatico(ParametrosManagerCSReporter parametrosManagerCSReporter);
        Task<bool> procesarAutomaticoAsync(ParametrosManagerCSReporter parametrosManagerCSReporter);
        ResumenDescargaTotal getResumen();
    }
}
