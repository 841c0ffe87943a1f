/*
 * Maps a TipoCatalogo value to its display text through one static method, so callers need no
 * instance.
 */
using System;

namespace Common.src.Enum
{
    public class TipoCatalogoParse
    {
        public static string parseEnumToString(TipoCatalogo tipoCatalogo)
        {
            String tipoC = "";
            switch (tipoCatalogo)
            {
                case TipoCatalogo.Cliente:
                    tipoC = "Cliente";
                    break;
                case TipoCatalogo.Empleado:
                    tipoC = "Empleado";
                    break;
                case TipoCatalogo.Proveedor:
                    tipoC = "Proveedor";
                    break;
                // Consultas maps to a longer CIEC query history label, not its member name.
                case TipoCatalogo.Consultas:
                    tipoC = "Historial Consulta CIEC";
                    break;
                case TipoCatalogo.Retenciones:
                    tipoC = "Retención";
                    break;
                // Any value without a case, including undefined enum casts, returns an empty
                // string instead of throwing.
                default:
                    tipoC = "";
                    break;
            }
            return tipoC;
        }
    }
}
