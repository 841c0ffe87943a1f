/*
 * Async decompression that extracts entries matching searchPattern, XML files by default.
 */
using System.Threading.Tasks;

namespace Common.src.IO.FileStream.ZIP.Contratos.Async
{
    public interface IZIPDescompProviderAsync
    {
        Task decompressAsync(string zipFilePath, string unZipDir, string searchPattern = "*.xml");
    }
}
