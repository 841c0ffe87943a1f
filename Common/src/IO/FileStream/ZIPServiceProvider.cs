/*
 * Downloads archive packages and turns their contents into stored files or metadata. A package
 * comes from a URL, optionally with an Authorization header or a proxy, or from bytes already in
 * memory. URL failures are rethrown, while failures writing in-memory bytes are only logged.
 * decompress extracts into an emptied folder, stores each matching file through an
 * FSFileManagerServiceProvider rooted at _pathXMLDir, collects the URIs for getAllDirFiles, and
 * deletes the folder. The async "*.txt" path fills metadata for getAllMetdadta instead.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Threading.Tasks;
using SharpCompress.Common;
using System.Net.Http;
using static System.Environment;
using System.Collections.Generic;
using Common.src.Model.Metadata.Common.src.Entidades.Metadatos;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Utilerias;
using Common.src.Contractos.AccesoDatos.CSV.READ;
using SharpCompress.Readers;
using System.Linq;
using AccesoDatosCSV;
using Common.src.IO.FileStream;
using Common.src.IO.FileStream.ZIP;
using Common.src.IO.FileStream.ZIP.Contratos;
using Common.src.IO.FileStream.ZIP.Contratos.Async;

namespace Common.src.IO.FileStream
{
    public class ZIPServiceProvider : IZIPServiceProvider, IZIPCompressProvider, IZIPServiceDescompProvider, IZIPDescompProviderAsync, IDisposable
    {

        /// <summary>
        /// Archive opened by openZipFile. It stays open, holding the file, until Dispose releases
        /// it.
        /// </summary>
        private ZipArchive zip;
        /// <summary>
        /// A new instance is created at the start of each extractAllDirsFiles call, rooted at
        /// _pathXMLDir.
        /// </summary>
        private FileManagerService _FSFileManagerServiceProvider = null;
        /// <summary>
        /// URIs returned for each stored file. The list is created once in the constructor and only
        /// ever added to, so it grows across decompress calls.
        /// </summary>
        private List<string> _listPathXML = null;
        /// <summary>
        /// Replaced with a new list each time the async "*.txt" branch runs, and stays empty until
        /// then.
        /// </summary>
        private List<MetadataFIEL> _listaMetadata = null;
        /// <summary>
        /// I/O services. The constructor puts concrete implementations in place of null arguments.
        /// </summary>
        private readonly IFileService _fileService;
        private readonly IDirectoryService _directoryService;
        private readonly IPathService _pathService;


        public enum TipoCompress
        {
            COPY,
            MOVE
        }

        /// <summary>
        /// Root folder passed to FSFileManagerServiceProvider and the source folder for compress.
        /// Only the constructor sets it.
        /// </summary>
        private String _pathXMLDir = null;
        private bool _isTerminado = false;
        /// <summary>
        /// Holds the latest progress message written by the extraction loops.
        /// </summary>
        private string mensaje = "";


        /// <summary>
        /// pathXMLDir is stored as given, with no checks.
        /// </summary>
        public ZIPServiceProvider(String pathXMLDir,
             IFileService fileService = null,
            IDirectoryService directoryService = null,
            IPathService pathService = null
            )
        {
            this._pathXMLDir = pathXMLDir;
            this._listPathXML = new List<string>();
            this._listaMetadata = new List<MetadataFIEL>();
            this._fileService = fileService ?? new FileService();
            this._directoryService = directoryService ?? new DirectoryService();
            this._pathService = pathService ?? new PathService();
        }

        /// <summary>
        /// Realiza la descompresion de los archivos del zip suministrado
        /// </summary>
        /// <param name="zipFilePath"></param>
        /// <param name="unZipDir"></param>
        public void decompress(string zipFilePath, string unZipDir, string searchPattern = "*.xml")
        {

            // Only an empty path is rejected. A null path does not equal string.Empty and goes on
            // to the existence check.
            if (zipFilePath == string.Empty)
            {
                throw new Exception("");
            }

            if (!_fileService.Exists(zipFilePath))
            {
                LoggerService.LogError("ZIP no encontrado en la carpeta: " + zipFilePath, TipoLog.LOG_INFO);
                throw new FileNotFoundException("ZIP no encontrado en la carpeta: " + zipFilePath);
            }

            if (!_directoryService.Exists(unZipDir)) _directoryService.CreateDirectory(unZipDir);

            // The order is extract, store, then delete. The files must still be in unZipDir while
            // extractAllDirsFiles stores them, and the directory is gone when this method returns.
            // Extraction failures are logged inside ExtractZipToDirectory, and its false result
            // makes this method throw.
            if (!this.ExtractZipToDirectory(zipFilePath, unZipDir))
            {
                // The original error was already logged by ExtractZipToDirectory. This exception
                // names only the archive path.
                throw new Exception("Failed to extract zip to directory. | " + zipFilePath);
            }
            this.extractAllDirsFiles(unZipDir, searchPattern);
            this.deleteAllFileDirectory(unZipDir); // Eliminamos toda la informacion de la corpeta


        }

        public async Task decompressAsync(string zipFilePath, string unZipDir, string searchPattern = "*.xml")
        {

            // Same validation as decompress: an empty path throws with an empty message, and a
            // missing archive is logged and raises FileNotFoundException.
            if (zipFilePath == string.Empty)
            {
                throw new Exception("");
            }

            if (!_fileService.Exists(zipFilePath))
            {
                LoggerService.LogError("ZIP no encontrado en la carpeta: " + zipFilePath, TipoLog.LOG_INFO);
                throw new FileNotFoundException("ZIP no encontrado en la carpeta: " + zipFilePath);
            }

            if (!_directoryService.Exists(unZipDir)) _directoryService.CreateDirectory(unZipDir);

            // The order is extract, store, delete, and each step is awaited before the next
            // begins. This keeps the folder from being deleted while files are still being stored.
            if (!await this.ExtractZipToDirectoryAsync(zipFilePath, unZipDir))
            {
                throw new Exception("Failed to extract zip to directory. | " + zipFilePath);
            }
            await this.extractAllDirsFilesAsync(unZipDir, searchPattern);
            // The final cleanup runs synchronously and blocks the calling thread while the folder
            // is deleted.
            this.deleteAllFileDirectory(unZipDir); // Eliminamos toda la informacion de la corpeta

        }

        private bool ExtractZipToDirectory(string zipFilename, string extractionDirectory)
        {

            bool result = false;

            try
            {

                // The directory that decompress just created is deleted here too and made again
                // empty (the reader extracts only into an existing folder), so entries from an
                // earlier run never mix with this archive's.
                this.deleteAllFileDirectory(extractionDirectory);
                _directoryService.CreateDirectory(extractionDirectory);

                if (_fileService.Exists(zipFilename))
                {
                    // This is a substring test on the full path, so "pkg.zip.part" takes this
                    // branch. A name without either text goes to ZipFile, which reads only ZIP.
                    if (zipFilename.Contains(".rar") || zipFilename.Contains(".zip"))
                    {
                        using (Stream stream = File.OpenRead(zipFilename))
                        {

                            IReader reader = ReaderFactory.Open(stream);

                            // ExtractFullPath keeps each entry's folders, and Overwrite replaces a
                            // file that already has the same relative path.
                            reader.WriteAllToDirectory(extractionDirectory, new ExtractionOptions()
                            {
                                ExtractFullPath = true,
                                Overwrite = true
                                
                                
                            });
                        }
                    }

                    else
                    {
                        // This ExtractToDirectory overload throws if a target file already exists,
                        // which the freshly emptied folder avoids.
                        using (ZipArchive zipArchive = ZipFile.Open(zipFilename, ZipArchiveMode.Read))
                        {
                            zipArchive.ExtractToDirectory(extractionDirectory);
                        }
                    }
                    
                }

                // This is also reached when the archive no longer exists, so true can mean nothing
                // was extracted.
                result = true;

            }

            catch (Exception e)
            {
                // Any failure, including the delete or re-create above, ends here and makes the
                // method return false.
                LoggerService.LogError("Failed to extract zip to directory. | " + e.Message, TipoLog.LOG_INFO);
            }

            return result;

        }

        private async Task<bool> ExtractZipToDirectoryAsync(string zipFilename, string extractionDirectory)
        {
            bool result = false;
            try
            {

                // The async delete is awaited, then the folder is created again synchronously
                // before extraction.
                await this.deleteAllFileDirectoryAsync(extractionDirectory);
                _directoryService.CreateDirectory(extractionDirectory);

                if (_fileService.Exists(zipFilename))
                {
                    if (zipFilename.Contains(".rar") || zipFilename.Contains(".zip"))
                    {
                        using (Stream stream = File.OpenRead(zipFilename))
                        {

                            IReader reader = ReaderFactory.Open(stream);
                            // Task.Run moves the blocking extraction onto a thread-pool thread.
                            // Awaiting it inside the using keeps the stream open until that work
                            // has finished.
                            await Task
                                .Run(() => {
                                reader.WriteAllToDirectory(extractionDirectory, new ExtractionOptions()
                                {
                                    ExtractFullPath = true,
                                    Overwrite = true
                                });
                            });
                        }
                    }
                    else
                    {
                        using (ZipArchive zipArchive = ZipFile.Open(zipFilename, ZipArchiveMode.Read))
                        {
                            // The await inside the using keeps zipArchive undisposed until the
                            // background extraction completes.
                            await Task
                                .Run(() => { 
                                    zipArchive
                                        .ExtractToDirectory(extractionDirectory);
                                });
                        }
                    }
                }

                result = true;

            }

            catch (Exception e)
            {
                LoggerService.LogError("Failed to extract zip to directory. | " + e.Message, TipoLog.LOG_INFO);
            }

            return result;
        }

        public void extractAllDirsFiles(string unZipDir, string searchPattern = "*.xml")
        {
            _FSFileManagerServiceProvider = new FSFileManagerServiceProvider(_pathXMLDir);


            // AllDirectories also searches subfolders, so with "*.xml" an entry extracted to
            // "a/b/c.xml" is found.
            string[] fileDdirectories = _directoryService.GetFiles(unZipDir, searchPattern, System.IO.SearchOption.AllDirectories);

            int count = 1;

            foreach (string file in fileDdirectories)
            {

                // Each file has its own try, so one failure is logged and skipped and the
                // remaining files are still stored.
                try
                {

                    string nombreArchivo = _pathService.GetFileName(file);
                    string pathXML = file;
                    // The returned URI goes into _listPathXML, not the extracted path, because the
                    // extraction folder is deleted afterwards.
                    string uriXML = _FSFileManagerServiceProvider.storeFile(nombreArchivo, pathXML, true);

                    // count only goes up after a file is stored. With 3 files where the second
                    // fails, the messages are "1 - 3" and then "2 - 3".
                    mensaje = "Descompriendo ZIP:" + NewLine + "total: " + count.ToString() + " - " + fileDdirectories.Length.ToString();

                    LoggerService.LogDebug(mensaje, TipoLog.LOG_INFO);
                    this._listPathXML.Add(uriXML);
                    count++;

                }
                catch (Exception e)
                {
                    LoggerService.LogError("Failed to extract zip to directory. | " + e.Message, TipoLog.LOG_INFO);
                }

            }

        }

        public async Task extractAllDirsFilesAsync(string unZipDir, string searchPattern = "*.xml")
        {
            _FSFileManagerServiceProvider = new FSFileManagerServiceProvider(_pathXMLDir);

            string[] fileDdirectories = await _directoryService.GetFilesAsync(unZipDir, searchPattern, System.IO.SearchOption.AllDirectories);

            int count = 1;

            // This is an exact string comparison, so a pattern such as "*.TXT" takes the per-file
            // branch below.
            if (searchPattern == "*.txt")
            {

                // Path.GetFileName on a folder path returns its last segment. unZipDir "...\ABC"
                // gives "...\ABC\ABC.txt", so the text file must be named after its folder.
                string filename = Path.GetFileName(unZipDir); // Obtenemos el nombre del archivo
                string extension = ".txt"; // Definimos la extension del archivo .txt
                string path = Path.Combine(unZipDir, filename + extension); // Obtenemos la ruta absoluta del archivo con su extension
                // The path returned by the sanitizer, not the original .txt, is the file that is
                // read below.
                string pathCsvBueno = await SanitizarCSVUtil.sanitizarCSV(path); // Convertimos el txt en un archivo CSV para poder ser leido

                // Waits five seconds before the converted file is read.
                await Task.Delay(5000);

                IConfiguracionReaderMetadataTXT metadataTXT = new ConfiguracionReaderMetadataTXT();
                // The new list replaces any metadata from an earlier call.
                this._listaMetadata = metadataTXT.readCSV(pathCsvBueno).ToList(); // Obtenemos los datos del archivo CSV a una lista de metadatos

                count = this._listaMetadata.Count();

            }
            else
            {

                // Same per-file storing as extractAllDirsFiles, except that each store is awaited,
                // so files are stored one at a time in the order found.
                foreach (string file in fileDdirectories)
                {

                    try
                    {

                        string nombreArchivo = _pathService.GetFileName(file);
                        string pathXML = file;
                        string uriXML = await _FSFileManagerServiceProvider.storeFileAsync(nombreArchivo, pathXML, true);

                        mensaje = "Descompriendo ZIP:" + NewLine + "total: " + count.ToString() + " - " + fileDdirectories.Length.ToString();

                        LoggerService.LogDebug(mensaje, TipoLog.LOG_INFO);
                        this._listPathXML.Add(uriXML);
                        count += 1;


                    }
                    catch (Exception e)
                    {
                        LoggerService.LogError("Failed to extract zip to directory. | " + e.Message, TipoLog.LOG_INFO);
                    }


                }

            }

        }



        /*
		 Ingresamos la URI donde se descargara el ZIP **/
        public void dowloaderZipFile(string uri, string filename)
        {

            try
            {

                // This runs inside the try, so a failure to delete is rethrown as a download
                // failure too.
                _fileService.DeleteFile(filename); // Eliminamos el archivo del anterior proceso


                // Debemos de validar la existencia de internet ANTES de entrar al processo de descarga
                LoggerService.LogDebug("Se inicio la descargar del ZIP, esto puede tardar unos minutos...", TipoLog.LOG_INFO);
                // The connection check comes after the delete, so the earlier file is removed even
                // when the download never starts.
                VerificarConexion.IsConexionThrowNullConnection();
                using (WebClient client = new WebClient())
                {
                    client.Headers.Add(HttpRequestHeader.ContentType, "application/zip");
                    // new Uri throws on a malformed string, and that error is wrapped by the catch
                    // like any download error.
                    client.DownloadFile(new Uri(uri), filename);
                }
            }
            catch (Exception exWeb)
            {
                // Only the original message survives: the inner exception and its stack trace are
                // not attached. The uri is included in the text.
                throw new Exception("Failed to DownloadFile zip to directory. |" + uri + "| " + exWeb.Message);
            }

        }

        /*
		 Ingresamos la URI donde se descargara el ZIP **/
        public void dowloaderZipFileToken(string uri, string filename, string token)
        {

            try
            {

                _fileService.DeleteFile(filename); // Eliminamos el archivo del anterior proceso


                // Debemos de validar la existencia de internet ANTES de entrar al processo de descarga
                LoggerService.LogDebug("Se inicio la descargar del ZIP, esto puede tardar unos minutos...", TipoLog.LOG_INFO);
                VerificarConexion.IsConexionThrowNullConnection();
                using (WebClient client = new WebClient())
                {
                    client.Headers.Add(HttpRequestHeader.ContentType, "application/zip");
                    // A null token sends an empty Authorization header. The value is sent exactly
                    // as given, with no scheme added.
                    client.Headers.Add(HttpRequestHeader.Authorization, token ?? "");
                    client.DownloadFile(new Uri(uri), filename);
                }
            }
            catch (Exception exWeb)
            {
                throw new Exception("Failed to DownloadFile zip to directory. |" + uri + "| " + exWeb.Message);
            }

        }

        public async Task dowloaderZipFileAsync(string uri, string filename)
        {

            try
            {

                // The old file's removal is awaited before logging and the connection check.
                await _fileService.DeleteFileAsync(filename); // Eliminamos el archivo del anterior proceso


                // Debemos de validar la existencia de internet ANTES de entrar al processo de descarga
                LoggerService.LogDebug("Se inicio la descargar del ZIP, esto puede tardar unos minutos...", TipoLog.LOG_INFO);
                VerificarConexion.IsConexionThrowNullConnection();
                using (WebClient client = new WebClient())
                {
                    client.Headers.Add(HttpRequestHeader.ContentType, "application/zip");
                    // The download is awaited inside the using, so the client is not disposed
                    // while the transfer is still running.
                    await client.DownloadFileTaskAsync(new Uri(uri), filename);
                }
            }
            catch (Exception exWeb)
            {
                throw new Exception("Failed to DownloadFile zip to directory. |" + uri + "| " + exWeb.Message);
            }

        }


        public async Task dowloaderZipFileTokenAsync(string uri, string filename, string token)
        {

            try
            {

                await _fileService.DeleteFileAsync(filename); // Eliminamos el archivo del anterior proceso


                // Debemos de validar la existencia de internet ANTES de entrar al processo de descarga
                LoggerService.LogDebug("Se inicio la descargar del ZIP, esto puede tardar unos minutos...", TipoLog.LOG_INFO);
                VerificarConexion.IsConexionThrowNullConnection();
                using (WebClient client = new WebClient())
                {
                    client.Headers.Add(HttpRequestHeader.ContentType, "application/zip");
                    // A null token becomes an empty Authorization header, sent exactly as given.
                    client.Headers.Add(HttpRequestHeader.Authorization, token ?? "");
                    await client.DownloadFileTaskAsync(new Uri(uri), filename);
                }
            }
            catch (Exception exWeb)
            {
                throw new Exception("Failed to DownloadFile zip to directory. |" + uri + "| " + exWeb.Message);
            }

        }

        /*
		 Ingresamos la URI donde se descargara el ZIP **/
        public void dowloaderZipFileProxy(string uri, string filename, string host, int port)
        {

            try
            {

                _fileService.DeleteFile(filename); // Eliminamos el archivo del anterior proceso


                // Debemos de validar la existencia de internet ANTES de entrar al processo de descarga
                LoggerService.LogDebug("Se inicio la descargar del ZIP, esto puede tardar unos minutos...", TipoLog.LOG_INFO);
                VerificarConexion.IsConexionThrowNullConnection();
                using (WebClient client = new WebClient())
                {
                    
                    client.Headers.Add(HttpRequestHeader.ContentType, "application/zip");
                    // Requests go through the proxy built by getProxy from host and port.
                    client.Proxy = this.getProxy(host, port);
                    client.DownloadFile(new Uri(uri), filename);
                                    
                }
            }
            catch (Exception exWeb)
            {
                throw new Exception("Failed to DownloadFile zip to directory. | " + uri + "| " + exWeb.Message);
            }

        }

        /*
		 Ingresamos la URI donde se descargara el ZIP **/
        public void dowloaderZipFileProxyToken(string uri, string filename, string host, int port, string token)
        {

            try
            {

                _fileService.DeleteFile(filename); // Eliminamos el archivo del anterior proceso


                // Debemos de validar la existencia de internet ANTES de entrar al processo de descarga
                LoggerService.LogDebug("Se inicio la descargar del ZIP, esto puede tardar unos minutos...", TipoLog.LOG_INFO);
                VerificarConexion.IsConexionThrowNullConnection();
                using (WebClient client = new WebClient())
                {

                    client.Headers.Add(HttpRequestHeader.ContentType, "application/zip");
                    client.Headers.Add(HttpRequestHeader.Authorization, token ?? "");
                    // The proxy and the Authorization header are both set before the download
                    // starts.
                    client.Proxy = this.getProxy(host, port);
                    client.DownloadFile(new Uri(uri), filename);

                }
            }
            catch (Exception exWeb)
            {
                throw new Exception("Failed to DownloadFile zip to directory. | " + uri + "| " + exWeb.Message);
            }

        }

        public async Task dowloaderZipFileProxyAsync(string uri, string filename, string host, int port)
        {

            try
            {

                await _fileService.DeleteFileAsync(filename); // Eliminamos el archivo del anterior proceso


                // Debemos de validar la existencia de internet ANTES de entrar al processo de descarga
                LoggerService.LogDebug("Se inicio la descargar del ZIP, esto puede tardar unos minutos...", TipoLog.LOG_INFO);
                VerificarConexion.IsConexionThrowNullConnection();
                using (WebClient client = new WebClient())
                {

                    client.Headers.Add(HttpRequestHeader.ContentType, "application/zip");
                    client.Proxy = this.getProxy(host, port);
                    // Awaited inside the using, so the client and its proxy settings live until
                    // the file is written.
                    await client.DownloadFileTaskAsync(new Uri(uri), filename);

                }
            }
            catch (Exception exWeb)
            {
                throw new Exception("Failed to DownloadFile zip to directory. | " + uri + "| " + exWeb.Message);
            }

        }

        public async Task dowloaderZipFileProxyTokenAsync(string uri, string filename, string host, int port, string token)
        {

            try
            {

                await _fileService.DeleteFileAsync(filename); // Eliminamos el archivo del anterior proceso


                // Debemos de validar la existencia de internet ANTES de entrar al processo de descarga
                LoggerService.LogDebug("Se inicio la descargar del ZIP, esto puede tardar unos minutos...", TipoLog.LOG_INFO);
                VerificarConexion.IsConexionThrowNullConnection();
                using (WebClient client = new WebClient())
                {

                    client.Headers.Add(HttpRequestHeader.ContentType, "application/zip");
                    client.Headers.Add(HttpRequestHeader.Authorization, token ?? "");
                    // Combines the token header and the proxy of the methods above, with the
                    // download awaited.
                    client.Proxy = this.getProxy(host, port);
                    await client.DownloadFileTaskAsync(new Uri(uri), filename);

                }
            }
            catch (Exception exWeb)
            {
                throw new Exception("Failed to DownloadFile zip to directory. | " + uri + "| " + exWeb.Message);
            }

        }


        /*
		 Metodo que asigna el proxy desde la URI del proxy en la red **/
        private IWebProxy getProxy(string host, int port)
        {
            IWebProxy proxy = new System.Net.WebProxy(host, port);

            return proxy;
        }

        /// <summary>
        /// The package is already in memory, so writing it needs no proxy.
        /// </summary>
        public void dowloaderZipFileBase64Proxy(string uri, byte[] paqueteFromBase64String, string host, int port)
        {
            // host and port are never used. As in dowloaderZipFileBase64, errors are logged rather
            // than thrown.
            dowloaderZipFileBase64(uri, paqueteFromBase64String);
        }

        /// <summary>
        /// Packs the XML folder this provider works on into a ZIP file beside it.
        /// </summary>
        public void compress()
        {
            // Trailing separators are trimmed, so "C:\out\xml\" produces "C:\out\xml.zip" beside
            // the folder. CreateFromDirectory throws if that zip already exists.
            ZipFile.CreateFromDirectory(_pathXMLDir, _pathXMLDir.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + ".zip");
        }

        /* DownLoad Con Base 64 */
        public void dowloaderZipFileBase64(string uri, byte[] paqueteFromBase64String)
        {

            try
            {
                
                LoggerService.LogDebug("Se inicio la descargar del ZIP, esto puede tardar unos minutos...", TipoLog.LOG_INFO);
                VerificarConexion.IsConexionThrowNullConnection();

                // uri is used as the destination file path, and the byte count is passed as the
                // second argument to _fileService.Create.
                System.IO.FileStream fs = _fileService.Create(uri, paqueteFromBase64String.Length);
                fs.Write(paqueteFromBase64String, 0, paqueteFromBase64String.Length);
                fs.Close();
            }
            catch (Exception web)
            {
                // Unlike the URL downloads, failures here are logged and swallowed, so callers get
                // no exception.
                LoggerService.LogError("Failed to DownloadFile zip to directory. | " + web.Message, TipoLog.LOG_INFO);
            }

        }

        /* DownLoad Con Base 64 */
        public async Task dowloaderZipFileBase64Async(string uri, byte[] paqueteFromBase64String)
        {

            try
            {

                LoggerService.LogDebug("Se inicio la descargar del ZIP, esto puede tardar unos minutos...", TipoLog.LOG_INFO);
                VerificarConexion.IsConexionThrowNullConnection();

                System.IO.FileStream fs = _fileService.Create(uri, paqueteFromBase64String.Length);
                // The write is awaited before the stream is closed, so Close never cuts it short.
                await fs.WriteAsync(paqueteFromBase64String, 0, paqueteFromBase64String.Length);
                fs.Close();
            }
            catch (Exception web)
            {
                // Failures are logged only, matching the synchronous version.
                LoggerService.LogError("Failed to DownloadFile zip to directory. | " + web.Message, TipoLog.LOG_INFO);
            }

        }

        public List<string> getAllDirFiles()
        {
            // Returns the live list, not a copy, so changes by the caller show up in later calls.
            return this._listPathXML;
        }


        public List<MetadataFIEL> getAllMetdadta()
        {
            // Empty until the async "*.txt" branch has run, and replaced on each such run.
            return this._listaMetadata;
        }

        public void deleteAllFileDirectory(string extractionDirectory)
        {
            // The delete is recursive and removes all files and subfolders.
            _directoryService.Delete(extractionDirectory, true);
            LoggerService.LogDebug("Eliminando direcotrio del path: " + extractionDirectory, TipoLog.LOG_INFO);
        }

        public async Task deleteAllFileDirectoryAsync(string extractionDirectory)
        {
            // The async delete is awaited before the log entry is written.
            await _directoryService.DeleteAsync(extractionDirectory, true);
            LoggerService.LogDebug("Eliminando direcotrio del path: " + extractionDirectory, TipoLog.LOG_INFO);
        }


        public void openZipFile(string url)
        {

            // Goes through _fileService, so a missing file is logged and raises
            // FileNotFoundException before anything is opened.
            if (!_fileService.Exists(url))
            {
                LoggerService.LogError("ZIP no encontrado", TipoLog.LOG_INFO);
                throw new FileNotFoundException("ZIP no encontrado");
            }

            // The archive stays open in zip, holding the file, until Dispose is called.
            zip = ZipFile.Open(url, ZipArchiveMode.Read);
        }

        public void Dispose()
        {

            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Setting zip to null means a second Dispose call does nothing.
                if (zip != null)
                {
                    zip.Dispose();
                    zip = null;
                }
            }
        }

        public bool isTerminado()
        {
            return this._isTerminado;
        }
    }
}
