/*
 * Exposes the static System.IO.Directory calls as instance methods behind IDirectoryService, so
 * callers can work with folders through the interface. Each method passes its arguments straight
 * through and lets the library's exceptions reach the caller. CreateDirectoryConPermisos also adds
 * an inheritable full-control rule for every user on Windows. The Async variants run the same
 * blocking calls on the thread pool, and no state is kept between calls.
 */
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System;
using System.Threading.Tasks;

namespace Common.src.IO
{
    public class DirectoryService : IDirectoryService
    {
        public void CreateDirectory(string directory)
        {
            Directory.CreateDirectory(directory);
        }

        /// <summary>
        /// Directory.CreateDirectory does not fail if the folder already exists. On Windows the
        /// method then adds an allow rule for the world SID. ContainerInherit and ObjectInherit
        /// with InheritOnly make that rule apply to subfolders and files created inside, not to the
        /// folder itself.
        /// </summary>
        public void CreateDirectoryConPermisos(string directory) 
        {
           
                SecurityIdentifier usuarios = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                DirectoryInfo carpeta = Directory.CreateDirectory(directory);
                // Access-control lists are Windows-only: elsewhere the folder is used without the rule.
                if (Environment.OSVersion.Platform != PlatformID.Win32NT) return;
                bool resultadoModificacion;
                DirectorySecurity accesoControl = carpeta.GetAccessControl();
                AccessRule regla = new FileSystemAccessRule(usuarios, FileSystemRights.FullControl, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.InheritOnly, AccessControlType.Allow);
                accesoControl.ModifyAccessRule(AccessControlModification.Add, regla, out resultadoModificacion);
                // Until this call writes it back, the added rule exists only in the in-memory
                // DirectorySecurity.
                carpeta.SetAccessControl(accesoControl);
        }

        public void DeleteDirectory(string directory)
        {
            // This delete is not recursive, so a folder that still holds entries makes
            // Directory.Delete throw IOException; Delete(directory) behaves the same way.
            Directory.Delete(directory);
        }

        public bool Exists(string directory)
        {
            return Directory.Exists(directory);
        }

        public string GetCurrentDirectory()
        {
            return Directory.GetCurrentDirectory();
        }

        public string[] GetDirectories(string directory)
        {
            return Directory.GetDirectories(directory);
        }

        public string[] GetDirectories(string directory, string searchPattern)
        {
            return Directory.GetDirectories(directory, searchPattern);
        }

        public string[] GetDirectories(string directory, string searchPattern, SearchOption options)
        {
            return Directory.GetDirectories(directory, searchPattern, options);
        }
        public async Task<string[]> GetDirectoriesAsync(string directory, string searchPattern, SearchOption options)
        {
            // The blocking enumeration runs on a thread-pool thread, and a missing folder surfaces
            // as DirectoryNotFoundException when the task is awaited.
            return await Task.Run(() => Directory.GetDirectories(directory, searchPattern, options));
        }

        public string[] GetFiles(string directory)
        {
            return Directory.GetFiles(directory);
        }

        public string[] GetFiles(string directory, string searchPattern)
        {
            return Directory.GetFiles(directory, searchPattern);
        }

        public string[] GetFiles(string directory, string searchPattern, SearchOption options)
        {
            return Directory.GetFiles(directory, searchPattern, options);
        }

        public async Task<string[]> GetFilesAsync(string directory, string searchPattern, SearchOption options)
        {
            // Because the method is async, this exception is stored in the returned task and
            // raised at await, not at the call.
            if (!Directory.Exists(directory))
                throw new Exception("Ruta no encotrado");

            return await Task.Run(() => Directory.GetFiles(directory, searchPattern, options));
        }

        public DirectoryInfo GetParent(string directory)
        {
            // Directory.GetParent returns null when the path is already a root.
            return Directory.GetParent(directory);
        }

        public void Move(string directory, string destination)
        {
            Directory.Move(directory, destination);
        }

        public void Delete(string directory)
        {
            Directory.Delete(directory);
        }

        public void Delete(string directory, bool recursive)
        {
            Directory.Delete(directory, recursive);
        }

        public async Task DeleteAsync(string directory, bool recursive)
        {
            // With recursive true, all contents are removed; any exception reaches the caller at
            // await.
            await Task.Run(() => Directory.Delete(directory, recursive));
        }
    }
}
