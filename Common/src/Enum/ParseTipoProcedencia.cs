namespace Common.src.Enum
{
    /// <summary>
    /// Converts a TipoProcedencia to the number kept in the Procedencia columns of the CFDI tables
    /// (1 SAT, 2 local, as CFDISATService and CFDILocalService delete them; cfdi_todos and
    /// OrigenProcedencia keep ParseTipoListado's 3 SAT, 4 local) and to its description.
    /// </summary>
    public static class ParseTipoProcedencia
    {
        public static string parceTipoProcedenciaToStringnumero(this TipoProcedencia tipoProcedencia)
        {
            string parceo = "1";
            switch (tipoProcedencia)
            {
                case TipoProcedencia.LISTADO_SAT:
                    parceo = "1";
                    break;
                case TipoProcedencia.LISTADO_LOCAL:
                    parceo = "2";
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
