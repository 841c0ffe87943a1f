/*
 * Extracts an archive into a directory that is emptied and recreated first. decompress checks the
 * archive path and makes sure the directory exists before ExtractZipToDirectory runs. Paths
 * containing ".rar" or ".zip" are extracted with SharpCompress, and all others with
 * System.IO.Compression's ZipFile. File and directory checks go through the injected services, but
 * the archive stream is opened with File.OpenRead. Extraction errors are logged and turned into a
 * false result rather than thrown.
 */
using CsvHelper.Configuration;
using Common.Loggin;
using Common.src.Contractos.AccesoDatos.CSV.READ;
using Common.src.Enum;
using Common.src.Utilerias;
using AccesoDatosCSV;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using static System.Environment;
using SharpCompress.Readers;
using SharpCompress.Common;

namespace Common.src.IO.FileStream.ZIP
{
    public class ZIPServiceDescompProvider : IZIPServiceDescompProvider
    {

        private List<string> _listPathXML = null;


        private ZipArchive zip;
        private FileManagerService _FSFileManagerServiceProvider = null;       
        private readonly IFileService _fileService;
        private readonly IDirectoryService _directoryService;
        private readonly IPathService _pathService;


        public enum TipoCompress
        {
            COPY,
            MOVE
        }

        private String _pathXMLDir = null;
        private bool _isTerminado = false;
        private string mensaje = "";


        /// <summary>
        /// A null service argument falls back to the concrete FileService, DirectoryService or
        /// PathService, so callers can pass their own implementations.
        /// </summary>
        public ZIPServiceDescompProvider(
             IFileService fileService = null,
            IDirectoryService directoryService = null,
            IPathService pathService = null
            )
        {
            this._listPathXML = new List<string>();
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

            // Only an empty path is rejected here, with an exception whose message is empty. A
            // null path goes on to the existence check.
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

            // decompress returns normally whether this call returns true or false, so a failed
            // extraction shows up only in the log.
            this.ExtractZipToDirectory(zipFilePath, unZipDir);


        }

        public void deleteAllFileDirectory(string extractionDirectory)
        {
            // The delete is recursive, so every file and subfolder under the path is removed with
            // it.
            _directoryService.Delete(extractionDirectory, true);
            LoggerService.LogDebug("Eliminando direcotrio del path: " + extractionDirectory, TipoLog.LOG_INFO);
        }

        private bool ExtractZipToDirectory(string zipFilename, string extractionDirectory)
        {

            bool result = false;

            try
            {

                // Deletes the directory decompress just ensured and makes it again empty (the
                // reader extracts only into an existing folder), so only this archive's entries
                // end up in it.
                this.deleteAllFileDirectory(extractionDirectory);
                _directoryService.CreateDirectory(extractionDirectory);

                // If the archive has disappeared since decompress checked it, nothing is extracted
                // and result still becomes true.
                if (_fileService.Exists(zipFilename))
                {
                    // This is a substring test on the whole path, so "a.zip.bak" also takes this
                    // branch. ReaderFactory then detects the actual format from the stream
                    // contents.
                    if (zipFilename.Contains(".rar") || zipFilename.Contains(".zip"))
                    {
                        using (Stream stream = System.IO.File.OpenRead(zipFilename))
                        {

                            IReader reader = ReaderFactory.Open(stream);

                            // ExtractFullPath keeps each entry's folder structure under
                            // extractionDirectory. Overwrite replaces a file that already has the
                            // same relative path.
                            reader.WriteAllToDirectory(extractionDirectory, new ExtractionOptions()
                            {
                                ExtractFullPath = true,
                                Overwrite = true


                            });
                        }
                    }

                    else
                    {
                        using (ZipArchive zipArchive = ZipFile.Open(zipFilename, ZipArchiveMode.Read))
                        {
                            zipArchive.ExtractToDirectory(extractionDirectory);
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
    }
}
