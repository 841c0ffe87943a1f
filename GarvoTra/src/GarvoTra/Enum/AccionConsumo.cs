/*
 * Lists the two actions, REGISTRAR and LIBERAR, that newConsumo passes.
 */
using System;

namespace GarvoTra.Enum
{
    public enum AccionConsumo
    {
        REGISTRAR, LIBERAR
    }
}
