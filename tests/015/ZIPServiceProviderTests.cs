using System.IO;
using System.IO.Compression;
using Common.src.IO.FileStream;
using Xunit;

namespace Tests.Common
{
    public class ZIPServiceProviderTests
    {
        /// <summary>
        /// The package of a SAT or CIEC download: decompress extracts its XML and stores it under the
        /// XML folder; the stored path names a file that exists and holds the XML.
        /// </summary>
        [Fact]
        public void ThePackageXmlIsExtractedAndStored()
        {
            string raiz = Path.Combine(Path.GetTempPath(), "zip015");
            if (Directory.Exists(raiz))
                Directory.Delete(raiz, true);
            Directory.CreateDirectory(raiz);
            string zip = Path.Combine(raiz, "paquete.zip");
            using (ZipArchive archivo = ZipFile.Open(zip, ZipArchiveMode.Create))
            using (StreamWriter escritor = new StreamWriter(archivo.CreateEntry("ABC.xml").Open()))
                escritor.Write("<cfdi/>");

            var provider = new ZIPServiceProvider(Path.Combine(raiz, "XMLs"));
            provider.decompress(zip, Path.Combine(raiz, "unzip"));

            string guardado = Assert.Single(provider.getAllDirFiles());
            Assert.Equal("<cfdi/>", File.ReadAllText(guardado));
        }
    }
}
