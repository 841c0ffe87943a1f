// Stand-in for Microsoft.Reporting.WinForms.LocalReport (Report Viewer, which no registry serves).
// No .rdlc template is read: Render("PDF") lays out the report's name, the parameters set on it and
// the rows of its data sources as a plain PDF document, written by PDFsharp with uncompressed text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using PdfSharp;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using PdfSharp.Snippets.Font;

namespace Microsoft.Reporting.WinForms
{
    public class ReportParameterInfoCollection : ReadOnlyCollection<ReportParameterInfo>
    {
        internal ReportParameterInfoCollection(IList<ReportParameterInfo> list) : base(list)
        {
        }
    }

    public class LocalReport : IDisposable
    {
        private static readonly object FontLock = new object();
        private const string FontFamily = "Segoe WP";
        private const double Margin = 36;
        private const double ImageSize = 96;

        // Parameters in the order they were first set; setting one again replaces its values.
        private readonly List<ReportParameter> _parameters = new List<ReportParameter>();

        public string ReportPath { get; set; }

        /// <summary>
        /// Here the flag lets a parameter value that names an existing .jpg, .jpeg, .png or .bmp
        /// file be drawn as that image. In Report Viewer it only allows image items in the report
        /// to load external sources; parameter values are never drawn as images on their own.
        /// </summary>
        public bool EnableExternalImages { get; set; }

        public ReportDataSourceCollection DataSources { get; } = new ReportDataSourceCollection();

        /// <summary>
        /// Only the parameters set so far come back, each with its values, in the order they were
        /// first set. Report Viewer instead lists every parameter declared in the report
        /// definition, whether it has been set or not.
        /// </summary>
        public ReportParameterInfoCollection GetParameters()
        {
            return new ReportParameterInfoCollection(_parameters
                .Select(p => new ReportParameterInfo(p.Name, p.Values)).ToList());
        }

        /// <summary>
        /// Any name is accepted and stored here. Report Viewer fails when the name is not a
        /// parameter declared in the report definition.
        /// </summary>
        public void SetParameters(ReportParameter parameter)
        {
            if (parameter == null)
                throw new ArgumentNullException(nameof(parameter));
            int index = _parameters.FindIndex(p => p.Name == parameter.Name);
            if (index >= 0)
                _parameters[index] = parameter;
            else
                _parameters.Add(parameter);
        }

        public void SetParameters(IEnumerable<ReportParameter> parameters)
        {
            foreach (ReportParameter parameter in parameters)
                SetParameters(parameter);
        }

        /// <summary>
        /// deviceInfo is ignored, and "PDF" is the only format rendered. Report Viewer also renders
        /// other formats such as Excel, Word and Image, and reads page and output settings from
        /// deviceInfo.
        /// </summary>
        public byte[] Render(string format, string deviceInfo, out string mimeType, out string encoding,
            out string fileNameExtension, out string[] streams, out Warning[] warnings)
        {
            if (!string.Equals(format, "PDF", StringComparison.OrdinalIgnoreCase))
                throw new LocalProcessingException($"Formato de salida no soportado: {format}");
            if (string.IsNullOrEmpty(ReportPath))
                throw new LocalProcessingException("No se ha especificado la definición del reporte (ReportPath).");

            mimeType = "application/pdf";
            encoding = null;
            fileNameExtension = "pdf";
            streams = new string[0];
            var warningList = new List<Warning>();
            byte[] pdf = RenderPdf(warningList);
            warnings = warningList.ToArray();
            return pdf;
        }

        /// <summary>
        /// Does nothing in this stub. In Report Viewer it unloads the sandbox AppDomain in which
        /// report expressions run.
        /// </summary>
        public void ReleaseSandboxAppDomain()
        {
        }

        public void Dispose()
        {
            DataSources.Clear();
            _parameters.Clear();
        }

        private static void EnsureFonts()
        {
            lock (FontLock)
            {
                if (GlobalFontSettings.FontResolver == null)
                    GlobalFontSettings.FontResolver = new SegoeWpFontResolver();
            }
        }

        private byte[] RenderPdf(List<Warning> warnings)
        {
            EnsureFonts();
            var options = new XPdfFontOptions(PdfFontEncoding.WinAnsi);
            var writer = new PageWriter(new XFont(FontFamily, 8, XFontStyleEx.Regular, options),
                new XFont(FontFamily, 10, XFontStyleEx.Bold, options));

            string name = Path.GetFileNameWithoutExtension(ReportPath.Replace('\\', '/'));
            writer.Title(name);
            foreach (ReportParameter parameter in _parameters)
            {
                string value = parameter.Values.Count == 1
                    ? parameter.Values[0]
                    : string.Join(", ", parameter.Values.Cast<string>());
                XImage image = ToImage(value, warnings, parameter.Name);
                if (image != null)
                    writer.Image(parameter.Name, image);
                else
                    writer.Line($"{parameter.Name}: {value}");
            }
            foreach (ReportDataSource dataSource in DataSources)
            {
                writer.Title(dataSource.Name);
                foreach (object row in Rows(dataSource.Value))
                    writer.Line(FormatRow(row));
            }
            return writer.Save();
        }

