/*
 * Builds the CSV related-invoices report by handing one workbook manager to the 3.3 XLSX reporter
 * and converting that workbook on save, so create must run before save.
 */
using Reporteador.src.Parametros;

namespace Reporteador.src.CFDIRelacionado.V33.CSV
{
    public partial class ReporteCFDIRelacionadosV33
        : CDIRelacinados.IReporteCFDIRelacionados
    {
        // The CSV is the related-CFDI workbook written by the XLSX reporter, converted row by row.
        private readonly IReporteadorEPPlus _workbookManager = new ExcelPackageManager();
        private IReporter _reporteXlsx;

        public IReporter create(ParametrosReporteBuilder body)
        {
            _reporteXlsx = new CFDIRelacionado.V33.XSLX.ReporteCFDIRelacionadosV33(_workbookManager).create(body);
            return this;
        }

        public IReporter save(string path)
        {
            Utils.ConvertXlsxToCsvUtil.convertToCSV(path, _workbookManager);
            return this;
        }

        public void Dispose()
        {
            // The XLSX reporter's Dispose also disposes the shared workbook manager; before create
            // there is nothing to release.
            _reporteXlsx?.Dispose();
        }
    }
}
