using System;

namespace Common.src.Enum
{
    /// <summary>
    /// Query mode: normal, or one that also verifies comprobante status.
    /// </summary>
    public enum TipoVerificarEstatus
    {
        NORMAL,
        VERIFICAR_ESTATUS
    }
}
