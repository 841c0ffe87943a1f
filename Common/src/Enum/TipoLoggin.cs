/*
 * Logging levels: INFO, DEBUG and ERROR, in that order.
 */
using System;

namespace Common.src.Enum
{
    public enum TipoLoggin
    {
        INFO,
        DEBUG,
        ERROR
    }
}
