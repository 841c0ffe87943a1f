using ClosedXML.Excel;

namespace Reporteador.src
{
    /// <summary>
    /// Workbook writer over ClosedXML (WorkBookManager); the EPPlus counterpart is IReporteadorEPPlus.
    /// </summary>
    public interface IReporteadorClosedXML : IReporteador<XLColor, XLAlignmentHorizontalValues, IXLWorksheet, IXLWorkbook>
    {
    }
}
