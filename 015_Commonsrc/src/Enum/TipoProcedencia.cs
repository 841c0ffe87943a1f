namespace Common.src.Enum
{
    /// <summary>
    /// Listing a stored CFDI comes from (see ParseTipoListado).
    /// </summary>
    public enum TipoProcedencia
    {
        LISTADO_SAT,
        LISTADO_LOCAL
    }
}
