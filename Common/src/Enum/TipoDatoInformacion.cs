/*
 * Lists kinds of information data; values follow member order, so XML is 0, the default.
 */
using System;

namespace Common.src.Enum
{
    public enum TipoDatoInformacion
    {
        XML,
        METADATA,
        METADATA_XML,
        TODOS,
        XMLWS,
        VIGENTEWS,
        CANCELADOWS
    }
}
