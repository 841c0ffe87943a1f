/*
 * Picks the catalog listing source: SAT or the local one.
 */
using System;

namespace Common.src.Enum
{
    public enum TipoCatalogoListado
    {
        SAT,
        LOCAL
    }
}
