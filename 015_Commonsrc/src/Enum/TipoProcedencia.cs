namespace Common.src.Enum
{
    /// <summary>
    /// Listing a stored CFDI belongs to (see ParseTipoListado and ParseTipoProcedencia).
    /// </summary>
    public enum TipoProcedencia
    {
        LISTADO_SAT,
        LISTADO_LOCAL,
        LISTADO_TODOS
    }
}
