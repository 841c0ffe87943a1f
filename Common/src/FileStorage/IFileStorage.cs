/*
 * File storage contract that addresses most files by a path plus a filename. The single-argument
 * FileExists takes just a path, and ListFiles returns the names found under a path.
 */
using System;

namespace Common.src.FileStorage
{
    public interface IFileStorage
    {
        void StoreFile(string path, string filename, byte[] bytes);
        bool FileExists(string path, string filename);
        bool FileExists(string path);
        byte[] ReadFileBytes(string path, string filename);
        void DeleteFile(string path, string filename);
        string[] ListFiles(String path);
    }
}
