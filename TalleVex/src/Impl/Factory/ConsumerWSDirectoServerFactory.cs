/*
 * Maps a query-configuration value to a new query implementation on each call; only NORMAL, FOLIO,
 * RFC and UUID_Consulta are handled.
 */
using TalleVex.src.Impl.WS_Server;
using Common.src.Enum;
using Negocio.src.Models.Builders;
using System;

namespace TalleVex.src.Impl.Factory
{
    public class ConsumerWSDirectoServerFactory : IConsumerWS
    {
        public ConsumerWSDirectoServerFactory()
        {
        }

        /// <summary>
        /// A new instance is returned every time, so no state is shared between callers; any other
        /// value throws a plain Exception.
        /// </summary>
        public ITipoConsultaWS selectTipoConsulta(TipoConfiguracionConsulta tipoConfiguracionConsulta) =>
         tipoConfiguracionConsulta switch
         {
             TipoConfiguracionConsulta.NORMAL => new WSOtroNormal(),
             TipoConfiguracionConsulta.FOLIO => new WSOtroFolio(),
             TipoConfiguracionConsulta.RFC => new WSOtroRFC(),
             TipoConfiguracionConsulta.UUID_Consulta => new WSOtroUUIDConsulta(),
             _ => throw new Exception("Tipo de consulta no permitada")
         };
    }
}
