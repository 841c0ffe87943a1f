/*
 * Names five actions that register, release, consume or deduct consumption.
 */
using System;

namespace Common.src.Enum
{
    public enum TipoAccionConsumo
    {
        REGISTRAR,
        LIBERAR,
        CONSUMIR_INSTALACIONES,
        LIBERAR_INSTALACIONES,
        DEDUCIBLE
    }
}
