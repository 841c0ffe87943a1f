/*
 * Maps a TipoConfiguracionConsulta value to a newly created ITipoConsultaWS query object, so each
 * call returns a separate instance and no state is shared between calls.
 */
using Common.src.Enum;
using TalleVex.src.Impl.WS_CS;
using System;

namespace TalleVex.src.Impl.Factory
{
    public class ConsumerWSCSFactory : IConsumerWS
    {
        public ITipoConsultaWS selectTipoConsulta(TipoConfiguracionConsulta tipoConfiguracionConsulta)
        {
            return tipoConfiguracionConsulta switch
            {
                TipoConfiguracionConsulta.NORMAL => new WSCSNormal(),
                TipoConfiguracionConsulta.FOLIO => new WSCSFolio(),
                TipoConfiguracionConsulta.RFC => new WSCSRFC(),
                TipoConfiguracionConsulta.UUID_Consulta => new WSCSUUIConsulta(),

                _ => throw new Exception("Tipo de consulta no permitada"),
            };
        }
    }
}
