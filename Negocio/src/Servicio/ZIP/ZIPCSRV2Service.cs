/*
 * Extracts XML entries from a ZIP through an injected or default decompression provider, and lists
 * the files in the XML folder under the CSRV2 application path.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common.src.Enum;
using Common.src.IO.FileStream.ZIP;
using Common.src.Utilerias;
using Negocio.src.Contratos.ZIP;

namespace Negocio.src.Servicio.ZIP
{
    public class ZIPCSRV2Service : IZIPCSRV2Service
    {

        #region paths
        private readonly IZIPServiceDescompProvider _zIPServiceDescompProvider;
        public string _pathCSRV2 = PathBashLocalCSReporterUtils.AppPathCSReporter(TipoCarpeta.CSRV2);
        #endregion


        public ZIPCSRV2Service(IZIPServiceDescompProvider zIPServiceDescompProvider)
        {
            _zIPServiceDescompProvider = zIPServiceDescompProvider ?? new ZIPServiceDescompProvider();
        }

        public void descomprimir(string pathZIP, string pathDestino)
        {
            // Only entries matching *.xml are requested from the provider.
            _zIPServiceDescompProvider.decompress(pathZIP, pathDestino, "*.xml");
        }

        public List<string> getAllDirFiles()
        {
            List<string> listaZIPCSRV2 = new();
            // GetFiles reads only the top level of the XML subfolder and returns every file
            // regardless of extension; it throws if the folder is missing.
            string pathZIPCSRV2 = Path.Combine(_pathCSRV2, "XML");

            return listaZIPCSRV2 = Directory.GetFiles(pathZIPCSRV2).ToList();
        }
    }
}
