/*
 * Defines the basic CRUD shared by the per-entity services. add takes the entity type T and
 * returns an int, while update, get and getAll work with the model type C.
 */
using Common.src.Entidades;
using Negocio.Contractos;
using System.Collections.Generic;

namespace Negocio.src.Contratos
{
    /// <summary>
    /// "Tabla Temporal"
    /// </summary>
    public interface IMasterServiceTemp<T, C>
    {
        int add(T value);
        bool update(C value);
        bool delete(string uuid);
        bool deleteAll();
        C get(string id);
        IEnumerable<C> getAll();
    }
}
