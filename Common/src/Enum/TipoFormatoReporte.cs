/*
 * Report output format: an XLSX workbook or a CSV file.
 */
using System;

namespace Common.src.Enum
{
    public enum TipoFormatoReporte
    {
        XLSX,
        CSV
    }
}
