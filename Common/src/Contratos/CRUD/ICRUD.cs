using System.Collections.Generic;

namespace Common.src.Contratos.CRUD
{
    /// <summary>
    /// Basic operations of a repository; a row is found or deleted by its key text (UUID, RFC, …).
    /// </summary>
    public interface ICRUD<T>
    {
        int add(T value);
        bool delete(string value);
        bool deleteAll();
        IEnumerable<T> findAll();
        T findOne(string value);
    }
}
