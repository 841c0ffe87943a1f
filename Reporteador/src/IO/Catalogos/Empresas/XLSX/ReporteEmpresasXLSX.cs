/*
 * Builds an Excel sheet that lists companies, then saves it through an IReporteadorEPPlus workbook
 * manager. create reads the company list from the builder, opens a sheet named "Empresas" and
 * styles row 1 with a dark fill and a white 12-point font. It then writes one numbered row per
 * company from row 2 down, and after that the four headers with their column widths. save writes
 * the workbook to a path, and Dispose releases the manager.
 */
using ClosedXML.Excel;
using Common.Loggin;
using Common.src.Enum;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using Reporteador.src.Parametros;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Reporteador.src.IO.Catalogos.Empresas.XLSX
{
    /// <summary>
    /// Reporteador de Empresa donde genera en formato (.xlsx)
    /// </summary>
    public class ReporteEmpresasXLSX : IEmpresaReporte
    {
        /// <summary>
        /// When the constructor gets null, this defaults to a new ExcelPackageManager, so every
        /// later call has a manager to use.
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;
        /// <summary>
        /// Set by create and read by createBody; a null ParametrosEmpresas makes the foreach throw,
        /// which create logs and rethrows.
        /// </summary>
        private List<ParametrosEmpresas> _body = null;
        /// <summary>
        /// Dark grey used for the row 1 fill and for the number cell of each data row.
        /// </summary>
        private Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);

        /// <summary>
        /// Construye
        /// </summary>
        public ReporteEmpresasXLSX(IReporteadorEPPlus workBookManager = null)
            => _workbookManager = workBookManager ?? new ExcelPackageManager();

        /// <summary>
        /// Construye el reporte (.xlsx)
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            try
            {
                _body = body.ParametrosEmpresas;
                _workbookManager.init("Empresas");
                LoggerService.LogInfo("Iniciando el reporte Empresas");
                LoggerService.LogInfo("Iniciando el reporte Empresas", TipoLog.LOG_CONSOLE);
                // Row 1 is styled as a whole before any header cell is written, so the later
                // header cells sit on the solid dark fill with white text.
                _workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = ExcelFillStyle.Solid;
                _workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(RGB_COLOR_HEADER);
                _workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(Color.White);
                _workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;
                createBody();
                creteHeaders();
            }
            catch (Exception e)
            {

                // Any error is logged and rethrown, so the caller does not go on to save a
                // workbook that is partly built.
                LoggerService.LogError("Error en el reporte Empleados | " + e.Message);
                throw;
            }
            return this;
        }



        private void creteHeaders()
        {
            // col takes the value that setCellValueHeader returns, and the next width call uses
            // it, so the widths 5, 30, 50 and 30 follow the order of the four headers.
            int col = 1;
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(col, 5, ExcelHorizontalAlignment.Left, Color.White);
            col = _workbookManager.setCellValueHeader(col, "N°");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 30, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "RFC");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 50, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Razón Social");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(col, 30, ExcelHorizontalAlignment.Left);
            col = _workbookManager.setCellValueHeader(col, "Contraseña");
        }
        private void createBody()
        {
            // Data starts below the header row; count numbers companies from 1, so the third
            // company goes in row 4 with the number 3.
            int row = 2;
            int col = 1;
            int count = 1;
            foreach (var empresa in _body)
            {
                BGColor(row);
                col = 1;
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(row, col, count.ToString(), Color.White, RGB_COLOR_HEADER);
                col += 1;
                // The null-conditional writes null when a company entry has no Empresa, instead of
                // throwing.
                _workbookManager.setCellValueBorder(row, col, empresa.Empresa?.RFC);
                col += 1;
                _workbookManager.setCellValueBorder(row, col, empresa.Empresa?.RazonSocial);
                col += 1;
                // The fourth column gets this same fixed text in every row; nothing is read from
                // empresa here.
                _workbookManager.setCellValueBorder(row, col, "[dato-sensible]");
                col += 1;
                row += 1;
                count+=1;
            }
        }
        /// <summary>
        /// Gives the entire row a solid white fill, not only the four cells that are written.
        /// </summary>
        private void BGColor(int row) {
            Color bgColor = Color.White;
            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = ExcelFillStyle.Solid;
            _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(bgColor);
        }
        /// <summary>
        /// Realiza el proceso justamente antes de obtener la memoria
        /// </summary>
        public void Dispose()
        {
            _workbookManager.Dispose();
        }

        /// <summary>
        /// Guarda el archivo.
        /// </summary>
        public IReporter save(string path)
        {
            try
            {
                // The log line comes after the save, so it appears only if the save returned
                // without throwing.
                _workbookManager.save(path);
                LoggerService.LogInfo($"Guardando el reporte: {path}");
            }
            catch (Exception e)
            {
                // As in create, the error is logged and rethrown.
                LoggerService.LogError("Error en guardar el reporte Empresa | " + e.Message);
                throw;
            }
            // Returning this lets calls be chained, as in create(builder).save(path).
            return this;
        }
    }
}
