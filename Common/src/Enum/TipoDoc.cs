/*
 * Document kind: a CFDI or a retention document.
 */
using System;

namespace Common.src.Enum
{
    public enum TipoDoc
    {
        CFDI,
        RETENCION
    }
}
