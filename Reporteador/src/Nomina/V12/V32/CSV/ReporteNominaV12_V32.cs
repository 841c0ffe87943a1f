using Aspose.Cells;
using Reporteador.src.Parametros;

namespace Reporteador.src.Nomina.V12.V32.CSV
{
    public partial class ReporteNominaV12_V32 : IReporteNomina
    {
        // The CSV is the payroll 1.2 (CFDI 3.2) workbook written by the XLSX reporter, converted row by row.
        private readonly IReporteadorEPPlus _workbookManager = new ExcelPackageManager();
        private IReporter _reporteXlsx;

        public IReporter create(ParametrosReporteBuilder body)
        {
            _reporteXlsx = new Nomina.V12.V32.XSLX.ReporteNominaV12_V32(_workbookManager).create(body);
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
