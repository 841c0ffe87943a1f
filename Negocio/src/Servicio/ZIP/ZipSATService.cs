/*
 * Saves SAT package bytes to a zip file and extracts downloaded packages into a per-folio temp
 * folder, leaving the file work to an IZIPServiceProvider. Unlike ZipCSService, it extracts the
 * exact path it is given and keeps that path for getZIPDir. It can pick text or XML entries
 * according to the request type.
 */
using Common.src.IO.FileStream;
using Common.src.IO.FileStream.ZIP;
using Common.src.Model;
using Common.src.Model.Metadata.Common.src.Entidades.Metadatos;
using Negocio.src.Contratos.ZIP;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.ZIP
{
    public class ZipSATService : IZipSATService
    {
        private  IZIPServiceProvider   _zipService;
        /// <summary>
        /// Starts as the zip folder; each descomprimir call replaces it with the package path it
        /// was given.
        /// </summary>
        private string _ZIPpath;
        private string _tempDirPath;
        /// <summary>
        /// Extraction folder of the latest call; for example, temp "tmp" and folio "ABC" give
        /// "tmp/ABC".
        /// </summary>
        private string _folioTempDirPath;

        public ZipSATService(string pathXMLDir, string pathZIPDir, string pathTempDir, IZIPServiceProvider zIPService = null)
        {
            _ZIPpath = pathZIPDir;
            _tempDirPath = pathTempDir;
            _zipService = zIPService ?? new ZIPServiceProvider(pathXMLDir);
        }


        public void descomprimir(string pathZIP, string folio)
        {
            // Cleared before the argument checks, so a call rejected for null input leaves it
            // empty instead of pointing at the previous folio.
            _folioTempDirPath = "";
            if (pathZIP == null)
            {
                throw new ArgumentNullException("Path del ZIP no declarado");
            }
            if (folio == null)
            {
                throw new ArgumentNullException("El folio no declarado");
            }
            _ZIPpath = pathZIP;
            _folioTempDirPath = Path.Combine(_tempDirPath, folio);
            _zipService.decompress(pathZIP, _folioTempDirPath, "*.xml");
        }


        public async Task descomprimirAsync(string pathZIP, string folio, string tipoSolicitud = null)
        {
            _folioTempDirPath = "";
            if (pathZIP == null)
            {
                throw new ArgumentNullException("Path del ZIP no declarado");
            }
            if (folio == null)
            {
                throw new ArgumentNullException("El folio no declarado");
            }
            _ZIPpath = pathZIP;
            _folioTempDirPath = Path.Combine(_tempDirPath, folio);
            // Exact, case-sensitive match: "Metadata" extracts *.txt entries, while null or any
            // other value extracts *.xml.
            if(tipoSolicitud == "Metadata")
            {
                await _zipService.decompressAsync(pathZIP, _folioTempDirPath, "*.txt");
            }
            else
            {
                await _zipService.decompressAsync(pathZIP, _folioTempDirPath, "*.xml");
            }


        }

        public void dowloaderZIPBase64(string uriZIP, byte[] zipBase64)
        {
            // uriZIP is the destination file; DescargaService passes the full <folder>/<id>.zip
            // path here.
            _zipService.dowloaderZipFileBase64(uriZIP, zipBase64);
        }

        public async Task dowloaderZIPBase64Async(string uriZIP, byte[] zipBase64)
        {
            await _zipService.dowloaderZipFileBase64Async(uriZIP, zipBase64);
        }

        public List<string> getAllDirFiles()
        {
            return _zipService.getAllDirFiles();
        }

        // Obtenemos una lista con la metadata de los xml ya descomprimidos
        public List<MetadataFIEL> getAllMetadata()
        {
            return _zipService.getAllMetdadta();
        }

        public string getZIPDir()
        {
            return _ZIPpath;
        }
    }
}
