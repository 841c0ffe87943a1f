/*
 * Converts a flag to an integer code where true gives 1 and false gives 2, not 0.
 */
namespace Common.src.Utilerias
{
    public class IsNodosCFDI
    {
        public static int isNodoConvertBoolToInt(bool nodo)
        {
            int nodoVerificado = 2;
            if (nodo)
            {
                nodoVerificado = 1;
            }
            return nodoVerificado;
        }
    }
}
