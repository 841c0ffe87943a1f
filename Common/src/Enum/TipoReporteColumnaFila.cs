/*
 * Report layout orientation: data laid out by row or by column.
 */
using System;

namespace Common.src.Enum
{
    public enum TipoReporteColumnaFila
    {
        FILA,
        COLUMNA
    }
}
