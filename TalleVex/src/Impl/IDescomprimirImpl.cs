/*
 * Pairs downloading a ZIP with decompressing it, each in blocking or async form. It also exposes
 * XML paths as a list and a metadata flag.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalleVex.src.Impl
{
    public interface IDescomprimirImpl
    {
        void descomprimir();
        Task descomprimirAsync();

        void descargarZIP();
        Task descargarZIPAsync();

        List<string> getListPathXML();

        bool isMetadata();

        Task descomprimirAsync(string uuid);
    }
}
