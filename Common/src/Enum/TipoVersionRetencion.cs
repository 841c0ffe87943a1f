using System;

namespace Common.src.Enum
{
    /// <summary>
    /// Retention document version filter: 1.0, 2.0, or both.
    /// </summary>
    public enum TipoVersionRetencion
    {
        UNO_CERO,
        DOS_CERO,
        AMBAS
    }
}
