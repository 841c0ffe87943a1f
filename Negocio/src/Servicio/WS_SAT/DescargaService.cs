/*
 * Downloads SAT bulk-download packages as zip files and extracts them, tying the web-service
 * client to a zip service. For a package id, descargarZIP authenticates, asks descargaMasiva for
 * the package bytes and has the zip service save them as <folder>/<id>.zip. It skips the request
 * when that file already exists. descomprimirZIP then hands the file to the zip service for
 * extraction into a per-package temp folder. The zip service is shared by every file method and
 * also lists extracted files and their metadata, while status and folio questions go to the
 * verification service.
 */
using Common.src.IO.FileStream.ZIP.Contratos.Async;
using Common.src.Model;
using Common.src.Model.Configuraciones;
using Common.src.Model.Metadata.Common.src.Entidades.Metadatos;
using Negocio.src.Contratos.ZIP;
using Negocio.src.Servicio.ZIP;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using WSDescargaMasivaSAT.src;
using WSDescargaMasivaSAT.src.Impl;
using WSDescargaMasivaSAT.src.Impl.Contractos;
using WSDescargaMasivaSAT.src.Impl.Contractos.SAT;
using WSDescargaMasivaSAT.src.Impl.Meta;

namespace Negocio.src.Servicio.WS_SAT
{
    public class DescargaService: IDescargaService
    {
        private readonly IDescargaMasivaSAT _descargaImp;
        private readonly Parametros _parametros;
        private IAutenticarService _token;
        private ISolicitudService _solicitud;
        private IVerificarService _verificar;
        private string _uuid;
        /// <summary>
        /// Holds the last package response from descargaMasiva, and is overwritten by each download
        /// that finds no local file.
        /// </summary>
        private WSDescargaMasivaSAT.src.Impl.Contractos.IDescargaMasiva descargaMasiva;
        private List<string> _paquetes = new List<string>();
        private List<FoliosZIP> _zip;
        /// <summary>
        /// Zip service used by every file operation; it is built from the Storage paths when none
        /// is injected.
        /// </summary>
        private IZipSATService _service;
        //Parametros es un objeto de tipo Parametros de la libreria de WSDescargaMasivaSAT.src que tiene un constructor para generar las apctiones paara la descarga
        //ISolicitudService contrato para la Solicitud.Normal,Metada y CFDI
        //Solicitud contrato de la solicitud
        //UUID la solicitud UUID que se obtiene de una busqueda
        //IZipSAT nullable 
        public DescargaService(IDescargaMasivaSAT descargaImp, Parametros parametros, IAutenticarService token, ISolicitudService solicitud, IVerificarService verificar, IZipSATService service = null)
        {
            _descargaImp = descargaImp;
            _parametros = parametros;
            _token = token;
            _solicitud = solicitud;
            _verificar = verificar;
            // A null parametros or Configuracion makes every path null, but Storage itself is read
            // without a null check.
            _service = service ?? new ZipSATService(parametros?.Configuracion?.Storage.PathXMLs,parametros?.Configuracion?.Storage.PathZIP, parametros?.Configuracion?.Storage.PathTemp);
        }


        public DescargaService(IDescargaMasivaSAT descargaImp, Parametros parametros, IAutenticarService token, string uuid, IVerificarService verificar, IZipSATService service = null)
        {
            _descargaImp = descargaImp;
            _parametros = parametros;
            _token = token;
            _uuid = uuid;
            _verificar = verificar;
            _service = service ?? new ZipSATService(parametros?.Configuracion?.Storage.PathXMLs, parametros?.Configuracion?.Storage.PathZIP, parametros?.Configuracion?.Storage.PathTemp);
        }

        /// <summary>
        /// Only the zip service is set here, so methods that need the web service, the parameters
        /// or the verifier cannot work from this instance; decompression and listing of stored
        /// files still can.
        /// </summary>
        public DescargaService(Configuracion configuracion,IZipSATService service = null)
        {
            _service = service ?? new ZipSATService(configuracion?.Storage.PathXMLs, configuracion?.Storage.PathZIP, configuracion?.Storage.PathTemp);
        }

        //metodo para descargar masivamente 
        //URL ZIP es la ruta del folder donde se descargará los Zips
        //Id PAquete Es el ID del paquete a descargar
        public void descargarAndDescomprimirZIP(string pathZIP, string idPaquete)
        {
            string PathzipWS = "";
            // Example: pathZIP "zips" and idPaquete "ABC" give "zips/ABC.zip", which is both the
            // download target and the file that is extracted.
            PathzipWS = Path.Combine(pathZIP, idPaquete + ".zip");
            descargarZIP(PathzipWS, idPaquete);
            PathzipWS = Path.Combine(pathZIP, idPaquete + ".zip");
            descomprimirZIP(PathzipWS, idPaquete);
        }


