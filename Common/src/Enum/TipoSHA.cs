/*
 * Hash algorithm choice, SHA-1 or SHA-256, passed as an option.
 */
using System;

namespace Common.src.Enum
{
    public enum TipoSHA
    {
        SHA1,
        SHA256
    }
}
