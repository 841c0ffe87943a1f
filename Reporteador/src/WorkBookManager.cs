/*
 * Wraps one ClosedXML workbook and a current worksheet behind IReporteadorClosedXML, so report
 * writers can fill and style cells by row and column. init must run before any cell or column
 * method, because they all write through the worksheet it sets. Each later init adds another sheet
 * and sends writes to it. Cell setters write the value's ToString text, or an empty string for
 * null, then apply thin borders and any colors and number formats; column setters style the whole
 * column. save writes the workbook to disk and Dispose releases it.
 */
using ClosedXML.Excel;

namespace Reporteador.src
{
    public class WorkBookManager : IReporteadorClosedXML
    {
        /// <summary>
        /// Null until init runs; before then the cell and column methods throw
        /// NullReferenceException.
        /// </summary>
        private IXLWorksheet _worksheet;

        private XLWorkbook _workbook;

        private string _pathFile;

        public WorkBookManager()
        {
            _workbook = new XLWorkbook();
        }

        /// <summary>
        /// Adds a new sheet and makes it current; ClosedXML rejects a sheet name already in the
        /// workbook.
        /// </summary>
        public void init(string sheetName)
        {
            _worksheet = _workbook.Worksheets.Add(sheetName);
        }

        /// <summary>
        /// Only WorkBookException is caught and dropped, and then the method returns normally. Any
        /// other exception from SaveAs reaches the caller.
        /// </summary>
        public void save(string pathFile)
        {
            try
            {
                _workbook.SaveAs(pathFile);
            }
            catch (WorkBookException)
            {
            }
        }

        /// <summary>
        /// Writes the ToString text, so a double is formatted with the current culture before it
        /// reaches the cell. A null value sets the cell to an empty string and leaves its style as
        /// it was.
        /// </summary>
        public void setCellValue(int fila, int columna, object value)
        {
            if (value != null)
                _worksheet.Cell(fila, columna).Value = value.ToString();
            else
                _worksheet.Cell(fila, columna).Value = "";
        }

        /// <summary>
        /// Same as setCellValue plus a thin border on every side. The border is applied for null
        /// values too, so empty cells still appear boxed.
        /// </summary>
        public void setCellValueBorder(int fila, int columna, object value)
        {
            if (value != null)
            {
                _worksheet.Cell(fila, columna).Value = value.ToString();
                _worksheet.Cell(fila, columna).Style.Border.RightBorder = XLBorderStyleValues.Thin;
                _worksheet.Cell(fila, columna).Style.Border.LeftBorder = XLBorderStyleValues.Thin;
                _worksheet.Cell(fila, columna).Style.Border.InsideBorder = XLBorderStyleValues.Thin;
                _worksheet.Cell(fila, columna).Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
            }
            else
            {
                _worksheet.Cell(fila, columna).Value = "";
                _worksheet.Cell(fila, columna).Style.Border.RightBorder = XLBorderStyleValues.Thin;
                _worksheet.Cell(fila, columna).Style.Border.LeftBorder = XLBorderStyleValues.Thin;
                _worksheet.Cell(fila, columna).Style.Border.InsideBorder = XLBorderStyleValues.Thin;
                _worksheet.Cell(fila, columna).Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
            }
        }

        /// <summary>
        /// Same as setCellValueBorder, then sets the fill to BackgroundColor for both null and
        /// non-null values.
        /// </summary>
        public void setCellValueBorderAndBackgroundColor(int fila, int columna, object value, XLColor BackgroundColor)
        {
            if (value != null)
            {
                _worksheet.Cell(fila, columna).Value = value.ToString();
                _worksheet.Cell(fila, columna).Style.Border.RightBorder = XLBorderStyleValues.Thin;
                _worksheet.Cell(fila, columna).Style.Border.LeftBorder = XLBorderStyleValues.Thin;
                _worksheet.Cell(fila, columna).Style.Border.InsideBorder = XLBorderStyleValues.Thin;
                _worksheet.Cell(fila, columna).Style.Border.OutsideBorder = XLBorderStyleValues.Thin;

                _worksheet.Cell(fila, columna).Style.Fill.BackgroundColor = BackgroundColor;
            }
            else
            {
                _worksheet.Cell(fila, columna).Value = "";
                _worksheet.Cell(fila, columna).Style.Border.RightBorder = XLBorderStyleValues.Thin;
                _worksheet.Cell(fila, columna).Style.Border.LeftBorder = XLBorderStyleValues.Thin;
                _worksheet.Cell(fila, columna).Style.Border.InsideBorder = XLBorderStyleValues.Thin;
                _worksheet.Cell(fila, columna).Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
                _worksheet.Cell(fila, columna).Style.Fill.BackgroundColor = BackgroundColor;
            }
        }

