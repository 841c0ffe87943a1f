/*
 * Treats every folio as valid, null included, without reading the uuid.
 */
namespace Common.src.Utilerias
{
    public class ValidacionFolio
    {
        public static bool validar(string uuid) {
            bool validarFolio= false;
            validarFolio = true;
            return validarFolio;
        }
    }
}
