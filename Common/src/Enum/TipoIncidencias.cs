using System;

namespace Common.src.Enum
{
    public enum TipoIncidencias
    {
        INCUMPLIDOS,
        NO_LOCALIZADOS,
        OPERACIONES_INEXISTENTES,
        TODOS
    }

}
