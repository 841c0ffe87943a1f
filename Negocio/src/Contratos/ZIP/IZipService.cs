/*
 * Unpacks a zip by path and folio, lists directory files and reports the zip directory.
 */
using System.Collections.Generic;

namespace Negocio.src.Contratos.ZIP
{
    public interface IZipService
    {
        void descomprimir(string pathZIP, string folio);
        List<string> getAllDirFiles();

        string getZIPDir();
    }
}