        public async Task descargarAndDescomprimirZIPAsync(string pathZIP, string idPaquete)
        {
            string PathzipWS = "";
            PathzipWS = Path.Combine(pathZIP, idPaquete + ".zip");
            await descargarZIPAsync(PathzipWS, idPaquete);
            PathzipWS = Path.Combine(pathZIP, idPaquete + ".zip");
            // The request type is passed on, so with ZipSATService a Metadata request extracts
            // *.txt and any other extracts *.xml; the synchronous version passes none, so with
            // ZipSATService it always extracts *.xml.
            await descomprimirZIPAsync(PathzipWS, idPaquete,_parametros.TipoSolicitud.ToString());
        }

        #region Metodos Publicos

        // Descargar archivo Zip en base64 
        public void descargarZIP(string PathzipWS, string idPaquete)
        {

            string pathZIP = "";
            FoliosZIP folios = new FoliosZIP();
            // Replaces the injected token service with a fresh AutenticarService, so getToken
            // below authenticates again on each download.
            _token = new AutenticarService(_descargaImp, _parametros);
            // Any path that contains ".zip" anywhere is used as the file itself; otherwise it is
            // treated as a folder and <idPaquete>.zip is appended.
            if (!PathzipWS.Contains(".zip"))
            {
                pathZIP = Path.Combine(PathzipWS, idPaquete + ".zip");
            }
            else
            {
                pathZIP = PathzipWS;
            }
            // An existing file means the package was already fetched, so a rerun skips both
            // authentication and download.
            if (!File.Exists(pathZIP))
            {
                descargaMasiva = _descargaImp.descargaMasiva(_parametros, _token.getToken(), idPaquete, _parametros.RFCSolicitane.getValor());
                // When the response carries no package bytes, nothing is handed to the zip service
                // and the method returns normally.
                if (descargaMasiva.getIdPaqueteFromBase64String() != null)
                {
                    _service.dowloaderZIPBase64(pathZIP, descargaMasiva.getIdPaqueteFromBase64String());
                }
            }
        }

        public async Task descargarZIPAsync(string PathzipWS, string idPaquete)
        {

            string pathZIP = "";
            FoliosZIP folios = new FoliosZIP();
            _token = new AutenticarService(_descargaImp, _parametros);
            if (!PathzipWS.Contains(".zip"))
            {
                pathZIP = Path.Combine(PathzipWS, idPaquete + ".zip");
            }
            else
            {
                pathZIP = PathzipWS;
            }

            if (!File.Exists(pathZIP))
            {
                // Same steps as descargarZIP, but the token is still fetched synchronously before
                // the asynchronous request.
                descargaMasiva = await _descargaImp.descargaMasivaAsync(_parametros, _token.getToken(), idPaquete, _parametros.RFCSolicitane.getValor());
                if (descargaMasiva.getIdPaqueteFromBase64String() != null)
                {
                    await _service.dowloaderZIPBase64Async(pathZIP, descargaMasiva.getIdPaqueteFromBase64String());
                }
            }
        }

        public void descomprimirZIP(string URL_ZIP, string IdPaquete)
        {
            _service.descomprimir(URL_ZIP, IdPaquete);
        }


        public async Task descomprimirZIPAsync(string URL_ZIP, string IdPaquete, string tipoSolicitud = null)
        {
            await _service.descomprimirAsync(URL_ZIP, IdPaquete, tipoSolicitud);
        }

        public bool isTerminada()
        {
            // With VerificarService, verificar or verificarAsync must have run first, because the
            // status is read from its stored result.
            return _verificar.isTerminada();
        }

        public List<string> getAllDirFiles()
        {
            return _service.getAllDirFiles();
        }

        public List<MetadataFIEL> getAllMetadata()
        {
            return _service.getAllMetadata();
        }


        //Para saber cuantos archivos hay 
        public int count()
        {
            // Lists the files again through the zip service on every call instead of caching a
            // count.
            return _service.getAllDirFiles().Count;
        }

        /// <summary>Packages of the verified request; a service built from the settings alone (stored packages processed again) has none.</summary>
        public List<string> getFolios()
        {
            return _verificar?.getListaFolios();
        }

        #endregion

    }
}
