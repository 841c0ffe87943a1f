/*
 * Declares the consulta client for the CSDescargaMasiva service. consultar or consultarAsync takes
 * ConsultaParametrosCS and an optional folio that defaults to null. Parameterless getters then
 * expose the folio, status, page and result counts, zip path, empresa and contract id.
 */
using Negocio.src.Models.Builders;
using System.Collections.Generic;
using System.Threading.Tasks;
using SolsaRen;

namespace Negocio.src.Servicio.WS_CS
{
    /// <summary>
    /// Interfaz que se encarga de realizar la comunicación con el WS Service CSDescargaMasiva Consulta
    /// </summary>
    public interface IWSConsultarService
    {
        void consultar(ConsultaParametrosCS consultaParametrosCS, string folio = null);
        Task consultarAsync(ConsultaParametrosCS consultaParametrosCS, string folio = null);

        int getEncontrado();
        string getFolio();
        int getPaginas();
        Task<int> getPaginasAsync();
        string getPathZip();
        /// <summary>
        /// Returns the CFDIMeta list for the given page number; getPaginas gives how many pages
        /// exist.
        /// </summary>
        List<CFDIMeta> getResultados(int pagina);
        string getStatus();
        Task<string> getStatusAsync();
        int getTotalResultados();
        Task<int> getTotalResultadosAsync();
        bool isFallo();
        Task<bool> isFalloAsync();
        bool isTerminada();
        Task<bool> isTerminadaAsync();
        string getEmpresa();
        string getIdContratacion();
    }
}
