using System;

namespace Common.src.Enum
{
    /// <summary>
    /// Payroll key type: an internal key or an external one.
    /// </summary>
    public enum TipoclaveNomina
    {
        CLAVE_INTERNA,
        CLAVE_EXTERNA
    }
}
