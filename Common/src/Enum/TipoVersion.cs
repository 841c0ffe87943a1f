using System;

namespace Common.src.Enum
{
    /// <summary>
    /// CFDI version filter: 3.3, 3.2, both, or 4.0.
    /// </summary>
    public enum TipoVersion
    {
        TRES_TRES,
        TRES_DOS,
        AMBOS,
        CUATRO_CERO
    }
}
