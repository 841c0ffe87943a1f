/*
 * Paints every cell of a given worksheet row with a solid white background, through the worksheet
 * held by the workbook manager.
 */
using Reporteador.src.Parametros;

namespace Reporteador.src.IO.ReportePersonalizado.XLSX
{
    public partial class CrearBodyNomina
    {
        public void BGColor(int row, string status, string tipo)
        {
            // The fill pattern is set to solid first, so the background color on the next line
            // takes effect.
            _workbookManager.getWorksheet().Row(row).Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
            _workbookManager.getWorksheet().Row(row).Style.Fill.BackgroundColor.SetColor(System.Drawing.Color.White);
        }
    }
}
