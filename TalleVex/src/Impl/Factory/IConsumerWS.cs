/*
 * Maps a configured query kind to the ITipoConsultaWS that handles it.
 */
using Common.src.Enum;

namespace TalleVex.src.Impl.Factory
{
    public interface IConsumerWS
    {
        ITipoConsultaWS selectTipoConsulta(TipoConfiguracionConsulta tipoConfiguracionConsulta);
    }
}
