/*
 * Request body encoding: JSON or form-urlencoded.
 */
using System;

namespace Common.src.Enum
{
    public enum TipoPeticion
    {
        JSON,
        FORM_URLENCODED
    }
}
