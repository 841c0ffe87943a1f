/*
 * Wraps one EPPlus workbook and a current worksheet so callers can write and style cells by
 * 1-based row and column without touching the EPPlus object model directly. The expected order is:
 * construct, call init to add a sheet, call the setter methods, call save, then Dispose. Every
 * setter goes through _excelWorksheet, so init must run before any of them. Cell setters style one
 * cell, column setters change the whole column, and the header setters return the next column
 * index so a header row can be built by chaining calls. Several numeric setters fall back to the
 * shared NUMBER_FORMAT when no format string is given.
 */
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System;
using System.Drawing;
using System.IO;

namespace Reporteador.src
{
    public class ExcelPackageManager : IReporteadorEPPlus
    {
        /// <summary>
        /// Owns the in-memory workbook from construction until Dispose; save writes it out and
        /// getWorkBook exposes it to callers.
        /// </summary>
        private ExcelPackage _excelPackage;
        /// <summary>
        /// Current target sheet for every setter; null until init runs, so calling any setter or
        /// Dispose before init throws a NullReferenceException.
        /// </summary>
        private ExcelWorksheet _excelWorksheet;

        /// <summary>
        /// Excel custom number format with four sections separated by semicolons: positive values,
        /// negative values in parentheses, zero shown as a dash, and text. It is the default for
        /// numeric setters whose numberFormat argument is null or empty.
        /// </summary>
        private static string NUMBER_FORMAT = "_($* #,##0.00_);_($* (#,##0.00);_($* \"-\"??_);_(@_)";


        /// <summary>
        /// Only creates the empty package; no sheet exists yet, so init has to be called before any
        /// cell is written.
        /// </summary>
        public ExcelPackageManager()
        {
            _excelPackage = new ExcelPackage();
        }

        /// <summary>
        /// Returns the live package itself, so changes a caller makes through it show up in what
        /// save writes.
        /// </summary>
        public ExcelPackage getWorkBook()
        {
            return _excelPackage;
        }

        /// <summary>
        /// Returns whichever sheet the latest init call added, or null if init has not run yet.
        /// </summary>
        public ExcelWorksheet getWorksheet()
        {
            return _excelWorksheet;
        }

        /// <summary>
        /// Each call adds a new sheet and repoints _excelWorksheet at it, so all later writes go to
        /// the newest sheet while earlier sheets stay in the workbook with their contents.
        /// </summary>
        public void init(string sheetName)
        {
            _excelWorksheet = _excelPackage.Workbook.Worksheets.Add(sheetName);
        }

        /// <summary>
        /// Writes the whole package, every sheet, to the given path in one step, after all cell and
        /// column setters have run.
        /// </summary>
        public void save(string path)
        {
            try
            {
                _excelPackage.SaveAs(new FileInfo(path));
            }
            catch (Exception ex)
            {
                // Any failure from SaveAs, such as a bad path or a locked file, comes back as a
                // plain Exception; the new exception keeps only the original message text,
                // appended after the Spanish prefix.
                throw new Exception("Error en generar el archivo " + ex.Message);
            }
        }

        /// <summary>
        /// Writes the value as text: non-null values go through ToString, so a number becomes a
        /// text cell that Excel will not total or format as a number.
        /// </summary>
        public void setCellValue(int fila, int columna, Object value)
        {
            if (value != null)
            {
                _excelWorksheet.Cells[fila, columna].Value = value.ToString();
            }
            else
            {
                // Null gives an empty string rather than a cleared cell, so the cell still holds a
                // value.
                _excelWorksheet.Cells[fila, columna].Value = "";
            }
        }

        /// <summary>
        /// Unlike setCellValue, keeps the original object so numeric values stay numbers and
        /// NUMBER_FORMAT can show them, for example 1234.5 as $ 1,234.50 and -20 in parentheses.
        /// </summary>
        public void setCellValueNumber(int fila, int columna, Object value)
        {
            if (value != null)
            {
                _excelWorksheet.Cells[fila, columna].Value = value;
                _excelWorksheet.Cells[fila, columna].Style.Numberformat.Format = NUMBER_FORMAT;
            }
            else
            {
                // Null still gets the number format, so a value written into this cell later shows
                // with the same accounting layout.
                _excelWorksheet.Cells[fila, columna].Value = "";
                _excelWorksheet.Cells[fila, columna].Style.Numberformat.Format = NUMBER_FORMAT;
            }
        }

