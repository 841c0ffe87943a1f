/*
 * File manager contract with sync and Task-based store methods that return a string. Their data
 * argument is optional and defaults to null.
 */
using System;
using System.Threading.Tasks;

namespace Common.src.IO
{
    public interface FileManagerService
    {
        bool findFile(string uri);
        String storeFile(String name, String pathFile, bool isCopyToDirectory, byte[] data = null);
        Task<string> storeFileAsync(String name, String pathFile, bool isCopyToDirectory, byte[] data = null);
        void replaceFile(string uri, byte[] data);
    }
}
