/*
 * Declares PDF generation, synchronous or asynchronous, and reading its URL.
 */
using System.Threading.Tasks;

namespace Negocio.src.Servicio.PDF
{
    public interface IPDFService
    {
        void generar();
        Task generarAsync();
        string getURL();
    }
}
