/*
 * Exposes the static System.IO.File methods as instance members behind IFileService, so file
 * access can go through the interface. Most members pass their arguments straight through and let
 * the library's exceptions reach the caller. The copying, moving and deleting members without an
 * overwrite flag behave differently: they check that the source exists and do nothing when it does
 * not. They also log any exception instead of throwing it, so the caller gets no signal that the
 * operation failed. No state is kept between calls.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Security.AccessControl;
using Common.Loggin;
using Common.src.Enum;

namespace Common.src.IO
{
    public class FileService : IFileService
    {
        public DateTime GetCreationTime(string path)
        {
            return File.GetCreationTime(path);
        }

        public DateTime GetCreationTimeUtc(string path)
        {
            return File.GetCreationTimeUtc(path);
        }

        public DateTime GetLastAccessTime(string path)
        {
            return File.GetLastAccessTime(path);
        }

        public DateTime GetLastAccessTimeUtc(string path)
        {
            return File.GetLastAccessTimeUtc(path);
        }

        public DateTime GetLastWriteTime(string path)
        {
            return File.GetLastWriteTime(path);
        }

        public DateTime GetLastWriteTimeUtc(string path)
        {
            return File.GetLastWriteTimeUtc(path);
        }

        public void AppendAllLines(string file, string[] content)
        {
            // The append methods create the file when it is missing and add to its end otherwise.
            File.AppendAllLines(file, content);
        }

        public void AppendAllText(string file, string content)
        {
            File.AppendAllText(file, content);
        }

        /// <summary>
        /// Without an overwrite flag, File.Copy throws IOException when destination exists. Here
        /// that exception is only logged, so the existing destination stays unchanged and the call
        /// returns normally.
        /// </summary>
        public void CopyFile(string source, string destination)
        {
            try
            {

                if (this.Exists(source))
                {


                    File.Copy(source, destination);

                }
            }
            catch (Exception ex)
            {

                LoggerService.LogError("Archivo no puede copiar al path: " + source +" | "+ ex.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// The copy runs on a thread-pool thread. Its exception surfaces at await, still inside the
        /// try, so it is logged just like in the synchronous version.
        /// </summary>
        public async Task CopyFileAsync(string source, string destination)
        {
            try
            {
                if (this.Exists(source))
                {
                  
                        await Task.Run(() => File.Copy(source, destination));
                    
                }
            }
            catch (Exception ex)
            {

                LoggerService.LogError("Archivo no puede copiar al path: " + source + " | " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        /// <summary>
        /// Unlike the two-argument overload, this one skips the existence check and the logging. A
        /// missing source, or an existing destination when overwrite is false, throws to the
        /// caller.
        /// </summary>
        public void CopyFile(string source, string destination, bool overwrite)
        {
            File.Copy(source, destination, overwrite);
        }

        /// <summary>
        /// A missing file is skipped. Failures such as a locked or read-only file are logged, not
        /// thrown.
        /// </summary>
        public void DeleteFile(string file)
        {
            try
            {
                if (this.Exists(file))
                {
                    
                    File.Delete(file);

                }
            }
            catch (Exception ex)
            {

                LoggerService.LogError("Archivo no puede eliminar del path: " + file + " | " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        public async Task DeleteFileAsync(string file)
        {
            try
            {
                if (this.Exists(file))
                {
                    await Task.Run(() => File.Delete(file));
                }
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Archivo no puede eliminar del path: " + file + " | " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        public bool Exists(string file)
        {
            return File.Exists(file);
        }

        /// <summary>
        /// File.Move throws when destination already exists; that case, like any other failure, is
        /// only logged and the source stays in place.
        /// </summary>
        public void MoveFile(string source, string destination)
        {
            try
            {
                
                    if (this.Exists(source))
                    {
                      
                        File.Move(source, destination);
                       
                    }
                
            }
            catch (Exception ex)
            {

                LoggerService.LogError("Archivo no puede mover al path: " + source + " | " + ex.Message, TipoLog.LOG_INFO);
            }
        }

        public byte[] ReadAllBytes(string file)
        {
            return File.ReadAllBytes(file);
        }

        public string[] ReadAllLines(string file)
        {
            return File.ReadAllLines(file);
        }

        public string ReadAllText(string file)
        {
            return File.ReadAllText(file);
        }

        /// <summary>
        /// The write methods replace any existing content and create the file if it is missing.
        /// </summary>
        public void WriteAllBytes(string file, byte[] content)
        {
            File.WriteAllBytes(file, content);
        }

        public void WriteAllLines(string file, string[] content)
        {
            File.WriteAllLines(file, content);
        }

        public void WriteAllText(string file, string content)
        {
            File.WriteAllText(file, content);
        }

        /// <summary>
        /// Each Create overload truncates any existing file at path and returns an open FileStream
        /// that the caller owns and must dispose.
        /// </summary>
        public System.IO.FileStream Create(string path)
        {
            return File.Create(path);
        }

        public System.IO.FileStream Create(string path, int bufferSize)
        {
            return File.Create(path, bufferSize);
        }

        public System.IO.FileStream Create(string path, int bufferSize, FileOptions options)
        {
            return File.Create(path, bufferSize, options);
        }

        /// <summary>
        /// fileSecurity sets the new file's access rules when it is created.
        /// </summary>
        public System.IO.FileStream Create(string path, int bufferSize, FileOptions options, FileSecurity fileSecurity)
        {
            return File.Create(path, bufferSize, options, fileSecurity);
        }
    }
}
