/*
 * Fetches zip packages from a given location, optionally through a proxy host and port and/or with
 * a token. Each package is saved as <zip folder>/<folio>.zip and its *.xml entries are extracted
 * into <temp folder>/<folio>; an IZIPServiceProvider does the actual transfer and extraction.
 * Every descomprimir variant first rejects a null pathZIP or folio, then rebuilds both paths from
 * the folders given to the constructor, downloads, and only then extracts, so extraction reads the
 * file just saved. The Temp variants skip the download and extract the zip already at that path.
 * The last zip path built is kept and returned by getZIPDir.
 */
using Common.src.IO.FileStream;
using Common.src.IO.FileStream.ZIP;
using Common.src.IO.FileStream.ZIP.Contratos.Async;
using Common.src.Model.Metadata.Common.src.Entidades.Metadatos;
using Negocio.src.Contratos.ZIP;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.ZIP
{
    public class ZipCSService: IZipCSService
    {
        /// <summary>
        /// Does every download, extraction and listing; when none is injected, a ZIPServiceProvider
        /// built with the XML folder is created.
        /// </summary>
        private IZIPServiceProvider _zipService;
        /// <summary>
        /// Extension appended to the folio to name each package file.
        /// </summary>
        private static string FORMAT_ZIP = ".zip";
        /// <summary>
        /// Starts as the zip folder and is overwritten by each descomprimir call with that call's
        /// package path, which getZIPDir returns.
        /// </summary>
        private string _zipDirPath;
        /// <summary>
        /// Per-folio extraction folder of the most recent call; it starts as the temp folder
        /// itself.
        /// </summary>
        private string _tempDirPath;
        /// <summary>
        /// Fixed folders from the constructor that every call builds its paths from.
        /// </summary>
        private readonly string _zipBaseDir;
        private readonly string _tempBaseDir;


        public ZipCSService(string pathXMLDir,string pathZIPDir, string pathTempDir, IZIPServiceProvider zIPService = null)
        {
            _zipDirPath = pathZIPDir;
            _tempDirPath = pathTempDir;
            _zipBaseDir = pathZIPDir;
            _tempBaseDir = pathTempDir;
            // pathXMLDir is used only to build the default provider, so an injected provider
            // ignores it.
            _zipService = zIPService ?? new ZIPServiceProvider(pathXMLDir);
        }

        public void descomprimirProxy(string pathZIP, string folio, string host, int port)
        {
            // Both null checks run before any path field changes, so a rejected call leaves
            // getZIPDir unchanged. Empty strings are not rejected: an empty folio with base "zips"
            // gives "zips/.zip".
            if (pathZIP == null)
            {
                throw new ArgumentNullException("Path del ZIP no declarado");
            }

            if (folio == null)
            {
                throw new ArgumentNullException("El folio no declarado");
            }
            // pathZIP is the download source, not where the file is saved; the local copy always
            // goes to the folio path below.
            string uriZIP = pathZIP;
            // Both paths are built from the constructor's folders, so a second call on the same
            // instance does not nest under the first, e.g. "zips/A.zip" then "zips/B.zip".
            _zipDirPath = Path.Combine(_zipBaseDir, folio + FORMAT_ZIP);
            _tempDirPath = Path.Combine(_tempBaseDir, folio);
            // Download first, then extract from the saved copy. For example, folio "F1" with
            // folders "zips" and "tmp" fetches into "zips/F1.zip" and extracts *.xml into
            // "tmp/F1".
            dowloaderZIPProxy(uriZIP, _zipDirPath, host, port);
            _zipService.decompress(_zipDirPath, _tempDirPath, "*.xml");
        }

        /// <summary>
        /// Async counterpart of descomprimirProxy, with the same checks and path rules.
        /// </summary>
        public async Task descomprimirProxyAsync(string pathZIP, string folio, string host, int port)
        {
            if (pathZIP == null)
            {
                throw new ArgumentNullException("Path del ZIP no declarado");
            }

            if (folio == null)
            {
                throw new ArgumentNullException("El folio no declarado");
            }
            string uriZIP = pathZIP;
            _zipDirPath = Path.Combine(_zipBaseDir, folio + FORMAT_ZIP);
            _tempDirPath = Path.Combine(_tempBaseDir, folio);
            // The download is awaited, so extraction starts only after it has finished.
            await dowloaderZIPProxyAsync(uriZIP, _zipDirPath, host, port);
            await _zipService.decompressAsync(_zipDirPath, _tempDirPath, "*.xml");
        }

        public void descomprimirProxyToken(string pathZIP, string folio, string host, int port, string token)
        {
            if (pathZIP == null)
            {
                throw new ArgumentNullException("Path del ZIP no declarado");
            }

            if (folio == null)
            {
                throw new ArgumentNullException("El folio no declarado");
            }

            // A null token is also rejected here, after the path and folio checks.
            if (token == null)
            {
                throw new ArgumentNullException("");
            }
            string uriZIP = pathZIP;
            _zipDirPath = Path.Combine(_zipBaseDir, folio + FORMAT_ZIP);
            _tempDirPath = Path.Combine(_tempBaseDir, folio);
            // The token goes only to the download; extraction is the same as in descomprimir.
            dowloaderZIPProxyToken(uriZIP, _zipDirPath, host, port, token);
            _zipService.decompress(_zipDirPath, _tempDirPath, "*.xml");
        }

        public async Task descomprimirProxyTokenAsync(string pathZIP, string folio, string host, int port, string token)
        {
            if (pathZIP == null)
            {
                throw new ArgumentNullException("Path del ZIP no declarado");
            }

            if (folio == null)
            {
                throw new ArgumentNullException("El folio no declarado");
            }

            if (token == null)
            {
                throw new ArgumentNullException("");
            }

            string uriZIP = pathZIP;
            _zipDirPath = Path.Combine(_zipBaseDir, folio + FORMAT_ZIP);
            _tempDirPath = Path.Combine(_tempBaseDir, folio);
            // Same order as descomprimirProxyToken: await the proxied download that carries the
            // token, then extract *.xml.
            await dowloaderZIPProxyTokenAsync(uriZIP, _zipDirPath, host, port, token);
            await _zipService.decompressAsync(_zipDirPath, _tempDirPath, "*.xml");
        }

        public void descomprimir(string pathZIP, string folio)
        {
            if (pathZIP == null)
            {
                throw new ArgumentNullException("Path del ZIP no declarado");
            }


            if (folio == null)
            {
                throw new ArgumentNullException("El folio no declarado");
            }

            string uriZIP = pathZIP;
            _zipDirPath = Path.Combine(_zipBaseDir, folio + FORMAT_ZIP);
            _tempDirPath = Path.Combine(_tempBaseDir, folio);
            // No proxy or token: the provider downloads straight from uriZIP.
            dowloaderZIP(uriZIP, _zipDirPath);
            _zipService.decompress(_zipDirPath, _tempDirPath, "*.xml");
        }

        public async Task descomprimirAsync(string pathZIP, string folio)
        {
            if (pathZIP == null)
            {
                throw new ArgumentNullException("Path del ZIP no declarado");
            }


            if (folio == null)
            {
                throw new ArgumentNullException("El folio no declarado");
            }
            string uriZIP = pathZIP;
            _zipDirPath = Path.Combine(_zipBaseDir, folio + FORMAT_ZIP);
            _tempDirPath = Path.Combine(_tempBaseDir, folio);
            await dowloaderZIPAsync(uriZIP, _zipDirPath);
            await _zipService.decompressAsync(_zipDirPath, _tempDirPath, "*.xml");
        }

        public void descomprimirToken(string pathZIP, string folio, string token)
        {
            if (pathZIP == null)
            {
                throw new ArgumentNullException("Path del ZIP no declarado");
            }


            if (folio == null)
            {
                throw new ArgumentNullException("El folio no declarado");
            }

            // A null token is rejected after the path and folio checks; an empty token passes.
            if (token == null)
            {
                throw new ArgumentNullException("");
            }

            string uriZIP = pathZIP;
            _zipDirPath = Path.Combine(_zipBaseDir, folio + FORMAT_ZIP);
            _tempDirPath = Path.Combine(_tempBaseDir, folio);
            dowloaderZIPToken(uriZIP, _zipDirPath, token);
            _zipService.decompress(_zipDirPath, _tempDirPath, "*.xml");
        }

        public async Task descomprimirTokenAsync(string pathZIP, string folio, string token)
        {
            if (pathZIP == null)
            {
                throw new ArgumentNullException("Path del ZIP no declarado");
            }


            if (folio == null)
            {
                throw new ArgumentNullException("El folio no declarado");
            }

            if (token == null)
            {
                throw new ArgumentNullException("");
            }

            string uriZIP = pathZIP;
            _zipDirPath = Path.Combine(_zipBaseDir, folio + FORMAT_ZIP);
            _tempDirPath = Path.Combine(_tempBaseDir, folio);
            await dowloaderZIPTokenAsync(uriZIP, _zipDirPath, token);
            await _zipService.decompressAsync(_zipDirPath, _tempDirPath, "*.xml");
        }

        public void descomprimirTemp(string pathZIP, string folio)
        {
            if (pathZIP == null)
            {
                throw new ArgumentNullException("Path del ZIP no declarado");
            }


            if (folio == null)
            {
                throw new ArgumentNullException("El folio no declarado");
            }

            // pathZIP is only checked for null. The zip that is extracted is read from <zip
            // folder>/<folio>.zip, not from pathZIP, so this extracts whatever an earlier download
            // saved there.
            string uriZIP = pathZIP;
            _zipDirPath = Path.Combine(_zipBaseDir, folio + FORMAT_ZIP);
            _tempDirPath = Path.Combine(_tempBaseDir, folio);
            _zipService.decompress(_zipDirPath, _tempDirPath, "*.xml");
        }

        public async Task descomprimirTempAsync(string pathZIP, string folio)
        {
            if (pathZIP == null)
            {
                throw new ArgumentNullException("Path del ZIP no declarado");
            }


            if (folio == null)
            {
                throw new ArgumentNullException("El folio no declarado");
            }

            // As in descomprimirTemp, extraction reads <zip folder>/<folio>.zip and not pathZIP.
            string uriZIP = pathZIP;
            _zipDirPath = Path.Combine(_zipBaseDir, folio + FORMAT_ZIP);
            _tempDirPath = Path.Combine(_tempBaseDir, folio);
            await _zipService.decompressAsync(_zipDirPath, _tempDirPath, "*.xml");
        }

        public void descomprimirTempToken(string pathZIP, string folio, string token)
        {
            if (pathZIP == null)
            {
                throw new ArgumentNullException("Path del ZIP no declarado");
            }

            if (folio == null)
            {
                throw new ArgumentNullException("El folio no declarado");
            }

            // Same steps as descomprimirTemp: no download, then extraction of <zip
            // folder>/<folio>.zip into <temp folder>/<folio>.
            string uriZIP = pathZIP;
            _zipDirPath = Path.Combine(_zipBaseDir, folio + FORMAT_ZIP);
            _tempDirPath = Path.Combine(_tempBaseDir, folio);
            _zipService.decompress(_zipDirPath, _tempDirPath, "*.xml");
        }

        public async Task descomprimirTempTokenAsync(string pathZIP, string folio, string token)
        {
            if (pathZIP == null)
            {
                throw new ArgumentNullException("Path del ZIP no declarado");
            }
            if (folio == null)
            {
                throw new ArgumentNullException("El folio no declarado");
            }
            // Same steps as descomprimirTempAsync.
            string uriZIP = pathZIP;
            _zipDirPath = Path.Combine(_zipBaseDir, folio + FORMAT_ZIP);
            _tempDirPath = Path.Combine(_tempBaseDir, folio);
            await _zipService.decompressAsync(_zipDirPath, _tempDirPath, "*.xml");
        }




        /// <summary>
        /// Public, so a caller can download to any path; unlike descomprimir, it does not update
        /// what getZIPDir returns.
        /// </summary>
        public void dowloaderZIP(string uriZIP, string zipDirPath)
        {
            _zipService.dowloaderZipFile(uriZIP, zipDirPath);
        }

        public async Task dowloaderZIPAsync(string uriZIP, string zipDirPath)
        {
            await _zipService.dowloaderZipFileAsync(uriZIP, zipDirPath);
        }

        /// <summary>
        /// The token is passed to the provider together with the request.
        /// </summary>
        public void dowloaderZIPToken(string uriZIP, string zipDirPath, string token)
        {
            _zipService.dowloaderZipFileToken(uriZIP, zipDirPath, token);
        }

        public async Task dowloaderZIPTokenAsync(string uriZIP, string zipDirPath, string token)
        {
            await _zipService.dowloaderZipFileTokenAsync(uriZIP, zipDirPath, token);
        }

        /// <summary>
        /// host and port choose the proxy that the provider goes through.
        /// </summary>
        public void dowloaderZIPProxy(string uriZIP, string zipDirPath, string host, int port)
        {
            _zipService.dowloaderZipFileProxy(uriZIP, zipDirPath, host, port);
        }

        public async Task dowloaderZIPProxyAsync(string uriZIP, string zipDirPath, string host, int port)
        {
            await _zipService.dowloaderZipFileProxyAsync(uriZIP, zipDirPath, host, port);
        }

        public void dowloaderZIPProxyToken(string uriZIP, string zipDirPath, string host, int port, string token)
        {
            _zipService.dowloaderZipFileProxyToken(uriZIP, zipDirPath, host, port, token);
        }

        public async Task dowloaderZIPProxyTokenAsync(string uriZIP, string zipDirPath, string host, int port, string token)
        {
            await _zipService.dowloaderZipFileProxyTokenAsync(uriZIP, zipDirPath, host, port, token);
        }

        /// <summary>
        /// Listing and metadata come from the provider, not from the paths kept in this class.
        /// </summary>
        public List<string> getAllDirFiles()
        {
            return _zipService.getAllDirFiles();
        }

        /// <summary>
        /// Before any descomprimir call this is the zip folder itself; afterwards it is the package
        /// file of the latest call, for example "zips/F1.zip".
        /// </summary>
        public string getZIPDir()
        {
            return _zipDirPath;
        }

        // Obtenemos una lista con la metadata de los xml ya descomprimidos
        public List<MetadataFIEL> getAllMetadata()
        {
            return _zipService.getAllMetdadta();
        }

    }
}