        /// <summary>
        /// Writes the value as text, sets a solid fill pattern, and draws a thin black line on all
        /// four sides; the null branch does the same with an empty string.
        /// </summary>
        public void setCellValueBorder(int fila, int columna, Object value)
        {
            if (value != null)
            {
                // Only the fill pattern is set here and no fill color, so the cell keeps whatever
                // background color it already had.
                _excelWorksheet.Cells[fila, columna].Style.Fill.PatternType = ExcelFillStyle.Solid;
                _excelWorksheet.Cells[fila, columna].Value = value.ToString();
                _excelWorksheet.Cells[fila, columna].Style.Border.Right.Style = ExcelBorderStyle.Thin;
                _excelWorksheet.Cells[fila, columna].Style.Border.Right.Color.SetColor(Color.Black);
                _excelWorksheet.Cells[fila, columna].Style.Border.Left.Style = ExcelBorderStyle.Thin;
                _excelWorksheet.Cells[fila, columna].Style.Border.Left.Color.SetColor(Color.Black);
                _excelWorksheet.Cells[fila, columna].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                _excelWorksheet.Cells[fila, columna].Style.Border.Top.Color.SetColor(Color.Black);
                _excelWorksheet.Cells[fila, columna].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                _excelWorksheet.Cells[fila, columna].Style.Border.Bottom.Color.SetColor(Color.Black);
            }
            else
            {
                _excelWorksheet.Cells[fila, columna].Style.Fill.PatternType = ExcelFillStyle.Solid;
                _excelWorksheet.Cells[fila, columna].Value = "";
                _excelWorksheet.Cells[fila, columna].Style.Border.Right.Style = ExcelBorderStyle.Thin;
                _excelWorksheet.Cells[fila, columna].Style.Border.Right.Color.SetColor(Color.Black);
                _excelWorksheet.Cells[fila, columna].Style.Border.Left.Style = ExcelBorderStyle.Thin;
                _excelWorksheet.Cells[fila, columna].Style.Border.Left.Color.SetColor(Color.Black);
                _excelWorksheet.Cells[fila, columna].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                _excelWorksheet.Cells[fila, columna].Style.Border.Top.Color.SetColor(Color.Black);
                _excelWorksheet.Cells[fila, columna].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                _excelWorksheet.Cells[fila, columna].Style.Border.Bottom.Color.SetColor(Color.Black);
            }
        }

        /// <summary>
        /// Same borders and fill as setCellValueBorder, but keeps the raw object instead of calling
        /// ToString, so numbers stay numeric; no number format is applied here.
        /// </summary>
        public void setCellValueBorderNumber(int fila, int columna, Object value)
        {
            if (value != null)
            {
                _excelWorksheet.Cells[fila, columna].Style.Fill.PatternType = ExcelFillStyle.Solid;
                _excelWorksheet.Cells[fila, columna].Value = value;
                _excelWorksheet.Cells[fila, columna].Style.Border.Right.Style = ExcelBorderStyle.Thin;
                _excelWorksheet.Cells[fila, columna].Style.Border.Right.Color.SetColor(Color.Black);
                _excelWorksheet.Cells[fila, columna].Style.Border.Left.Style = ExcelBorderStyle.Thin;
                _excelWorksheet.Cells[fila, columna].Style.Border.Left.Color.SetColor(Color.Black);
                _excelWorksheet.Cells[fila, columna].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                _excelWorksheet.Cells[fila, columna].Style.Border.Top.Color.SetColor(Color.Black);
                _excelWorksheet.Cells[fila, columna].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                _excelWorksheet.Cells[fila, columna].Style.Border.Bottom.Color.SetColor(Color.Black);
            }
            else
            {
                _excelWorksheet.Cells[fila, columna].Style.Fill.PatternType = ExcelFillStyle.Solid;
                _excelWorksheet.Cells[fila, columna].Value = "";
                _excelWorksheet.Cells[fila, columna].Style.Border.Right.Style = ExcelBorderStyle.Thin;
                _excelWorksheet.Cells[fila, columna].Style.Border.Right.Color.SetColor(Color.Black);
                _excelWorksheet.Cells[fila, columna].Style.Border.Left.Style = ExcelBorderStyle.Thin;
                _excelWorksheet.Cells[fila, columna].Style.Border.Left.Color.SetColor(Color.Black);
                _excelWorksheet.Cells[fila, columna].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                _excelWorksheet.Cells[fila, columna].Style.Border.Top.Color.SetColor(Color.Black);
                _excelWorksheet.Cells[fila, columna].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                _excelWorksheet.Cells[fila, columna].Style.Border.Bottom.Color.SetColor(Color.Black);
            }
        }

