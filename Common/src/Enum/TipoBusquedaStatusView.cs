/*
 * Chooses a status view: the normal filter or all records.
 */
using System;

namespace Common.src.Enum
{
    public enum TipoBusquedaStatusView
    {
        Normal,
        Todos
    }
}
