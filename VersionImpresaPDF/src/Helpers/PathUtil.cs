/*
 * Builds a file path from a folder and a file name, creating the folder first when it does not
 * exist yet.
 */
using System.IO;

namespace VersionImpresaPDF.src.Helpers
{
    public class PathUtil
    {
        public static string convertPathFull(string pathPdf, string nombrePDF)
        {
            if (!Directory.Exists(pathPdf))
            {
                Directory.CreateDirectory(pathPdf);
            }

            return Path.Combine(pathPdf, nombrePDF);
        }


    }
}