        /// <summary>
        /// Writes text on a solid fill of the given background color; border colors are set on all
        /// four sides, but unlike the other bordered setters no border style is assigned here.
        /// </summary>
        public void setCellValueBorderAndBackgroundColor(int fila, int columna, Object value, Color BackgroundColor)
        {
            if (value != null)
            {
                _excelWorksheet.Cells[fila, columna].Style.Fill.PatternType = ExcelFillStyle.Solid;
                _excelWorksheet.Cells[fila, columna].Value = value.ToString();
                // Border colors here are AliceBlue, not the Black used by the other bordered
                // setters.
                _excelWorksheet.Cells[fila, columna].Style.Border.Right.Color.SetColor(Color.AliceBlue);
                _excelWorksheet.Cells[fila, columna].Style.Border.Left.Color.SetColor(Color.AliceBlue);
                _excelWorksheet.Cells[fila, columna].Style.Border.Top.Color.SetColor(Color.AliceBlue);
                _excelWorksheet.Cells[fila, columna].Style.Border.Bottom.Color.SetColor(Color.AliceBlue);
                _excelWorksheet.Cells[fila, columna].Style.Fill.BackgroundColor.SetColor(BackgroundColor);
            }
            else
            {
                _excelWorksheet.Cells[fila, columna].Style.Fill.PatternType = ExcelFillStyle.Solid;
                _excelWorksheet.Cells[fila, columna].Value = "";
                _excelWorksheet.Cells[fila, columna].Style.Border.Right.Color.SetColor(Color.AliceBlue);
                _excelWorksheet.Cells[fila, columna].Style.Border.Left.Color.SetColor(Color.AliceBlue);
                _excelWorksheet.Cells[fila, columna].Style.Border.Top.Color.SetColor(Color.AliceBlue);
                _excelWorksheet.Cells[fila, columna].Style.Border.Bottom.Color.SetColor(Color.AliceBlue);
                _excelWorksheet.Cells[fila, columna].Style.Fill.BackgroundColor.SetColor(BackgroundColor);
            }
        }

