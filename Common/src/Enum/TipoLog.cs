/*
 * Log destinations: information, report, or the console.
 */
using System;

namespace Common.src.Enum
{
    public enum TipoLog
    {
        LOG_INFO,
        LOG_REPORTE,
        LOG_CONSOLE
    }
}
