/*
 * Binds the generic contract to EPPlus and System.Drawing: Color for colors,
 * ExcelHorizontalAlignment for alignment, ExcelWorksheet as the worksheet and ExcelPackage as the
 * workbook. It adds overloads that take fila before columna where the base versions take only a
 * column. It also adds header variants with background and font colors, which return an int like
 * setCellValueHeader.
 */
using OfficeOpenXml;
using OfficeOpenXml.Style;
using System.Drawing;

namespace Reporteador.src
{
    public interface IReporteadorEPPlus : IReporteador<Color, ExcelHorizontalAlignment, ExcelWorksheet, ExcelPackage>
    {
        void setCellValueBorderNumber(int fila, int columna, object value);
        int setCellValueHeaderBorderColor(int columna, object value, Color BackgroundColor);

        int setCellValueHeaderBorderColorFontColor(int columna, object value, Color BackgroundColor, Color FontColor);
        int setCellValueHeaderBorderColor(int fila, int columna, object value, Color BackgroundColor);

        int setCellValueHeaderFila(int fila, int columna, object value);

        int setCellValueHeaderBorderColorFontColorFila(int fila, int columna, object value, Color BackgroundColor, Color FontColor);

        void setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColor(int fila, int columna, int with, ExcelHorizontalAlignment aligmenHorizontal, Color xlColor);

        void setCellValueColFormatToWithAndAlignmenHorizontalAndFormatNumber(int fila, int columna, int with, ExcelHorizontalAlignment aligmenHorizontal, string numberFormat = null);

        void setCellValueColFormatToWithAndAlignmenHorizontal(int fila, int columna, int with, ExcelHorizontalAlignment aligmenHorizontal);

        /// <summary>
        /// This repeats the base setCellValueBorder signature with the last parameter named p;
        /// since the signatures match, one public method in an implementing class satisfies both.
        /// </summary>
        void setCellValueBorder(int fila, int columna, object p);

        void setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorPredeterminado(int fila, int columna, int with, ExcelHorizontalAlignment aligmenHorizontal, Color xlColor);

        void setCellValueColFormatToWithAndAlignmenHorizontalAndFontXColorFormatNumerPredeterminado(int fila, int columna, int with, ExcelHorizontalAlignment aligmenHorizontal, Color xlColor, string numberFormat = null);
    }
}