        /// <summary>
        /// Combines the thin black borders of setCellValueBorder with a caller-chosen font color
        /// and background color; the value is stored as text.
        /// </summary>
        public void setCellValueBorderAndFontColorAndBackgroundColor(int fila, int columna, Object value, Color xlColorFont, Color BackgroundColor)
        {
            if (value != null)
            {
                _excelWorksheet.Cells[fila, columna].Style.Fill.PatternType = ExcelFillStyle.Solid;
                _excelWorksheet.Cells[fila, columna].Value = value.ToString();
                _excelWorksheet.Cells[fila, columna].Style.Border.Right.Style = ExcelBorderStyle.Thin;
                _excelWorksheet.Cells[fila, columna].Style.Border.Right.Color.SetColor(Color.Black);
                _excelWorksheet.Cells[fila, columna].Style.Border.Left.Style = ExcelBorderStyle.Thin;
                _excelWorksheet.Cells[fila, columna].Style.Border.Left.Color.SetColor(Color.Black);
                _excelWorksheet.Cells[fila, columna].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                _excelWorksheet.Cells[fila, columna].Style.Border.Top.Color.SetColor(Color.Black);
                _excelWorksheet.Cells[fila, columna].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                _excelWorksheet.Cells[fila, columna].Style.Border.Bottom.Color.SetColor(Color.Black);
                // Font and fill colors are set after the borders and apply to the same cell
                // whether or not value was null.
                _excelWorksheet.Cells[fila, columna].Style.Font.Color.SetColor(xlColorFont);
                _excelWorksheet.Cells[fila, columna].Style.Fill.BackgroundColor.SetColor(BackgroundColor);
            }
            else
            {
                _excelWorksheet.Cells[fila, columna].Style.Fill.PatternType = ExcelFillStyle.Solid;
                _excelWorksheet.Cells[fila, columna].Value = "";
                _excelWorksheet.Cells[fila, columna].Style.Border.Right.Style = ExcelBorderStyle.Thin;
                _excelWorksheet.Cells[fila, columna].Style.Border.Right.Color.SetColor(Color.Black);
                _excelWorksheet.Cells[fila, columna].Style.Border.Left.Style = ExcelBorderStyle.Thin;
                _excelWorksheet.Cells[fila, columna].Style.Border.Left.Color.SetColor(Color.Black);
                _excelWorksheet.Cells[fila, columna].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                _excelWorksheet.Cells[fila, columna].Style.Border.Top.Color.SetColor(Color.Black);
                _excelWorksheet.Cells[fila, columna].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                _excelWorksheet.Cells[fila, columna].Style.Border.Bottom.Color.SetColor(Color.Black);
                _excelWorksheet.Cells[fila, columna].Style.Font.Color.SetColor(xlColorFont);
                _excelWorksheet.Cells[fila, columna].Style.Fill.BackgroundColor.SetColor(BackgroundColor);
            }
        }

        /// <summary>
        /// Cell styling matches the previous method but the raw value is kept, and the number
        /// format then goes on the whole column, not just this cell. A later call for the same
        /// column with another format replaces it for every row in that column.
        /// </summary>
        public void setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(int fila, int columna, Object value, Color xlColorFont, Color BackgroundColor, string numberFormat = null)
        {
            if (value != null)
            {
                _excelWorksheet.Cells[fila, columna].Style.Fill.PatternType = ExcelFillStyle.Solid;
                _excelWorksheet.Cells[fila, columna].Value = value;
                _excelWorksheet.Cells[fila, columna].Style.Border.Right.Style = ExcelBorderStyle.Thin;
                _excelWorksheet.Cells[fila, columna].Style.Border.Right.Color.SetColor(Color.Black);
                _excelWorksheet.Cells[fila, columna].Style.Border.Left.Style = ExcelBorderStyle.Thin;
                _excelWorksheet.Cells[fila, columna].Style.Border.Left.Color.SetColor(Color.Black);
                _excelWorksheet.Cells[fila, columna].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                _excelWorksheet.Cells[fila, columna].Style.Border.Top.Color.SetColor(Color.Black);
                _excelWorksheet.Cells[fila, columna].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                _excelWorksheet.Cells[fila, columna].Style.Border.Bottom.Color.SetColor(Color.Black);
                _excelWorksheet.Cells[fila, columna].Style.Font.Color.SetColor(xlColorFont);
                _excelWorksheet.Cells[fila, columna].Style.Fill.BackgroundColor.SetColor(BackgroundColor);
            }
            else
            {
                _excelWorksheet.Cells[fila, columna].Style.Fill.PatternType = ExcelFillStyle.Solid;
                _excelWorksheet.Cells[fila, columna].Value = "";
                _excelWorksheet.Cells[fila, columna].Style.Border.Right.Style = ExcelBorderStyle.Thin;
                _excelWorksheet.Cells[fila, columna].Style.Border.Right.Color.SetColor(Color.Black);
                _excelWorksheet.Cells[fila, columna].Style.Border.Left.Style = ExcelBorderStyle.Thin;
                _excelWorksheet.Cells[fila, columna].Style.Border.Left.Color.SetColor(Color.Black);
                _excelWorksheet.Cells[fila, columna].Style.Border.Top.Style = ExcelBorderStyle.Thin;
                _excelWorksheet.Cells[fila, columna].Style.Border.Top.Color.SetColor(Color.Black);
                _excelWorksheet.Cells[fila, columna].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                _excelWorksheet.Cells[fila, columna].Style.Border.Bottom.Color.SetColor(Color.Black);
                _excelWorksheet.Cells[fila, columna].Style.Font.Color.SetColor(xlColorFont);
                _excelWorksheet.Cells[fila, columna].Style.Fill.BackgroundColor.SetColor(BackgroundColor);
            }
            // Null or empty numberFormat falls back to NUMBER_FORMAT, so passing "" behaves the
            // same as leaving the argument out.
            if (string.IsNullOrEmpty(numberFormat))
            {
                _excelWorksheet.Column(columna).Style.Numberformat.Format = NUMBER_FORMAT;
            }
            else
            {
                _excelWorksheet.Column(columna).Style.Numberformat.Format = numberFormat;
            }
        }

