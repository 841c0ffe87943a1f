/*
 * A generic spreadsheet-writing contract. A sheet is named through init, and cells and headers get
 * values with border, font color, background and number-format variants. Column methods take a
 * width and a horizontal alignment, and save takes a path. T is the color type, C the alignment, D
 * the worksheet and A the workbook, which getWorksheet and getWorkBook expose to callers.
 */
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System;

namespace Reporteador.src
{
    public interface IReporteador<T, C, D, A> : IDisposable
    {
        void init(string sheetName);
        void save(string path);
        void setCellValue(int row, int col, object value);

        void setCellValueBorder(int fila, int columna, object value);

        void setCellValueBorderAndBackgroundColor(int fila, int columna, object value, T BackgroundColor);

        void setCellValueBorderAndFontColorAndBackgroundColor(int fila, int columna, object value, T xlColorFont, T BackgroundColor);
        /// <summary>
        /// numberFormat defaults to null, so callers may pass only the value and the two colors.
        /// </summary>
        void setCellValueBorderAndFontColorAndBackgroundColorAndFormatNumber(int fila, int columna, object value, T xlColorFont, T BackgroundColor, string numberFormat = null);

        int setCellValueHeader(int columna, object value);

        void setCellValueColFormatToWith(int columna, int with);
        void setCellValueColFormatToWithAndAlignmenHorizontal(int columna, int with, C aligmenHorizontal);
        void setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(int columna, int with, C aligmenHorizontal, T xlColor);

        void setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(int columna, int with, C aligmenHorizontal, string numberFormat = null);
        void setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumber(int columna, int with, C aligmenHorizontal, T xlColor, string numberFormat);
        A getWorkBook();
        D getWorksheet();
    }
}
