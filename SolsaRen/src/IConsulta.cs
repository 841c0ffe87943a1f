/*
 * Declares read access to the state of a download query: its folio, status and completion flags,
 * result totals and pages, CFDI metadata and XML lookup, and the zip path. Async variants cover
 * the status, completion, failure and count checks.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SolsaRen
{
    public interface IConsulta
    {
        Parametros getParametros();
        string getStatus();
        bool isTerminada();
        bool isFallo();
        bool isRepetir();
        bool hasResultados();
        string getFolio();
        int getContabilizar();
        string getIDContratacion();
        int getTotalResultados();
        int getPaginas();
        List<CFDIMeta> getResultados(int pagina);
        CFDIMeta getCFDI(string folio);
        string getCFDIXML(string folio);
        /// <summary>
        /// The XML can be looked up either by folio or by a CFDIMeta.
        /// </summary>
        string getCFDIXML(CFDIMeta cfdi);
        bool isCompletado();
        int getEncontrado();
        string getPathZip();
        bool getIsAutenticado();

        Task<string> getCFDIXMLAsync(string folioCFDI);
        Task<string> getStatusAsync();
        Task<bool> isCompletadoAsync();
        Task<bool> isTerminadaAsync();
        Task<bool> isFalloAsync();
        Task<int> getTotalResultadosAsync();
        Task<int> getPaginasAsync();
    }
}
