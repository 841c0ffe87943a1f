/*
 * Declares a generic store contract. Entries are keyed by string, add returns an int, and update
 * and the deletes report success as a bool.
 */
using System.Collections.Generic;

namespace Negocio.Contractos
{
    public interface IMasterService<T>
    {
        int add(T value);
        bool update(T value);
        bool delete(string uuid);
        bool deleteAll();
        T get(string id);
        IEnumerable<T> getAll();
    }
}
