/*
 * Produces the complete 3.2 report as CSV by having the XLSX reporter fill a shared workbook
 * manager and converting that workbook on save, so create must run before save.
 */
using Reporteador.src.Parametros;

namespace Reporteador.src.Completo.V32.CSV
{
    public partial class ReporterCompletoV32 : IReporter
    {
        // The CSV is the complete 3.2 workbook written by the XLSX reporter, converted row by row.
        private readonly IReporteadorEPPlus _workbookManager = new ExcelPackageManager();
        private IReporter _reporteXlsx;

        public IReporter create(ParametrosReporteBuilder body)
        {
            _reporteXlsx = new Completo.V32.XLSX.ReporterCompletoV32(_workbookManager).create(body);
            return this;
        }

        public IReporter save(string path)
        {
            Utils.ConvertXlsxToCsvUtil.convertToCSV(path, _workbookManager);
            return this;
        }

        public void Dispose()
        {
            // Disposing the XLSX reporter also disposes the shared manager; if create never ran,
            // the manager is left undisposed.
            _reporteXlsx?.Dispose();
        }
    }
}
