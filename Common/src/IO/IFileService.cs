/*
 * Declares file work as instance members. It reads creation, access and write times in local and
 * UTC pairs, and reads, writes or appends whole files as bytes, lines or text. It also copies,
 * moves, deletes and checks files, and creates a FileStream. Copy and delete each also have a
 * Task-returning form.
 */
using System;
using System.IO;
using System.Security.AccessControl;
using System.Threading.Tasks;

namespace Common.src.IO
{
    /// <summary>
    /// File operations behind FileService (swappable in tests and callers).
    /// </summary>
    public interface IFileService
    {
        DateTime GetCreationTime(string path);
        DateTime GetCreationTimeUtc(string path);
        DateTime GetLastAccessTime(string path);
        DateTime GetLastAccessTimeUtc(string path);
        DateTime GetLastWriteTime(string path);
        DateTime GetLastWriteTimeUtc(string path);
        void AppendAllLines(string file, string[] content);
        void AppendAllText(string file, string content);
        void CopyFile(string source, string destination);
        Task CopyFileAsync(string source, string destination);
        /// <summary>
        /// The two-argument CopyFile has no overwrite flag; this overload adds one.
        /// </summary>
        void CopyFile(string source, string destination, bool overwrite);
        void DeleteFile(string file);
        Task DeleteFileAsync(string file);
        bool Exists(string file);
        void MoveFile(string source, string destination);
        byte[] ReadAllBytes(string file);
        string[] ReadAllLines(string file);
        string ReadAllText(string file);
        void WriteAllBytes(string file, byte[] content);
        void WriteAllLines(string file, string[] content);
        void WriteAllText(string file, string content);
        /// <summary>
        /// Each Create overload extends the one before it by adding, in order, a buffer size,
        /// FileOptions and a FileSecurity from System.Security.AccessControl.
        /// </summary>
        System.IO.FileStream Create(string path);
        System.IO.FileStream Create(string path, int bufferSize);
        System.IO.FileStream Create(string path, int bufferSize, FileOptions options);
        System.IO.FileStream Create(string path, int bufferSize, FileOptions options, FileSecurity fileSecurity);
    }
}
