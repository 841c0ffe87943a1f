namespace BlackList
{
    /// <summary>
    /// Case of article 69 under which a taxpayer is published (creditos and localizacion).
    /// </summary>
    public enum Supuesto
    {
        FIRMES,
        NO_LOCALIZADOS,
        EXIGIBLES,
        CANCELADOS,
        CONDONADOS,
        SENTENCIAS,
        ELIMINADO
    }

    /// <summary>
    /// Stage of an article 69-B procedure (operaciones inexistentes).
    /// </summary>
    public enum Situacion
    {
        PRESUNTO,
        DESVIRTUADO,
        DEFINITIVO,
        SENTENCIA_FAVORABLE
    }
}
