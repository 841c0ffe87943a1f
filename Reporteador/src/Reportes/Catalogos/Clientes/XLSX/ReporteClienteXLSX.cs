/*
 * Builds a worksheet named "Clientes" from ParametrosClientes entries and writes it to a file
 * through an injected or default workbook manager. The caller runs create first, then save, and
 * Dispose releases the manager. create styles row 1, fills data rows from row 2 downward and only
 * then writes the header titles and column widths. _body is the state shared between create and
 * createBody.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Common.src.Enum;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using Reporteador.src.Parametros;
using static Common.Loggin.LoggerService;

namespace Reporteador.src.Reportes.Catalogos.Clientes.XLSX
{
    public class ReporteClienteXLSX : IClienteReporte
    {
        /// <summary>
        /// Created in the constructor when none is passed, so a caller can supply its own; every
        /// worksheet access goes through it.
        /// </summary>
        private readonly IReporteadorEPPlus _workbookManager;
        private List<ParametrosClientes> _body;
        /// <summary>
        /// Dark gray used as the header row fill and as the background of each row's number cell.
        /// </summary>
        private Color RGB_COLOR_HEADER = Color.FromArgb(65, 71, 72);

        public ReporteClienteXLSX(IReporteadorEPPlus workBookManager = null)
        {
            _workbookManager = workBookManager ?? new ExcelPackageManager();
        }

        /// <summary>
        /// Failures are logged and rethrown, so the caller does not go on to save an incomplete
        /// sheet.
        /// </summary>
        public IReporter create(ParametrosReporteBuilder body)
        {
            try
            {
                // Stored before the sheet is built so createBody can read it; a null list makes
                // createBody's foreach throw, which the catch below logs and rethrows.
                _body = body.ParametrosClientes;
                _workbookManager.init("Clientes");
                LogInfo("Iniciando el reporte Clientes");
                LogInfo("Iniciando el reporte Clientes", TipoLog.LOG_CONSOLE);
                // Row 1 is styled for the headers before any cell is written: solid dark fill with
                // a white 12-point font.
                _workbookManager.getWorksheet().Row(1).Style.Fill.PatternType = ExcelFillStyle.Solid;
                _workbookManager.getWorksheet().Row(1).Style.Fill.BackgroundColor.SetColor(RGB_COLOR_HEADER);
                _workbookManager.getWorksheet().Row(1).Style.Font.Color.SetColor(Color.White);
                _workbookManager.getWorksheet().Row(1).Style.Font.Size = 12;
                // Body rows start at row 2, so writing the headers afterwards into row 1 does not
                // touch them.
                createBody();
                creteHeaders();
            }
            catch (Exception ex)
            {
                LogError("Error en el reporte Clientes | " + ex.Message);
                throw;
            }
            return this;
        }


        private void creteHeaders()
        {
            // Each width call formats the column currently in initCol. setCellValueHeader then
            // writes the title there and returns the column the next pair uses, so the five width
            // and title pairs must stay in this order.
            int initCol = 1;
            // The number column is narrow, left aligned and gets a white font, matching the
            // white-on-gray number cells of the body.
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(initCol, 5,
                ExcelHorizontalAlignment.Left, Color.White);
            initCol = _workbookManager.setCellValueHeader(initCol, "N°");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(initCol, 30,
                ExcelHorizontalAlignment.Left);
            initCol = _workbookManager.setCellValueHeader(initCol, "RFC");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(initCol, 45,
                ExcelHorizontalAlignment.Left);
            initCol = _workbookManager.setCellValueHeader(initCol, "Razón social");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(initCol, 50,
                ExcelHorizontalAlignment.Center);
            initCol = _workbookManager.setCellValueHeader(initCol, "Fecha primera factura en sistema");
            _workbookManager.setCellValueColFormatToWithAndAlignmenHorizontal(initCol, 50,
            ExcelHorizontalAlignment.Center);
            initCol = _workbookManager.setCellValueHeader(initCol, "Fecha última factura en sistema");
        }

        private void createBody()
        {
            // Rows start under the header, and count is the running number shown in column 1. The
            // third item therefore lands in row 4 with number 3, and an empty list leaves only the
            // header row.
            int rowInit = 2;
            int colInit = 1;
            int count = 1;
            foreach (var item in _body)
            {
                BGColor(rowInit);
                colInit = 1;
                // Columns are fixed: 1 number, 2 RFC, 3 razón social, 4 first and 5 last invoice
                // date. A null Cliente passes null for the texts and a null date to the formatter
                // instead of throwing.
                _workbookManager.setCellValueBorderAndFontColorAndBackgroundColor(rowInit, colInit, count.ToString(), Color.White, RGB_COLOR_HEADER);
                colInit++;
                _workbookManager.setCellValueBorder(rowInit, colInit, item.Cliente?.RFC);
                colInit++;
                _workbookManager.setCellValueBorder(rowInit, colInit, item.Cliente?.RazonSocial);
                colInit++;
                _workbookManager.setCellValueBorder(rowInit, colInit, Common.src.Utilerias.DatetimeUtils.dateFormatMXNullToDateTime(item.Cliente?.FechaPrimeraFactura));
                colInit++;
                _workbookManager.setCellValueBorder(rowInit, colInit, Common.src.Utilerias.DatetimeUtils.dateFormatMXNullToDateTime(item.Cliente?.FechaUltimaFactura));
                colInit++;
                rowInit++;
                count++;
            }
        }

        /// <summary>
        /// Gives the whole data row a solid white fill before its cells are written.
        /// </summary>
        private void BGColor(int row)
        {
            Color BG_COLOR = Color.White;
            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = ExcelFillStyle.Solid;
            _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(BG_COLOR);
        }

        /// <summary>
        /// Releases the workbook manager, including one the constructor created itself.
        /// </summary>
        public void Dispose()
        {
            _workbookManager.Dispose();
        }

        /// <summary>
        /// Save errors are logged and rethrown, so a failed write reaches the caller.
        /// </summary>
        public IReporter save(string path)
        {
            try
            {
                // The log entry is written only after the save returns without throwing.
                _workbookManager.save(path);
                LogInfo("Guardando el reporte: " + path);
            }
            catch (Exception ex)
            {
                LogError("Error en guardar el reporte Clientes | " + ex.Message);
                throw;
            }
            return this;
        }
    }
}
