// Stand-in for Aspose.Cells' Workbook (the library is not served): loads an .xlsx with EPPlus and
// saves the first worksheet as CSV. Only the members the reporter calls are here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using OfficeOpenXml;

namespace Aspose.Cells
{
    public enum SaveFormat
    {
        CSV,
        Xlsx
    }

    public class Workbook
    {
        private readonly string _path;

        public Workbook(string path)
        {
            if (!File.Exists(path)) throw new FileNotFoundException("No se encontró el libro", path);
            // Only checks that the file exists; unlike Aspose.Cells, which loads the workbook in
            // this constructor, the file is read only in Save, so a damaged file fails there.
            _path = path;
        }

        public void Save(string path, SaveFormat format)
        {
            if (format == SaveFormat.Xlsx)
            {
                File.Copy(_path, path, true);
                return;
            }

            using (var package = new ExcelPackage(new FileInfo(_path)))
            using (var writer = new StreamWriter(path, false, new UTF8Encoding(false)))
            {
                if (package.Workbook.Worksheets.Count == 0) return;
                var sheet = package.Workbook.Worksheets[1];
                if (sheet.Dimension == null) return;
                for (var row = 1; row <= sheet.Dimension.End.Row; row++)
                {
                    var fields = new List<string>();
                    for (var col = 1; col <= sheet.Dimension.End.Column; col++)
                    {
                        fields.Add(Quote(sheet.Cells[row, col].Text));
                    }
                    writer.WriteLine(string.Join(",", fields));
                }
            }
        }

        private static string Quote(string value)
        {
            if (value == null) return string.Empty;
            if (value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0) return value;
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }
    }
}