        /// <summary>A parameter holding an image: base64 image bytes, or (with external images on) an image file.</summary>
        private XImage ToImage(string value, List<Warning> warnings, string parameter)
        {
            if (string.IsNullOrEmpty(value))
                return null;
            byte[] bytes = null;
            if (EnableExternalImages && IsImageFile(value))
            {
                bytes = File.ReadAllBytes(value);
            }
            else if (value.Length > 64 && value.Length % 4 == 0 && value.IndexOfAny(new[] { ' ', ':', '\\' }) < 0)
            {
                try
                {
                    bytes = Convert.FromBase64String(value);
                }
                catch (FormatException)
                {
                    bytes = null;
                }
            }
            if (bytes == null || !IsImage(bytes))
                return null;
            try
            {
                return XImage.FromStream(new MemoryStream(bytes));
            }
            catch (Exception e)
            {
                warnings.Add(new Warning { Code = "rsInvalidImage", Message = $"{parameter}: {e.Message}" });
                return null;
            }
        }

        private static bool IsImageFile(string value)
        {
            try
            {
                string extension = Path.GetExtension(value).ToLowerInvariant();
                return (extension == ".jpg" || extension == ".jpeg" || extension == ".png" || extension == ".bmp")
                    && File.Exists(value);
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        private static bool IsImage(byte[] bytes)
        {
            return bytes.Length > 4 &&
                   ((bytes[0] == 0xFF && bytes[1] == 0xD8) ||
                    (bytes[0] == 0x89 && bytes[1] == (byte)'P' && bytes[2] == (byte)'N' && bytes[3] == (byte)'G') ||
                    (bytes[0] == (byte)'B' && bytes[1] == (byte)'M'));
        }

        private static IEnumerable<object> Rows(object value)
        {
            if (value == null)
                yield break;
            if (value is IEnumerable enumerable && !(value is string))
            {
                foreach (object row in enumerable)
                    if (row != null)
                        yield return row;
            }
            else
            {
                yield return value;
            }
        }

        /// <summary>One data-source row as "Field: value" pairs of its simple public properties.</summary>
        private static string FormatRow(object row)
        {
            if (IsSimple(row.GetType()))
                return Format(row);
            var fields = new List<string>();
            foreach (PropertyInfo property in row.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanRead || property.GetIndexParameters().Length > 0 || !IsSimple(property.PropertyType))
                    continue;
                object value;
                try
                {
                    value = property.GetValue(row, null);
                }
                catch (TargetInvocationException)
                {
                    continue;
                }
                if (value != null)
                    fields.Add($"{property.Name}: {Format(value)}");
            }
            return string.Join("; ", fields);
        }

        private static bool IsSimple(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                   || type == typeof(DateTime) || type == typeof(Guid);
        }

        private static string Format(object value)
        {
            return value is IFormattable formattable
                ? formattable.ToString(null, CultureInfo.InvariantCulture)
                : value.ToString();
        }

        /// <summary>Lays text lines and images down the pages of one document.</summary>
        private sealed class PageWriter
        {
            private readonly PdfDocument _document = new PdfDocument();
            private readonly XFont _font;
            private readonly XFont _titleFont;
            private XGraphics _graphics;
            private PdfPage _page;
            private double _y;

            public PageWriter(XFont font, XFont titleFont)
            {
                _font = font;
                _titleFont = titleFont;
                _document.Options.CompressContentStreams = false;
                _document.Options.NoCompression = true;
                NewPage();
            }

            private double Width => _page.Width.Point - 2 * Margin;

            public void Title(string text)
            {
                _y += 4;
                Write(text, _titleFont);
            }

            public void Line(string text)
            {
                Write(text ?? "", _font);
            }

            public void Image(string name, XImage image)
            {
                Write(name + ":", _font);
                Room(ImageSize);
                _graphics.DrawImage(image, Margin, _y, ImageSize, ImageSize);
                _y += ImageSize + 2;
            }

            public byte[] Save()
            {
                _graphics.Dispose();
                using (var stream = new MemoryStream())
                {
                    _document.Save(stream, false);
                    return stream.ToArray();
                }
            }

            private void Write(string text, XFont font)
            {
                double height = font.GetHeight();
                foreach (string paragraph in text.Replace("\r\n", "\n").Split('\n'))
                {
                    foreach (string line in Wrap(paragraph, font))
                    {
                        Room(height);
                        _graphics.DrawString(line, font, XBrushes.Black, new XRect(Margin, _y, Width, height),
                            XStringFormats.TopLeft);
                        _y += height;
                    }
                }
            }

            /// <summary>Breaks a paragraph at spaces to fit the page width; a word wider than the page is cut.</summary>
            private IEnumerable<string> Wrap(string paragraph, XFont font)
            {
                string line = "";
                foreach (string word in paragraph.Split(' '))
                {
                    string candidate = line.Length == 0 ? word : line + " " + word;
                    if (Fits(candidate, font))
                    {
                        line = candidate;
                        continue;
                    }
                    if (line.Length > 0)
                        yield return line;
                    line = word;
                    while (!Fits(line, font) && line.Length > 1)
                    {
                        int cut = 1;
                        while (cut < line.Length && Fits(line.Substring(0, cut + 1), font))
                            cut++;
                        yield return line.Substring(0, cut);
                        line = line.Substring(cut);
                    }
                }
                yield return line;
            }

            private bool Fits(string text, XFont font)
            {
                return _graphics.MeasureString(text, font).Width <= Width;
            }

            private void Room(double height)
            {
                if (_y + height <= _page.Height.Point - Margin)
                    return;
                _graphics.Dispose();
                NewPage();
            }

            private void NewPage()
            {
                _page = _document.AddPage();
                _page.Size = PageSize.Letter;
                _graphics = XGraphics.FromPdfPage(_page);
                _y = Margin;
            }
        }
    }
}
