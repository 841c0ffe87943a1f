namespace Common.src.Utilerias.Consultas.BusquedaAlias
{
    /// <summary>
    /// Qualifies a column with the alias of its listing table, as the listing queries name them
    /// ("cfdi_local as cfdi_local", …).
    /// </summary>
    public class AliasTabla
    {
        public const string LOCAL = "cfdi_local";
        public const string SAT = "cfdi_sat";
        public const string PAGO = "ComprobantesPagos";
        public const string TODOS = "cfdi_todos";

        public static string convertAliasLocal(string columna)
        {
            return LOCAL + "." + columna;
        }

        public static string convertAliasSAT(string columna)
        {
            return SAT + "." + columna;
        }

        public static string convertAliasTodos(string columna)
        {
            return TODOS + "." + columna;
        }

        public static string convertAliasPago(string columna)
        {
            return PAGO + "." + columna;
        }
    }
}
