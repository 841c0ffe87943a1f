/*
 * Builds the complete 4.0 report as CSV: create has the XLSX reporter fill a workbook manager
 * shared with this class, and save converts that manager's workbook, so create must run before
 * save.
 */
using Reporteador.src.Parametros;

namespace Reporteador.src.IO.Completo.CSV
{
    public class ReporterCompletoV40 : IReporter
    {
        // The CSV is the complete 4.0 workbook written by the XLSX reporter, converted row by row.
        private readonly IReporteadorEPPlus _workbookManager = new ExcelPackageManager();
        private IReporter _reporteXlsx;

        public IReporter create(ParametrosReporteBuilder body)
        {
            _reporteXlsx = new IO.Completo.XLSX.Normal.ReporterCompletoV40(_workbookManager).create(body);
            return this;
        }

        public IReporter save(string path)
        {
            // Only the shared manager is read here.
            Utils.ConvertXlsxToCsvUtil.convertToCSV(path, _workbookManager);
            return this;
        }

        public void Dispose()
        {
            // The XLSX reporter is null until create runs.
            _reporteXlsx?.Dispose();
        }
    }
}
