/*
 * Yes or no flag for related-CFDI nodes; SI is value 0.
 */
using System;

namespace Common.src.Enum
{
    public enum TipoIsCFDIRelacionadoNodos
    {
        SI,
        NO
    }
}
