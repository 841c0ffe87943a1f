namespace Common.src.Contratos.CRUD
{
    /// <summary>
    /// Operations of a repository of CFDI rows, which are kept per listing (procedencia).
    /// </summary>
    public interface ICRUD_CFDI<T> : ICRUD<T>
    {
        bool update(T instance);
        bool deleteWhereProcedencia(string procedencia);
        bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia);
    }
}
