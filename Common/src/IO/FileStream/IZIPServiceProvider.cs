/*
 * Combines the compress, sync decompress and async decompress contracts with ZIP download
 * operations. Downloads take a URI and a target filename, or package bytes instead of a filename,
 * and optionally a token or a proxy host and port. Every download variant except the base64 proxy
 * one has both a sync and an async form. The interface also exposes directory cleanup and listings
 * of extracted files and metadata.
 */
using Common.src.IO.FileStream.ZIP;
using Common.src.IO.FileStream.ZIP.Contratos;
using Common.src.IO.FileStream.ZIP.Contratos.Async;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Common.src.IO.FileStream
{
    public interface IZIPServiceProvider : IZIPCompressProvider, IZIPServiceDescompProvider, IZIPDescompProviderAsync
    {
        void dowloaderZipFile(string uri, string filename);
        void dowloaderZipFileToken(string uri, string filename, string token);

        void dowloaderZipFileProxy(string uri, string filename, string host, int port);
        void dowloaderZipFileProxyToken(string uri, string filename, string host, int port, string token);

        Task dowloaderZipFileProxyAsync(string uri, string filename, string host, int port);
        Task dowloaderZipFileProxyTokenAsync(string uri, string filename, string host, int port, string token);
        Task dowloaderZipFileAsync(string uri, string filename);
        Task dowloaderZipFileTokenAsync(string uri, string filename, string token);
        /// <summary>
        /// These variants take the package as bytes, already decoded from base64, instead of a
        /// filename.
        /// </summary>
        void dowloaderZipFileBase64(string uri, byte[] paqueteFromBase64String);
        void dowloaderZipFileBase64Proxy(string uri, byte[] paqueteFromBase64String, string host, int port);

        /// <summary>
        /// Takes the directory whose files are deleted, returning a Task to await.
        /// </summary>
        Task deleteAllFileDirectoryAsync(string extractionDirectory);
        List<string> getAllDirFiles();
        /// <summary>
        /// The global:: fully qualified name resolves the metadata type without depending on this
        /// file's using directives.
        /// </summary>
        List<global::Common.src.Model.Metadata.Common.src.Entidades.Metadatos.MetadataFIEL> getAllMetdadta();

        Task dowloaderZipFileBase64Async(string uri, byte[] paqueteFromBase64String);
    }
}
