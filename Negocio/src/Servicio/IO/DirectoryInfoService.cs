/*
 * Provides file-system helpers for clearing a directory's contents, removing a single file, and
 * writing a base64-encoded PDF to disk. guardarPdfAsync decodes the text and hands the bytes to
 * WriteAllBytes, which opens the target through OpenWrite. Delete failures are logged and
 * swallowed, while save failures are logged and rethrown.
 */
using Common.Loggin;
using System;
using System.IO;
using System.Threading.Tasks;

namespace Negocio.src.Servicio.IO
{
    public class DirectoryInfoService
    {
        /// <summary>
        /// Buffer size handed to each FileStream that OpenWrite creates.
        /// </summary>
        private const int BUFFER_SIZE = 0x4096;
        /// <summary>
        /// Empties the directory but keeps the directory itself: top-level files go one by one,
        /// then each subdirectory recursively. Any exception, such as a missing path or a locked
        /// file, stops the remaining deletions and is only logged.
        /// </summary>
        public void delete(string path)
        {
            try
            {
                DirectoryInfo dir = new DirectoryInfo(path);

                foreach (FileInfo file in dir.GetFiles())
                {
                    file.Delete();
                }
                foreach (DirectoryInfo subDirectory in dir.GetDirectories())
                {
                    subDirectory.Delete(true);
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en eliminar los archivos " + path + " | " + ex.Message);
            }
        }

        public void deleteFile(string path)
        {
            try
            {
                 // A missing file is a silent no-op; other errors are logged, not thrown.
                 if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en eliminar el archivo " + path + " | " + ex.Message);
            }
        }

        public async Task<bool> guardarPdfAsync(string pdfBase64, string pathSalida)
        {

          
            var isOk = false;
            try
            {
                // Invalid base64 throws FormatException here, which is logged and rethrown, so the
                // method returns true whenever it returns normally.
                var bytes = Convert.FromBase64String(pdfBase64);
                await WriteAllBytes(pathSalida, bytes);
                LoggerService.LogInfo("Constancia descargada correctamente en esta carpeta: " + pathSalida);
                isOk = true;
            }
            catch (Exception ex)
            {
                LoggerService.LogError(ex.Message);
                throw;
            }

            return isOk;
        }

        public static async Task WriteAllBytes(string path, byte[] bytes)
        {
            if (path == null)
                throw new ArgumentException("path");
            if (bytes == null)
                throw new ArgumentException("bytes");
            using (FileStream fs = OpenWrite(path))
            {
                await fs.WriteAsync(bytes, 0, bytes.Length);
            }
        }

        public static FileStream OpenWrite(string path)
        {
            // FileMode.Create overwrites an existing file, FileShare.None blocks other opens
            // during the write, and the final true requests asynchronous I/O for WriteAsync.
            return new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None, BUFFER_SIZE, true);
        }

        public string Combine(string path1, string path2, string path3)
        {
            // Path.Combine drops earlier parts when a later one is rooted, so an absolute path3
            // becomes the whole result.
            return Path.Combine(path1, path2, path3);
        }
    }
}
