namespace Common.Enum
{
    /// <summary>
    /// Counting service of the download gateway that a contabilizar request is charged to.
    /// </summary>
    public enum Servicio
    {
        ContabilizarFolios
    }
}
