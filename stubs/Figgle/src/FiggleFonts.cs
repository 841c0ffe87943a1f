// Stand-in for Figgle (ASCII-art banner fonts; not served by any registry): a plain renderer that
// frames the text of the banner, used by the consoles for their start-up title.
using System;
using System.Text;

namespace Figgle
{
    public static class FiggleFonts
    {
        public static FiggleFont Standard { get; } = new FiggleFont();
    }

    public class FiggleFont
    {
        public string Render(string message)
        {
            string texto = message ?? string.Empty;
            string linea = new string('=', texto.Length + 4);
            StringBuilder banner = new StringBuilder();
            banner.AppendLine(linea);
            banner.AppendLine("| " + texto.ToUpperInvariant() + " |");
            banner.AppendLine(linea);
            return banner.ToString();
        }
    }
}
