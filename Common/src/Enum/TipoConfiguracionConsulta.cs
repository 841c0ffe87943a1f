/*
 * Query configuration modes: normal, by folio, by RFC, by UUID, or unattended.
 */
using System;

namespace Common.src.Enum
{
    public enum TipoConfiguracionConsulta
    {
        NORMAL,
        FOLIO,
        RFC,
        UUID_Consulta,
        Desatendido
    }
}
