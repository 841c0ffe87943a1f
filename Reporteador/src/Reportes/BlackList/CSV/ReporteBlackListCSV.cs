using Reporteador.src.Parametros;

namespace Reporteador.src.Reportes.BlackList
{
    /// <summary>
    /// CSV form of the black list (69-B) report: the workbook that the XLSX reporter writes, converted row by row.
    /// </summary>
    public class ReporteBlackListCSV : IReporter
    {
        private readonly IReporteadorEPPlus _workbookManager = new ExcelPackageManager();
        private IReporter _reporteXlsx;

        public IReporter create(ParametrosReporteBuilder body)
        {
            _reporteXlsx = new XLSX.ReporteBlackListXLSX(_workbookManager).create(body);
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