        /// <summary>
        /// Sets only the column width, in Excel width units; the int is assigned straight to the
        /// EPPlus width property.
        /// </summary>
        public void setCellValueColFormatToWith(int columna, int with)
        {
            _excelWorksheet.Column(columna).Width = with;
        }

        /// <summary>
        /// Column-wide form: width and horizontal alignment both apply to every cell in the column.
        /// </summary>
        public void setCellValueColFormatToWithAndAlignmenHorizontal(int columna, int with, ExcelHorizontalAlignment aligmenHorizontal)
        {

            _excelWorksheet.Column(columna).Width = with;
            _excelWorksheet.Column(columna).Style.HorizontalAlignment = aligmenHorizontal;
        }

        /// <summary>
        /// Overload with a row: width still applies to the whole column, since Excel has no
        /// per-cell width, but alignment is set on the one cell only.
        /// </summary>
        public void setCellValueColFormatToWithAndAlignmenHorizontal(int fila, int columna, int with, ExcelHorizontalAlignment aligmenHorizontal)
        {

            _excelWorksheet.Column(columna).Width = with;
            _excelWorksheet.Cells[fila, columna].Style.HorizontalAlignment = aligmenHorizontal;
        }

        /// <summary>
        /// Column-wide width, font color and alignment; every cell in the column picks up these
        /// styles unless a cell sets its own.
        /// </summary>
        public void setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(int columna, int with, ExcelHorizontalAlignment aligmenHorizontal, Color xlColor)
        {
            _excelWorksheet.Column(columna).Width = with;
            _excelWorksheet.Column(columna).Style.Font.Color.SetColor(xlColor);
            _excelWorksheet.Column(columna).Style.HorizontalAlignment = aligmenHorizontal;
        }

        /// <summary>
        /// Sets the column width, then styles the single cell: white font, the given alignment, a
        /// solid fill, and thin black borders on all four sides.
        /// </summary>
        public void setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(int fila, int columna, int with, ExcelHorizontalAlignment aligmenHorizontal, Color xlColor)
        {
            _excelWorksheet.Column(columna).Width = with;
            // Font color is fixed to white here; the xlColor argument does not reach this line.
            _excelWorksheet.Cells[fila, columna].Style.Font.Color.SetColor(Color.White);
            _excelWorksheet.Cells[fila, columna].Style.HorizontalAlignment = aligmenHorizontal;
            _excelWorksheet.Cells[fila, columna].Style.Fill.PatternType = ExcelFillStyle.Solid;
            // Writing an empty string here replaces whatever the cell held, so any call that fills
            // in the real value has to come after this one.
            _excelWorksheet.Cells[fila, columna].Value = "";
            _excelWorksheet.Cells[fila, columna].Style.Border.Right.Style = ExcelBorderStyle.Thin;
            _excelWorksheet.Cells[fila, columna].Style.Border.Right.Color.SetColor(Color.Black);
            _excelWorksheet.Cells[fila, columna].Style.Border.Left.Style = ExcelBorderStyle.Thin;
            _excelWorksheet.Cells[fila, columna].Style.Border.Left.Color.SetColor(Color.Black);
            _excelWorksheet.Cells[fila, columna].Style.Border.Top.Style = ExcelBorderStyle.Thin;
            _excelWorksheet.Cells[fila, columna].Style.Border.Top.Color.SetColor(Color.Black);
            _excelWorksheet.Cells[fila, columna].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
            _excelWorksheet.Cells[fila, columna].Style.Border.Bottom.Color.SetColor(Color.Black);
        }

