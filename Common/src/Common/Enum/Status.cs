namespace Common.Enum
{
    /// <summary>
    /// SAT status of a CFDI (see ParseStatus).
    /// </summary>
    public enum Status
    {
        VIGENTE,
        CANCELADO,
        TODOS
    }
}
