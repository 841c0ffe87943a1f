namespace DataMigrations.src.definiciones
{
    /// <summary>
    /// Section of the schema and kind of change that a migration declares in its attribute.
    /// </summary>
    public enum MigracionSchema
    {
        Conceptos,
        Insert
    }
}