        /// <summary>
        /// Like the previous overload, but the borders use the fixed RGB color 65, 71, 72 instead
        /// of black. The cell is cleared to an empty string and given a white font and the given
        /// alignment.
        /// </summary>
        public void setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(int fila, int columna, int with, ExcelHorizontalAlignment aligmenHorizontal, Color xlColor)
        {
            _excelWorksheet.Column(columna).Width = with;
            _excelWorksheet.Cells[fila, columna].Style.Fill.PatternType = ExcelFillStyle.Solid;
            _excelWorksheet.Cells[fila, columna].Value = "";
            _excelWorksheet.Cells[fila, columna].Style.Border.Right.Style = ExcelBorderStyle.Thin;
            // The same FromArgb(65, 71, 72) value is repeated for each side; changing the border
            // color means editing all four lines.
            _excelWorksheet.Cells[fila, columna].Style.Border.Right.Color.SetColor(Color.FromArgb(65, 71, 72));
            _excelWorksheet.Cells[fila, columna].Style.Border.Left.Style = ExcelBorderStyle.Thin;
            _excelWorksheet.Cells[fila, columna].Style.Border.Left.Color.SetColor(Color.FromArgb(65, 71, 72));
            _excelWorksheet.Cells[fila, columna].Style.Border.Top.Style = ExcelBorderStyle.Thin;
            _excelWorksheet.Cells[fila, columna].Style.Border.Top.Color.SetColor(Color.FromArgb(65, 71, 72));
            _excelWorksheet.Cells[fila, columna].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
            _excelWorksheet.Cells[fila, columna].Style.Border.Bottom.Color.SetColor(Color.FromArgb(65, 71, 72));
            _excelWorksheet.Cells[fila, columna].Style.Font.Color.SetColor(Color.White);
            _excelWorksheet.Cells[fila, columna].Style.HorizontalAlignment = aligmenHorizontal;
        }

        /// <summary>
        /// Same cell styling as the Predeterminado method, plus a number format applied to the
        /// whole column, so the format reaches every row of that column.
        /// </summary>
        public void setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(int fila, int columna, int with, ExcelHorizontalAlignment aligmenHorizontal, Color xlColor, string numberFormat = null)
        {
            _excelWorksheet.Column(columna).Width = with;
            _excelWorksheet.Cells[fila, columna].Style.Fill.PatternType = ExcelFillStyle.Solid;
            _excelWorksheet.Cells[fila, columna].Value = "";
            _excelWorksheet.Cells[fila, columna].Style.Border.Right.Style = ExcelBorderStyle.Thin;
            _excelWorksheet.Cells[fila, columna].Style.Border.Right.Color.SetColor(Color.FromArgb(65, 71, 72));
            _excelWorksheet.Cells[fila, columna].Style.Border.Left.Style = ExcelBorderStyle.Thin;
            _excelWorksheet.Cells[fila, columna].Style.Border.Left.Color.SetColor(Color.FromArgb(65, 71, 72));
            _excelWorksheet.Cells[fila, columna].Style.Border.Top.Style = ExcelBorderStyle.Thin;
            _excelWorksheet.Cells[fila, columna].Style.Border.Top.Color.SetColor(Color.FromArgb(65, 71, 72));
            _excelWorksheet.Cells[fila, columna].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
            _excelWorksheet.Cells[fila, columna].Style.Border.Bottom.Color.SetColor(Color.FromArgb(65, 71, 72));
            _excelWorksheet.Cells[fila, columna].Style.Font.Color.SetColor(Color.White);
            _excelWorksheet.Cells[fila, columna].Style.HorizontalAlignment = aligmenHorizontal;
            // Null or empty numberFormat falls back to NUMBER_FORMAT; this runs after the cell was
            // cleared, so the format waits for a value written later.
            if (string.IsNullOrEmpty(numberFormat))
            {
                _excelWorksheet.Column(columna).Style.Numberformat.Format = NUMBER_FORMAT;
            }
            else
            {
                _excelWorksheet.Column(columna).Style.Numberformat.Format = numberFormat;
            }
        }

