/*
 * Turns a report workbook into a CSV file by one of three routes. Two of them save the workbook to
 * an .xlsx beside the target path and convert that file, one with Sylvan and one with Aspose.
 * ConvertToCsv instead reads the EPPlus worksheet in memory and writes quoted, comma-separated
 * rows itself. ToDelimitedString does the joining for that last route and works on any string
 * list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using Aspose.Cells;
using OfficeOpenXml;
using Sylvan.Data.Csv;
using Sylvan.Data.Excel;

namespace Reporteador.src.Utils
{
    public static class ConvertXlsxToCsvUtil
    {
        public static void convertToCSV(string path, IReporteadorEPPlus _workbookManager)
        {
            try
            {
                var pathXlsx = Path.ChangeExtension(path, ".xlsx");
                _workbookManager.save(pathXlsx);

                var excelReader = ExcelDataReader.Create(pathXlsx);
                // The writer buffers the rows; disposing it writes them out and closes the file.
                using (var writer = CsvDataWriter.Create(path))
                {
                    writer.Write(excelReader);
                }
                Thread.Sleep(500);
                // The reader is closed after the CSV is written and before File.Delete, so the
                // reader no longer holds the .xlsx open when it is deleted.
                excelReader.Close();
                File.Delete(pathXlsx);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static void asposeConvertToCSV(string path, IReporteadorEPPlus _workbookManager)
        {
            try
            {
                var pathXlsx = Path.ChangeExtension(path, ".xlsx");
                _workbookManager.save(pathXlsx);

                var workbook = new Workbook(pathXlsx);
                // Unlike convertToCSV, this route does not delete the intermediate .xlsx.
                workbook.Save(path, SaveFormat.CSV);
                Thread.Sleep(500);
            }
            catch (Exception)
            {
                throw;
            }
        }

        private static string DuplicateTicksForSql(this string s)
        {
            return s.Replace("'", "''");
        }

        /// <summary>
        /// Joins the items with delimiter, optionally wrapping each in qualifier and doubling
        /// single quotes; e.g. ["a","O'b"] with ",", qualifier "\"" and duplicateTicksForSQL gives
        /// "a","O''b". An empty list gives an empty string.
        /// </summary>
        public static string ToDelimitedString(
            this List<string> list, string delimiter = ":", bool insertSpaces = false, string qualifier = "",
            bool duplicateTicksForSQL = false)
        {
            var sb = new StringBuilder();
            for (var i = 0; i < list.Count; i++)
            {
                var val = duplicateTicksForSQL ? DuplicateTicksForSql(list[i]) : list[i];
                sb.Append(qualifier == string.Empty ? val : string.Format("{1}{0}{1}", val, qualifier));
                // The last element should not get the delimitter appended
                if (i >= list.Count - 1) continue;

                sb.Append(delimiter);
                // With insertSpaces the separator becomes the delimiter plus a space, e.g. "a: b".
                if (insertSpaces)
                    sb.Append(' ');
            }

            return sb.ToString();
        }

        /// <summary>
        /// Opens the StreamWriter with append set to true, so an existing file at path is extended
        /// rather than replaced. Rows run from 1 to the end of the worksheet's used Dimension.
        /// </summary>
        public static void ConvertToCsv(string path, IReporteadorEPPlus _workbookManager)
        {
            var pathXlsx = Path.ChangeExtension(path, ".xlsx");

            ExcelWorksheet worksheet = _workbookManager.getWorksheet();

            // EPPlus leaves Dimension null on a worksheet with no cells, so this needs at least
            // one populated cell.
            var maxColumnNumber = worksheet.Dimension.End.Column;
            var currentRow = new List<string>(maxColumnNumber);
            var totalRowCount = worksheet.Dimension.End.Row;
            var currentRowNum = 1;
            using (var sw = new StreamWriter(path, true, Encoding.UTF8))
                while (currentRowNum <= totalRowCount)
                {
                    BuildRow(worksheet, currentRow, currentRowNum, maxColumnNumber);
                    WriteRecordToFile(currentRow, sw, currentRowNum, totalRowCount);
                    currentRow.Clear();
                    currentRowNum++;
                }
        }

        private static void WriteRecordToFile(List<string> record, StreamWriter sw, int rowNumber, int totalRowCount)
        {
            // The cells arrive already quoted by AddCellValue, so no qualifier is passed here.
            var dataAsString = ToDelimitedString(record, ",", false);
            // The last row is written without a line terminator, so the file does not end in a
            // newline.
            if (rowNumber == totalRowCount)
                sw.Write(dataAsString);
            else
                sw.WriteLine(dataAsString);
        }

        private static void BuildRow(ExcelWorksheet worksheet, List<string> currentRow, int currentRowNum,
            int maxColumnNumber)
        {
            for (var currentColNum = 1; currentColNum <= maxColumnNumber; currentColNum++)
            {
                var cell = worksheet.Cells[currentRowNum, currentColNum];

                if (cell == null)
                    AddCellValue(string.Empty, currentRow);
                else
                    AddCellValue(GetCellText(cell), currentRow);
            }
        }

        private static string GetCellText(ExcelRangeBase cell)
        {
            return cell.Value == null ? string.Empty : cell.Value.ToString();
        }

        private static void AddCellValue(string s, List<string> record)
        {
            // Wraps every value in double quotes and doubles any embedded ones, e.g. say "hi"
            // becomes "say ""hi"""; a null gives "".
            record.Add($"{'"'}{s?.Replace("\"", "\"\"")}{'"'}");
        }
    }
}
