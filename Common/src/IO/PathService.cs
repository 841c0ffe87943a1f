/*
 * Implements IPathService by passing each call straight to System.IO.Path.Combine or
 * Path.GetFileName.
 */
using System.IO;

namespace Common.src.IO
{
    public class PathService : IPathService
    {
        public string Combine(string path1, string path2)
        {
            return Path.Combine(path1, path2);
        }

        public string GetFileName(string path)
        {
            return Path.GetFileName(path);
        }
    }
}