        /// <summary>
        /// Column-wide width, alignment, font color and number format; numberFormat has no default
        /// here, but null or empty still falls back to NUMBER_FORMAT.
        /// </summary>
        public void setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumber(int columna, int with, ExcelHorizontalAlignment aligmenHorizontal, Color xlColor, string numberFormat)
        {
            _excelWorksheet.Column(columna).Width = with;
            _excelWorksheet.Column(columna).Style.HorizontalAlignment = aligmenHorizontal;
            _excelWorksheet.Column(columna).Style.Font.Color.SetColor(xlColor);
            if (string.IsNullOrEmpty(numberFormat))
            {
                _excelWorksheet.Column(columna).Style.Numberformat.Format = NUMBER_FORMAT;
            }
            else
            {
                _excelWorksheet.Column(columna).Style.Numberformat.Format = numberFormat;
            }
        }

        /// <summary>
        /// Column-wide width, alignment and number format with an optional format; leaving it out
        /// applies NUMBER_FORMAT to the whole column.
        /// </summary>
        public void setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(int columna, int with, ExcelHorizontalAlignment aligmenHorizontal, string numberFormat = null)
        {
            _excelWorksheet.Column(columna).Width = with;
            _excelWorksheet.Column(columna).Style.HorizontalAlignment = aligmenHorizontal;
            if (string.IsNullOrEmpty(numberFormat))
            {
                _excelWorksheet.Column(columna).Style.Numberformat.Format = NUMBER_FORMAT;
            }
            else
            {
                _excelWorksheet.Column(columna).Style.Numberformat.Format = numberFormat;
            }
        }

        /// <summary>
        /// Row overload: width is column-wide, but alignment and number format are set only on the
        /// given cell, so other rows of the column keep their own format.
        /// </summary>
        public void setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(int fila, int columna, int with, ExcelHorizontalAlignment aligmenHorizontal, string numberFormat = null)
        {
            _excelWorksheet.Column(columna).Width = with;
            _excelWorksheet.Cells[fila, columna].Style.HorizontalAlignment = aligmenHorizontal;
            if (string.IsNullOrEmpty(numberFormat))
            {
                // Null or empty numberFormat falls back to NUMBER_FORMAT, here for this one cell
                // only.
                _excelWorksheet.Cells[fila, columna].Style.Numberformat.Format = NUMBER_FORMAT;
            }
            else
            {
                _excelWorksheet.Cells[fila, columna].Style.Numberformat.Format = numberFormat;
            }
        }

        /// <summary>
        /// Writes a text header in row 1 and returns columna + 1 so calls can chain: starting at 1,
        /// writing "A" fills A1 and returns 2, and the next call fills B1. value must not be null,
        /// because ToString is called on it directly.
        /// </summary>
        public int setCellValueHeader(int columna, Object value)
        {
            // Row is fixed at 1; use setCellValueHeaderFila for headers on other rows.
            var fila = 1;
            _excelWorksheet.Cells[fila, columna].Value = value.ToString();
            // Only the local copy of the argument is incremented; the caller gets the next column
            // through the return value.
            columna++;
            return columna;
        }

        /// <summary>
        /// Same as setCellValueHeader but on a caller-chosen row; returns the next column index,
        /// and value must not be null.
        /// </summary>
        public int setCellValueHeaderFila(int fila, int columna, Object value)
        {
            _excelWorksheet.Cells[fila, columna].Value = value.ToString();
            columna++;
            return columna;
        }

        /// <summary>
        /// Writes a row-1 header with a solid fill in the given color and returns the next column;
        /// despite the name, no border is set.
        /// </summary>
        public int setCellValueHeaderBorderColor(int columna, Object value, Color BackgroundColor)
        {
            var fila = 1;
            _excelWorksheet.Cells[fila, columna].Value = value.ToString();
            _excelWorksheet.Cells[fila, columna].Style.Fill.PatternType = ExcelFillStyle.Solid;
            _excelWorksheet.Cells[fila, columna].Style.Fill.BackgroundColor.SetColor(BackgroundColor);
            columna++;
            return columna;
        }

