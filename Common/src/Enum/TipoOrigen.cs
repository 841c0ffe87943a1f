/*
 * Lists data origins; values follow member order, so WS_CS is 0, the default.
 */
using System;

namespace Common.src.Enum
{
    public enum TipoOrigen
    {
        WS_CS,
        WS_SAT,
        TODOS,
        DescargaXML,
        DistrubuccionCSReporter,
        InformacionLocal
    }
}
