/*
 * Declares directory work as instance members, so callers can be handed any implementation. It
 * covers creating, deleting, moving and checking directories, reading the working directory or a
 * parent, and listing subdirectories or files. Each listing comes in overloads that add a search
 * pattern and then a SearchOption. The three-argument listings and the recursive delete also have
 * Task-returning forms.
 */
using System.IO;
using System.Threading.Tasks;

namespace Common.src.IO
{
    /// <summary>
    /// Directory operations behind DirectoryService (swappable in tests and callers).
    /// </summary>
    public interface IDirectoryService
    {
        void CreateDirectory(string directory);
        void CreateDirectoryConPermisos(string directory);
        void DeleteDirectory(string directory);
        bool Exists(string directory);
        string GetCurrentDirectory();
        string[] GetDirectories(string directory);
        string[] GetDirectories(string directory, string searchPattern);
        /// <summary>
        /// SearchOption chooses between searching the top directory only and searching all
        /// subdirectories.
        /// </summary>
        string[] GetDirectories(string directory, string searchPattern, SearchOption options);
        Task<string[]> GetDirectoriesAsync(string directory, string searchPattern, SearchOption options);
        string[] GetFiles(string directory);
        string[] GetFiles(string directory, string searchPattern);
        string[] GetFiles(string directory, string searchPattern, SearchOption options);
        Task<string[]> GetFilesAsync(string directory, string searchPattern, SearchOption options);
        DirectoryInfo GetParent(string directory);
        void Move(string directory, string destination);
        void Delete(string directory);
        void Delete(string directory, bool recursive);
        Task DeleteAsync(string directory, bool recursive);
    }
}
