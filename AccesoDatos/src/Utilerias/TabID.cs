namespace AccesoDatos.Utilerias
{
    /// <summary>
    /// Table names of the DataMigrations migrations, written through ToString().
    /// </summary>
    public enum TabID
    {
        V12Incapacidades
    }
}
