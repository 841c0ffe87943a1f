/*
 * Stores, lists, checks, reads and deletes files by passing every operation to the injected
 * directory, path and file services. Methods that take a directory and a filename first join them
 * with the path service, then call the file service with the result. StoreFile also creates the
 * directory first when it is missing.
 */
using System.IO;
using Common.src.IO;

namespace Common.src.FileStorage
{
    public class LocalFileStorage: IFileStorage
    {
        private readonly IDirectoryService _directoryService;
        private readonly IPathService _pathService;
        private readonly IFileService _fileService;

        public LocalFileStorage(IDirectoryService directoryService , IPathService pathService, IFileService fileService)
        {
            _directoryService = directoryService;
            _pathService = pathService;
            _fileService = fileService;
        }

        public void StoreFile(string path, string filename, byte[] bytes)
        {
            // The write needs an existing directory, so one is created on demand; an existing
            // directory is left as it is.
            if (!_directoryService.Exists(path)) _directoryService.CreateDirectory(path);

            var fullPath = _pathService.Combine(path, filename);
            _fileService.WriteAllBytes(fullPath, bytes);
        }

        public string[] ListFiles(string path)
        {
            return _directoryService.GetFiles(path);
        }

        public bool FileExists(string path, string filename)
        {
            var fullPath = _pathService.Combine(path, filename);
            return _fileService.Exists(fullPath);
        }

        /// <summary>
        /// Unlike the two-argument overload, path is used as the complete file path and is not
        /// combined with a filename.
        /// </summary>
        public bool FileExists(string path)
        {
            
            return _fileService.Exists(path);
        }

        public byte[] ReadFileBytes(string path, string filename)
        {
            var fullPath = _pathService.Combine(path, filename);
            return _fileService.ReadAllBytes(fullPath);
        }

        public void DeleteFile(string path, string filename)
        {
            var fullPath = _pathService.Combine(path, filename);
            _fileService.DeleteFile(fullPath);
        }
    }
}
