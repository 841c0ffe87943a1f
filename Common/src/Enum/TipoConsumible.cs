/*
 * Consumable kinds tracked for usage, including Fiel and LIMITE.
 */
using System;

namespace Common.src.Enum
{
    public enum TipoConsumible
    {
        NDESC,
        NEMPR,
        NINST,
        NDESF,
        NCONS,
        Fiel,
        LIMITE
    }
}
