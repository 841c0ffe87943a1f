namespace Common.src.Enum
{
    /// <summary>
    /// Converts a TipoProcedencia to the number kept in the Procedencia columns (the same numbers
    /// as ParseTipoListado and OrigenProcedencia: 3 SAT, 4 local, 1 both) and to its description.
    /// </summary>
    public static class ParseTipoProcedencia
    {
        public static string parceTipoProcedenciaToStringnumero(this TipoProcedencia tipoProcedencia)
        {
            string parceo = "1";
            switch (tipoProcedencia)
            {
                case TipoProcedencia.LISTADO_SAT:
                    parceo = "3";
                    break;
                case TipoProcedencia.LISTADO_LOCAL:
                    parceo = "4";
                    break;
            }
            return parceo;
        }

        public static string parceTipoProcedenciaToStringDescripcion(this TipoProcedencia tipoProcedencia)
        {
            string parceo = "Listado Todos";
            switch (tipoProcedencia)
            {
                case TipoProcedencia.LISTADO_SAT:
                    parceo = "Listado SAT";
                    break;
                case TipoProcedencia.LISTADO_LOCAL:
                    parceo = "Listado Local";
                    break;
            }
            return parceo;
        }
    }
}
