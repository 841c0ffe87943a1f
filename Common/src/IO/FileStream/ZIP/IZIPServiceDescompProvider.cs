/*
 * Sync decompression into a directory, filtered by searchPattern, "*.xml" by default.
 */
namespace Common.src.IO.FileStream.ZIP
{
    public interface IZIPServiceDescompProvider
    {
        void decompress(string zipFilePath, string unZipDir, string searchPattern = "*.xml");
    }
}
