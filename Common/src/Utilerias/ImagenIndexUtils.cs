/*
 * Maps the text indexes "1" and "2" to zero-based 0 and 1; any other string, null included, gives
 * 0.
 */
using CsvHelper;

namespace Common.src.Utilerias {
    public class ImagenIndexUtils {
        public static int IndexComprobanteStrinToIntImagenIndex(string index) {
            int valor = 0;
            if (index == "1")
                valor = 0;
            else if (index == "2")
                valor = 1;

            return valor;
        }
    }
}