        /// <summary>
        /// Null colors fall back to defaults: a fixed fill from XLColor.FromHtml and a white font.
        /// The null and non-null value branches differ only in the text written.
        /// </summary>
        public void setCellValueBorderAndFontColorAndBackgroundColor(int fila, int columna, object value,
            XLColor xlColorFont = null, XLColor BackgroundColor = null)
        {
            if (value != null)
            {
                _worksheet.Cell(fila, columna).Value = value.ToString();
                _worksheet.Cell(fila, columna).Style.Border.RightBorder = XLBorderStyleValues.Thin;
                _worksheet.Cell(fila, columna).Style.Border.LeftBorder = XLBorderStyleValues.Thin;
                _worksheet.Cell(fila, columna).Style.Border.InsideBorder = XLBorderStyleValues.Thin;
                _worksheet.Cell(fila, columna).Style.Border.OutsideBorder = XLBorderStyleValues.Thin;

                if (BackgroundColor != null)
                {
                    _worksheet.Cell(fila, columna).Style.Fill.BackgroundColor = BackgroundColor;
                }
                else
                {
                    _worksheet.Cell(fila, columna).Style.Fill.BackgroundColor = XLColor.FromHtml("65,71,72");
                }

                if (xlColorFont != null)
                {
                    _worksheet.Cell(fila, columna).Style.Font.FontColor = xlColorFont;
                }
                else
                {
                    _worksheet.Cell(fila, columna).Style.Font.FontColor = XLColor.White;
                }
            }
            else
            {
                _worksheet.Cell(fila, columna).Value = "";
                _worksheet.Cell(fila, columna).Style.Border.RightBorder = XLBorderStyleValues.Thin;
                _worksheet.Cell(fila, columna).Style.Border.LeftBorder = XLBorderStyleValues.Thin;
                _worksheet.Cell(fila, columna).Style.Border.InsideBorder = XLBorderStyleValues.Thin;
                _worksheet.Cell(fila, columna).Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
                if (BackgroundColor != null)
                {
                    _worksheet.Cell(fila, columna).Style.Fill.BackgroundColor = BackgroundColor;
                }
                else
                {
                    _worksheet.Cell(fila, columna).Style.Fill.BackgroundColor = XLColor.FromHtml("65,71,72");
                }

                if (xlColorFont != null)
                {
                    _worksheet.Cell(fila, columna).Style.Font.FontColor = xlColorFont;
                }
                else
                {
                    _worksheet.Cell(fila, columna).Style.Font.FontColor = XLColor.White;
                }
            }
        }

        /// <summary>
        /// Runs the full border and color setup first, then sets numberFormat only when it is
        /// non-null; a null format leaves the cell's existing format.
        /// </summary>
        public void setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(int fila, int columna, object value,
            XLColor xlColorFont, XLColor BackgroundColor, string numberFormat = null)
        {
            setCellValueBorderAndFontColorAndBackgroundColor(fila, columna, value, xlColorFont, BackgroundColor);
            if (numberFormat != null)
            {
                _worksheet.Cell(fila, columna).Style.NumberFormat.Format = numberFormat;
            }
        }

        /// <summary>
        /// Always writes to row 1 and returns the next column so headers can be chained, e.g.
        /// starting at 3 writes column 3 and returns 4. value must be non-null because ToString is
        /// called on it directly.
        /// </summary>
        public int setCellValueHeader(int columna, object value)
        {
            var fila = 1;
            _worksheet.Cell(fila, columna).Value = value.ToString();
            columna += 1;
            return columna;
        }

        /// <summary>
        /// The width applies to the entire column.
        /// </summary>
        public void setCellValueColFormatToWith(int columna, int with)
        {
            _worksheet.Column(columna).Width = with;
        }

        public void setCellValueColFormatToWithAndAlignmenHorizontal(int columna, int with,
            XLAlignmentHorizontalValues aligmenHorizontal)
        {
            _worksheet.Column(columna).Width = with;
            _worksheet.Column(columna).Style.Alignment.SetHorizontal(aligmenHorizontal);
        }

        /// <summary>
        /// Sets width, alignment and font color on the whole column; no number format is applied
        /// here.
        /// </summary>
        public void setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(int columna, int with,
            XLAlignmentHorizontalValues aligmenHorizontal, XLColor xlColor)
        {
            _worksheet.Column(columna).Width = with;
            _worksheet.Column(columna).Style.Alignment.SetHorizontal(aligmenHorizontal);
            _worksheet.Column(columna).Style.Font.FontColor = xlColor;
        }

        /// <summary>
        /// A null or empty numberFormat falls back to "$ #,##0.00####", which shows 2 to 6 decimals
        /// with a thousands separator, e.g. 1234.5 shows as $ 1,234.50.
        /// </summary>
        public void setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(int columna, int with,
            XLAlignmentHorizontalValues aligmenHorizontal, string numberFormat = null)
        {
            _worksheet.Column(columna).Width = with;
            _worksheet.Column(columna).Style.Alignment.SetHorizontal(aligmenHorizontal);
            if (string.IsNullOrEmpty(numberFormat))
                _worksheet.Column(columna).Style.NumberFormat.Format = "$ #,##0.00####";
            else
                _worksheet.Column(columna).Style.NumberFormat.Format = numberFormat;
        }

        /// <summary>
        /// Uses the same fallback format as the method above and also sets a font color for the
        /// whole column.
        /// </summary>
        public void setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumber(int columna, int with,
            XLAlignmentHorizontalValues aligmenHorizontal, XLColor xlColor, string numberFormat)
        {
            _worksheet.Column(columna).Width = with;
            _worksheet.Column(columna).Style.Alignment.SetHorizontal(aligmenHorizontal);
            _worksheet.Column(columna).Style.Font.FontColor = xlColor;
            if (string.IsNullOrEmpty(numberFormat))
                _worksheet.Column(columna).Style.NumberFormat.Format = "$ #,##0.00####";
            else
                _worksheet.Column(columna).Style.NumberFormat.Format = numberFormat;
        }

        /// <summary>
        /// Returns the live workbook, so changes made through it are included in the next save.
        /// </summary>
        public IXLWorkbook getWorkBook()
        {
            return _workbook;
        }

        public IXLWorksheet getWorksheet()
        {
            return _worksheet;
        }

        /// <summary>
        /// Disposes the workbook only when disposing is true and then nulls the field, so a second
        /// Dispose does nothing. After that, init and save throw on the null workbook.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _workbook?.Dispose();
                _workbook = null;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
    }
}
