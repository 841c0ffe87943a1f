namespace AccesoDatos.Utilerias
{
    /// <summary>
    /// Table names of the part 014 migrations, written through ToString().
    /// </summary>
    public enum TabID
    {
        V12Incapacidades
    }
}
