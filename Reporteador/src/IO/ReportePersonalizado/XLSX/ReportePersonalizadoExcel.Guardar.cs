/*
 * Handles the output side of the Excel custom report: styling a row, releasing the workbook and
 * report data, and saving. save picks CSV or workbook output from the stored report format.
 * Dispose drops the data lists, disposes the workbook manager and then forces a full garbage
 * collection.
 */
using System;
using System.Drawing;
using System.IO;
using Common.Loggin;
using Common.src.Enum;
using Common.src.Model;
using Common.src.Utilerias;
using Common.src.Utilerias.CFDI;
using Negocio.src.Mappers.CFDIApi;
using OfficeOpenXml.Style;
using ParametrosReporteNomina = Reporteador.src.Parametros.ParametrosReporteNomina;
using OfficeOpenXml;
using System.Linq;
using Reporteador.src.Parametros;
using Reporteador.src.Impl;
using Reporteador.src.Utils;
namespace Reporteador.src.IO.ReportePersonalizado.XLSX
{
    public partial class ReportePersonalizadoExcel : IReportePersonalizado
    {
        /// <summary>
        /// Fills the whole worksheet row with solid white. In this code, status and tipo do not
        /// change the colour.
        /// </summary>
        public void BGColor(int row, string status, string tipo)
        {
            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = ExcelFillStyle.Solid;
            _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(Color.White);
        }
        public void Dispose()
        {
            _body.ToList().Clear();
            _bodyConceptos.ToList().Clear();
            _body = null;
            _bodyConceptos = null;
            _workbookManager.Dispose();

            GC.WaitForPendingFinalizers();
            // Pending finalizers run first, and then a generation 2 collection is forced after the
            // workbook manager is disposed.
            GC.Collect(2);
        }
        /// <summary>
        /// Writes the report to path, as CSV when the format is CSV and as a workbook otherwise.
        /// Any exception is logged and rethrown, so the caller only gets this back when the save
        /// succeeded.
        /// </summary>
        public IReporter save(string path)
        {
            try
            {
                if (TipoFormatoReporte.CSV == _TipoFormatoReporte)
                {
                    // For a path of report.csv this gives report.xlsx. The workbook is converted
                    // to CSV at path, and a workbook file with the same name is deleted afterwards
                    // if it exists.
                    var extensionPath = Path.ChangeExtension(path, ".xlsx");
                    ConvertXlsxToCsvUtil.ConvertToCsv(path, _workbookManager);
                    if (File.Exists(extensionPath))
                    {
                        // Pending finalizers run before the delete, so objects no longer
                        // referenced that still hold the file can release it first.
                        GC.Collect();
                        GC.WaitForPendingFinalizers();
                        File.Delete(extensionPath);
                    }
                }
                else
                {

                    _workbookManager.save(path);
                }
                LoggerService.LogInfo("Guardando el reporte: " + path);
            }
            catch (Exception ex)
            {
                LoggerService.LogError("Error en guardar el reporte personalizado| " + ex.Message);
                throw;
            }
            return this;

        }
    }
}
