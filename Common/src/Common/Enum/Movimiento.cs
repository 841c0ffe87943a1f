namespace Common.Enum
{
    /// <summary>
    /// Direction of a CFDI seen from the company (see ParseMovimiento).
    /// </summary>
    public enum Movimiento
    {
        EMITIDAS,
        RECIBIDAS,
        TODAS
    }
}
