/*
 * SAT document types, CSF or OC, used as a selector.
 */
using System;

namespace Common.src.Enum
{
    public enum TipoDocumentoSAT
    {
        CSF,
        OC
    }
}
