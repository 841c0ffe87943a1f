/*
 * Folder ordering source: data held in memory or data from the database.
 */
using System;

namespace Common.src.Enum
{
    public enum TipoOrdenamientoCarpetas
    {
        DatosMemoria,
        DatosDB
    }
}
