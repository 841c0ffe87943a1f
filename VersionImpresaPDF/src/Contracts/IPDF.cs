using System;
using System.Threading.Tasks;
namespace VersionImpresaPDF.Contracts
{
    /// <summary>
    /// Contract for one printable document: generar must run before save, saveAsync or getUrlPdf,
    /// since those only act on the PDF it produced. Dispose releases the report resources.
    /// </summary>
    public interface IPDF : IDisposable
    {
        /// <summary>
        /// Metodo para generar el pdf
        /// </summary>
        void generar();

        /// <summary>
        /// Metodo para guardar el pdf en local
        /// </summary>
        /// <param name="path">Ruta donde guardar el Pdf</param>
        void save(string path);
        /// <summary>
        /// Metodo para guardar el pdf en local de manera Async
        /// </summary>
        /// <param name="path">Ruta donde guardar el Pdf</param>
        /// <returns></returns>
        Task saveAsync(string path);

        /// <summary>
        /// Metodo para obtener la ruta temporal del Pdf generado
        /// </summary>
        /// <returns>Ruta temporal del Pdf en archivo interno</returns>
        string getUrlPdf();
    }
}
