/*
 * Taxpayer person type: moral (legal entity) or física (individual).
 */
using System;

namespace Common.src.Enum
{
    public enum TipoPersona
    {
        MORAL,
        FISICA
    }
}
