using Negocio.Impl.ExportacionMasiva;
using Negocio.src.Builder;
using Negocio.src.Impl.ExportacionMasiva;
using System.Threading.Tasks;

namespace Negocio.src.Impl.Manager.IO
{
    /// <summary>
    /// Copies the XML of an invoice just stored from the SAT into the export folder tree
    /// (ExportacionMasiva settings), when the run asks for export; the same copy LoadWSCSManager
    /// makes for the CIEC downloads.
    /// </summary>
    public class IOXMLs
    {
        private readonly ParametrosManagerCSReporterSATBuilder _parametrosCSReporter;

        public IOXMLs(ParametrosManagerCSReporterSATBuilder parametrosCSReporter)
        {
            _parametrosCSReporter = parametrosCSReporter;
        }

        /// <summary>
        /// Returns false when export is turned off; otherwise what the exporter reports.
        /// </summary>
        public bool copiar(string pathXML)
        {
            if (!_parametrosCSReporter.IsExportarXML) return false;
            IExportacionMasivaImpl expImpl = new ExportacionMasivaImpl();
            return expImpl.exportar(pathXML, parametros());
        }

        public async Task<bool> copiarAsync(string pathXML)
        {
            if (!_parametrosCSReporter.IsExportarXML) return false;
            IExportacionMasivaImpl expImpl = new ExportacionMasivaImpl();
            return await expImpl.exportarAsync(pathXML, parametros());
        }

        /// <summary>
        /// CarpetasUsadas is the comma-separated list of folder levels; without it only the base
        /// path is used.
        /// </summary>
        private ParametrosExportacionMasiva parametros()
        {
            var comprobante = _parametrosCSReporter.getComprobanteCFDI();
            var exportacion = _parametrosCSReporter.Configuracion.ExportacionMasiva;
            return new ParametrosExportacionMasiva()
            {
                Carpetas = exportacion.CarpetasUsadas?.Split(','),
                Path = exportacion.PathBase,
                Folio = comprobante.getTimbreFiscal().getUUID().getUUIDMayusculas(),
                RFCEmisor = comprobante.getEmisor().getRFC().getRFC(),
                RFCReceptor = comprobante.getReceptor().getRFC().getRFC(),
                Serie = comprobante.getFolioFiscal().getSerie(),
                FolioComprobante = comprobante.getFolioFiscal().getFolio(),
                Tipo = comprobante.getTipoComprobante(),
                Verion = comprobante.getVersion(),
                Fecha = comprobante.getFecha(),
                Status = _parametrosCSReporter.Status,
                Configuracion = _parametrosCSReporter.Configuracion,
                Movimiento = _parametrosCSReporter.getMovimiento(),
                LogoModels = _parametrosCSReporter.Logos,
                RazonSocialEmisor = comprobante.getEmisor().getNombre(),
                RazonSocialReceptor = comprobante.getReceptor().getNombre()
            };
        }
    }
}
