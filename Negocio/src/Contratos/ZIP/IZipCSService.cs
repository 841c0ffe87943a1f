/*
 * Extends IZipService with unpacking and downloading. Each operation comes in sync and async
 * forms, and in variants that add a token, a proxy host and port, or both. The descomprimir
 * methods take a zip path and a folio; the dowloaderZIP methods take a zip uri and a target
 * directory.
 */
using System.Threading.Tasks;

namespace Negocio.src.Contratos.ZIP
{
    public interface IZipCSService : IZipService
    {
        

        /// <summary>
        /// Async form of the inherited descomprimir. The Temp variants below take the same path and
        /// folio parameters.
        /// </summary>
        Task descomprimirAsync(string pathZIP, string folio);
        void descomprimirTemp(string pathZIP, string folio);
        Task descomprimirTempAsync(string pathZIP, string folio);
        void descomprimirTempToken(string pathZIP, string folio, string token);
        Task descomprimirTempTokenAsync(string pathZIP, string folio, string token);
        void descomprimirToken(string pathZIP, string folio, string token);
        Task descomprimirTokenAsync(string pathZIP, string folio, string token);

        /// <summary>
        /// Proxy variants take the proxy as a separate host string and int port, not as a single
        /// address.
        /// </summary>
        void descomprimirProxy(string pathZIP, string folio, string host, int port);
        Task descomprimirProxyAsync(string pathZIP, string folio, string host, int port);

        void descomprimirProxyToken(string pathZIP, string folio, string host, int port, string token);
        Task descomprimirProxyTokenAsync(string pathZIP, string folio, string host, int port, string token);

        /// <summary>
        /// Takes the source as a uri string and the destination as a directory path.
        /// </summary>
        void dowloaderZIP(string uriZIP, string zipDirPath);
        Task dowloaderZIPAsync(string uriZIP, string zipDirPath);        
        void dowloaderZIPToken(string uriZIP, string zipDirPath, string token);
        Task dowloaderZIPTokenAsync(string uriZIP, string zipDirPath, string token);
        

        void dowloaderZIPProxy(string uriZIP, string zipDirPath, string host, int port );
        Task dowloaderZIPProxyAsync(string uriZIP, string zipDirPath, string host, int port);

        void dowloaderZIPProxyToken(string uriZIP, string zipDirPath, string host, int port, string token);
        Task dowloaderZIPProxyTokenAsync(string uriZIP, string zipDirPath, string host, int port, string token);
    }
}
