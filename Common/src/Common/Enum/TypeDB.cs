namespace Common.Enum
{
    /// <summary>
    /// Database engine behind a connection (see TypeDBParse and DBConnection).
    /// </summary>
    public enum TypeDB
    {
        Sqlite,
        Mysql,
        SqlServer,
        Oracle
    }
}
