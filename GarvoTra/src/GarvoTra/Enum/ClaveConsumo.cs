/*
 * Lists the five keys, one of which each consumption request names.
 */
using System;

namespace GarvoTra.Enum
{
    public enum ClaveConsumo
    {
        NDESC,NEMPR,NINST,NDESF,NCONS
    }
}
