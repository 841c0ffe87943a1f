namespace Common.Enum
{
    /// <summary>
    /// Listing a CFDI belongs to (see ParseTipoListado).
    /// </summary>
    public enum TipoListado
    {
        SAT_LOCAL,
        SAT,
        LOCAL
    }
}
