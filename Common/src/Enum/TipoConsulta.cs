/*
 * Chooses whether a query returns XML or metadata.
 */
using System;

namespace Common.src.Enum
{
    public enum TipoConsulta
    {
        XML,
        METADATA
    }
}
