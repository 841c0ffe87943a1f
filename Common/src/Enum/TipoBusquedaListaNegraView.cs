/*
 * Chooses a blacklist view: the normal filter or all records.
 */
using System;

namespace Common.src.Enum
{
    public enum TipoBusquedaListaNegraView
    {
        Normal,
        Todos
    }
}
