/*
 * Reads the first worksheet of an Excel file into a DataTable of displayed cell texts. It then
 * converts the table to T by serializing it to JSON and deserializing that JSON. Json.NET writes a
 * DataTable as an array of objects keyed by column name, so T must be buildable from that shape,
 * such as a list of a class whose property names match the header texts.
 */
using Newtonsoft.Json;
using OfficeOpenXml;
using System;
using System.Data;
using System.IO;
using System.Linq;

namespace Common.src.Utilerias
{
    public class ExcelUtil
    {
        public static T ObtnerListaDesdeExcel<T>(string path, bool hasHeader = true)
        {
            using (var pck = new OfficeOpenXml.ExcelPackage())
            {
                using (var stream = File.OpenRead(path))
                {
                    pck.Load(stream);
                }
                var ws = pck.Workbook.Worksheets;
                var excelWorksheet = ws.First();
                var tbl = new DataTable();
                // Columns are created only for first-row cells with non-empty text. With hasHeader
                // false they are named by sheet column number, so the third cell becomes "Column
                // 3".
                foreach (var firstRowCell in excelWorksheet.Cells[1, 1, 1, excelWorksheet.Dimension.End.Column])
                {
                    if (!string.IsNullOrEmpty(firstRowCell.Text))
                    {
                        string firstColumn = $"Column {firstRowCell.Start.Column}";
                        tbl.Columns.Add(hasHeader ? firstRowCell.Text : firstColumn);
                    }
                }
                var startRow = hasHeader ? 2 : 1;
                for (int rowNum = startRow; rowNum <= excelWorksheet.Dimension.End.Row; rowNum++)
                {
                    // Each data row reads sheet columns 1 through the table's column count.
                    // cell.Start.Column - 1 maps sheet column 1 to table index 0, and every value
                    // is stored as text.
                    var wsRow = excelWorksheet.Cells[rowNum, 1, rowNum, tbl.Columns.Count];
                    DataRow row = tbl.Rows.Add();
                    foreach (var cell in wsRow)
                    {
                        row[cell.Start.Column - 1] = cell.Text;
                    }
                }
                // The JSON round trip performs the type conversion. Convert.ChangeType afterwards
                // receives an object that is already of type T.
                var jsonString = JsonConvert.SerializeObject(tbl);
                var myData = JsonConvert.DeserializeObject<T>(jsonString);
                return (T)Convert.ChangeType(myData, typeof(T));
            }
        }
    }
}
