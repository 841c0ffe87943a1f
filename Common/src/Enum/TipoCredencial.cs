/*
 * Credential type: CIEC, FIEL, or both together.
 */
using System;

namespace Common.src.Enum
{
    public enum TipoCredencial
    {
        CIEC,
        FIEL,
        CIEC_FIEL
    }
}
