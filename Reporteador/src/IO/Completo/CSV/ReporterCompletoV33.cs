using Reporteador.src.Parametros;

namespace Reporteador.src.IO.Completo.CSV
{
    /// <summary>
    /// CSV form of the complete 3.3 report: the workbook that the XLSX reporter writes, converted
    /// row by row (like ReporterCompletoV40 here).
    /// </summary>
    public class ReporterCompletoV33 : IReporter
    {
        private readonly IReporteadorEPPlus _workbookManager = new ExcelPackageManager();
        private IReporter _reporteXlsx;

        public IReporter create(ParametrosReporteBuilder body)
        {
            _reporteXlsx = new src.Completo.V33.XLSX.ReporterCompletoV33(_workbookManager).create(body);
            return this;
        }

        public IReporter save(string path)
        {
            Utils.ConvertXlsxToCsvUtil.convertToCSV(path, _workbookManager);
            return this;
        }

        public void Dispose()
        {
            _reporteXlsx?.Dispose();
        }
    }
}
