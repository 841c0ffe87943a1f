using System;

namespace Common.src.Enum
{
    /// <summary>
    /// Payroll complement version; Version12 comes first and is the default, 0.
    /// </summary>
    public enum TipoVersionNomina
    {
        Version12,
        Version11
    }
}
