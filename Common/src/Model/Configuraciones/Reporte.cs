/*
 * Output folders for the Listados, Catalogos, ListaNegra and Pagos reports, all defaulting to the
 * same REPORTES folder from AppPathCSReporter, computed per instance.
 */
using static Common.src.Utilerias.PathBashLocalCSReporterUtils;

namespace Common.src.Model.Configuraciones
{
    public class Reporte
    {
        public string PathReporteListados { get; set; } = AppPathCSReporter(Enum.TipoCarpeta.REPORTES);
        public string PathReporteCatalogos { get; set; } = AppPathCSReporter(Enum.TipoCarpeta.REPORTES);
        public string PathReporteListaNegra { get; set; } = AppPathCSReporter(Enum.TipoCarpeta.REPORTES);
        public string PathReportePagos { get; set; } = AppPathCSReporter(Enum.TipoCarpeta.REPORTES);
    }
}