        /// <summary>
        /// Overload on a given row with the same text, fill and return rule; value must not be
        /// null.
        /// </summary>
        public int setCellValueHeaderBorderColor(int fila, int columna, Object value, Color BackgroundColor)
        {
            _excelWorksheet.Cells[fila, columna].Value = value.ToString();
            _excelWorksheet.Cells[fila, columna].Style.Fill.PatternType = ExcelFillStyle.Solid;
            _excelWorksheet.Cells[fila, columna].Style.Fill.BackgroundColor.SetColor(BackgroundColor);
            columna++;
            return columna;
        }

        /// <summary>
        /// Row-1 header with background fill, font color and thin borders on all four sides. The
        /// borders take the font color, so one argument controls both text and border color.
        /// Returns columna + 1 for chaining.
        /// </summary>
        public int setCellValueHeaderBorderColorFontColor(int columna, Object value, Color BackgroundColor, Color FontColor)
        {
            var fila = 1;
            _excelWorksheet.Cells[fila, columna].Value = value.ToString();
            _excelWorksheet.Cells[fila, columna].Style.Fill.PatternType = ExcelFillStyle.Solid;
            _excelWorksheet.Cells[fila, columna].Style.Fill.BackgroundColor.SetColor(BackgroundColor);
            _excelWorksheet.Cells[fila, columna].Style.Font.Color.SetColor(FontColor);
            _excelWorksheet.Cells[fila, columna].Style.Border.Right.Style = ExcelBorderStyle.Thin;
            _excelWorksheet.Cells[fila, columna].Style.Border.Right.Color.SetColor(FontColor);
            _excelWorksheet.Cells[fila, columna].Style.Border.Left.Style = ExcelBorderStyle.Thin;
            _excelWorksheet.Cells[fila, columna].Style.Border.Left.Color.SetColor(FontColor);
            _excelWorksheet.Cells[fila, columna].Style.Border.Top.Style = ExcelBorderStyle.Thin;
            _excelWorksheet.Cells[fila, columna].Style.Border.Top.Color.SetColor(FontColor);
            _excelWorksheet.Cells[fila, columna].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
            _excelWorksheet.Cells[fila, columna].Style.Border.Bottom.Color.SetColor(FontColor);
            columna++;
            return columna;
        }

        /// <summary>
        /// Header on a given row with font color and thin borders in that same color; no fill is
        /// applied in this method, so the BackgroundColor argument has no effect on the cell.
        /// Returns the next column index.
        /// </summary>
        public int setCellValueHeaderBorderColorFontColorFila(int fila, int columna, object value, Color BackgroundColor, Color FontColor)
        {
            _excelWorksheet.Cells[fila, columna].Value = value.ToString();
            _excelWorksheet.Cells[fila, columna].Style.Font.Color.SetColor(FontColor);
            _excelWorksheet.Cells[fila, columna].Style.Border.Right.Style = ExcelBorderStyle.Thin;
            _excelWorksheet.Cells[fila, columna].Style.Border.Right.Color.SetColor(FontColor);
            _excelWorksheet.Cells[fila, columna].Style.Border.Left.Style = ExcelBorderStyle.Thin;
            _excelWorksheet.Cells[fila, columna].Style.Border.Left.Color.SetColor(FontColor);
            _excelWorksheet.Cells[fila, columna].Style.Border.Top.Style = ExcelBorderStyle.Thin;
            _excelWorksheet.Cells[fila, columna].Style.Border.Top.Color.SetColor(FontColor);
            _excelWorksheet.Cells[fila, columna].Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
            _excelWorksheet.Cells[fila, columna].Style.Border.Bottom.Color.SetColor(FontColor);
            columna++;
            return columna;
        }
        /// <summary>
        /// Releases the sheet and then the package; call it only after save, since the workbook is
        /// no longer usable afterwards, and only after init, because _excelWorksheet is null until
        /// then.
        /// </summary>
        public void Dispose()
        {
            // The sheet is disposed before the package that owns it.
            _excelWorksheet.Dispose();
            _excelPackage.Dispose();
        }
    }
}
