using System;
using System.Globalization;

namespace Common.src.Utilerias
{
    /// <summary>
    /// Amount in words printed on the PDF layouts, e.g. 1160.50 in "Pesos" gives the words of 1160
    /// followed by "Pesos 50/100". The whole part is spelled by ValorNumeroAPalabra; the cents are
    /// written as a fraction of 100.
    /// </summary>
    public class ConversionNumeroALetraUtils
    {
        public static string valorNumericoEnPalabras(double valor, string moneda)
        {
            decimal importe = Math.Round((decimal)Math.Abs(valor), 2, MidpointRounding.AwayFromZero);
            decimal enteros = Math.Truncate(importe);
            int centavos = (int)((importe - enteros) * 100);
            string palabras = enteros == 0
                ? "Cero"
                : ValorNumeroAPalabra.ConvertWholeNumber(enteros.ToString(CultureInfo.InvariantCulture));
            string texto = (valor < 0 ? "Menos " : "") + palabras + " " + moneda + " " + centavos.ToString("00") + "/100";
            return texto.Replace("  ", " ").Trim();
        }
    }
}
