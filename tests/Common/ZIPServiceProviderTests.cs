using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using Common.src.IO;
using Common.src.IO.FileStream;
using Common.src.Utilerias;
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
            string zip = Paquete(raiz);

            var provider = new ZIPServiceProvider(Path.Combine(raiz, "XMLs"));
            provider.decompress(zip, Path.Combine(raiz, "unzip"));

            string guardado = Assert.Single(provider.getAllDirFiles());
            Assert.Equal("<cfdi/>", File.ReadAllText(guardado));
        }

        /// <summary>
        /// A package whose download was cut short is not a readable archive: decompress reports the
        /// failure instead of returning as if the package held no XML.
        /// </summary>
        [Fact]
        public void UnPaqueteCortadoNoSeDaPorDescomprimido()
        {
            string raiz = Path.Combine(Path.GetTempPath(), "zip015_cortado");
            string zip = Paquete(raiz);
            byte[] bytes = File.ReadAllBytes(zip);
            File.WriteAllBytes(zip, bytes.Take(bytes.Length / 2).ToArray());

            var provider = new ZIPServiceProvider(Path.Combine(raiz, "XMLs"));

            Assert.ThrowsAny<System.Exception>(() => provider.decompress(zip, Path.Combine(raiz, "unzip")));
        }

        /// <summary>
        /// The store behind the extraction: a name already taken in the folder drawn is written to the
        /// new folder whose path is returned, and a copy whose source is missing returns no path.
        /// </summary>
        [Fact]
        public void AStoredPathNamesTheWrittenFileOrNothing()
        {
            string raiz = Path.Combine(Path.GetTempPath(), "fs045");
            if (Directory.Exists(raiz))
                Directory.Delete(raiz, true);
            // Two stores drawing the same folders, so the second finds A.xml already there.
            var primero = new FSFileManagerServiceProvider(raiz);
            var segundo = new FSFileManagerServiceProvider(raiz);
            foreach (var store in new[] { primero, segundo })
                typeof(FSFileManagerServiceProvider).GetField("random", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(store, new Random(45));

            primero.storeFile("A.xml", null, false, Encoding.ASCII.GetBytes("<a/>"));
            string uri = segundo.storeFile("A.xml", null, false, Encoding.ASCII.GetBytes("<b/>"));

            Assert.Equal("<b/>", File.ReadAllText(uri).Trim());
            Assert.Equal("", segundo.storeFile("B.xml", Path.Combine(raiz, "no-existe.xml"), true));
        }

        /// <summary>
        /// A pipe-delimited metadata file of twelve fields: each record comes out with every field
        /// quoted, ended by '\r', as the tilde sanitizer writes its records.
        /// </summary>
        [Fact]
        public void PipeMetadataRecordsComeOutQuotedFieldByField()
        {
            string raiz = Path.Combine(Path.GetTempPath(), "sanitizar_pipe");
            Directory.CreateDirectory(raiz);
            string txt = Path.Combine(raiz, "metadata.txt");
            File.WriteAllText(txt, "U1|AAA010101AAA|EMISOR|BBB020202BBB||PAC|2026-08-01|2026-08-01|100.00|I|1|\n");

            string limpio = SanitizarNorvinixCSVUtil.sanitizarCSV(txt).Result;

            Assert.Equal("\"U1\"|\"AAA010101AAA\"|\"EMISOR\"|\"BBB020202BBB\"|\"\"|\"PAC\"|\"2026-08-01\"|\"2026-08-01\"|\"100.00\"|\"I\"|\"1\"|\"\"\r",
                File.ReadAllText(limpio));
        }

        /// <summary>A fresh folder holding paquete.zip, a package with one XML, ABC.xml; returns the package's path.</summary>
        private static string Paquete(string raiz)
        {
            if (Directory.Exists(raiz))
                Directory.Delete(raiz, true);
            Directory.CreateDirectory(raiz);
            string zip = Path.Combine(raiz, "paquete.zip");
            using (ZipArchive archivo = ZipFile.Open(zip, ZipArchiveMode.Create))
            using (StreamWriter escritor = new StreamWriter(archivo.CreateEntry("ABC.xml").Open()))
                escritor.Write("<cfdi/>");
            return zip;
        }
    }
}
