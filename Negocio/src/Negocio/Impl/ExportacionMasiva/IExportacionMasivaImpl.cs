/*
 * Declares an XML export from a path with ParametrosExportacionMasiva, in blocking and Task-based
 * forms, each returning a bool, plus a settable PathDirectory.
 */
using System.Threading.Tasks;
using Negocio.src.Impl.ExportacionMasiva;

namespace Negocio.Impl.ExportacionMasiva
{
    public interface IExportacionMasivaImpl
    {
        string PathDirectory { get; set; }
        bool exportar(string pathXML, ParametrosExportacionMasiva parametros);
        Task<bool> exportarAsync(string pathXML, ParametrosExportacionMasiva parametros);
    }
}
