/*
 * Fixes explicit values 3, 4 and 1 instead of declaration order.
 */
using System;

namespace Common.src.Enum
{
    public enum OrigenProcedencia
    {
        SAT = 3,
        Local = 4,
        SAT_LOCAL = 1
    }

}
