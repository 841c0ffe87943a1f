/*
 * Normalizes file-type names and turns the numeric codes "1" to "4" into the same four types:
 * XLSX, TXT, CSV and XLS. Any other input returns the marker EXTENSION_NO_VALIDO. Both methods are
 * static and keep no state.
 */
using System;

namespace Common.src.Enum
{
	public class ParseArchvioExtension
	{


		public static String parseExtension(String extension)
		{
			String result = "";

            // The input is upper-cased before matching, so "csv" and "Csv" both return "CSV". A
            // null extension throws before the switch is reached.
            switch (extension.ToUpper())
            {
                case "XLSX":
                    result = "XLSX";
                    break;
                case "TXT":
                    result = "TXT";
                    break;
                case "CSV":
                    result = "CSV";
                    break;
                case "XLS":
                    result = "XLS";
                    break;
                default:
                    result = "EXTENSION_NO_VALIDO";
                    break;
            }

			return result;

		}


		public static String parseNumeroToArchivoExtension(String numero)
		{
			String result = "";
            // Here "1" gives XLSX and "4" gives XLS. Padded or zero-led codes such as " 1" or "01"
            // fall to the default.
            switch (numero.ToUpper())
            {
                case "1":
                    result = "XLSX";
                    break;
                case "2":
                    result = "TXT";
                    break;
                case "3":
                    result = "CSV";
                    break;
                case "4":
                    result = "XLS";
                    break;

                default:
                    result = "EXTENSION_NO_VALIDO";
                    break;
            }
			return result;
		}


	}
}
