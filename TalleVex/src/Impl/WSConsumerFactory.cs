/*
 * Builds and runs one web-service consumer for a query. TipoDescargaWS in the parameters chooses
 * one of three factories. That factory's selectTipoConsulta then picks a consumer from
 * TipoConfiguracion. The consumer's init or initAsync runs before it is returned. Both methods
 * follow the same path and differ only in awaiting initAsync.
 */
using System;
using System.Data;
using System.Threading.Tasks;
using TalleVex.src.Impl.ConsumirWS.Factory;
using TalleVex.src.Impl.Factory;
using Negocio.src.Models.Builders;

namespace TalleVex.src.Impl
{
    /// <summary>
    /// Picks the consumer family by TipoDescargaWS and the concrete consumer by TipoConfiguracion.
    /// </summary>
    public class WSConsumerFactory : IWSConsumerFactory
    {
       /// <summary>
       /// init is called here, so the returned consumer has already run its full query and callers
       /// only read results from it. Any other TipoDescargaWS value throws.
       /// </summary>
       public ITipoConsultaWS consumer(ConsultaParametrosCS consultaParametrosCS, IDbConnection connection)
        {
            ITipoConsultaWS consumerWS;
            // The three cases differ only in which factory is created. Each one picks the consumer
            // and runs it with the same parameters and connection.
            switch (consultaParametrosCS.TipoDescargaWS)
            {
                case Common.Enum.TipoDescargaWS.WS_Gateway_CS:
                    IConsumerWS wsCSFactory = new ConsumerWSCSFactory();
                    consumerWS = wsCSFactory.selectTipoConsulta(consultaParametrosCS.TipoConfiguracion);
                    // Because init runs inside the case, an exception from any query step reaches
                    // the caller and no consumer is returned.
                    consumerWS.init(consultaParametrosCS, connection);
                    break;
                case Common.Enum.TipoDescargaWS.WS_Privado:
                    // WS_Privado goes to the direct-server factory. The consumer it returns is
                    // initialized the same way as the gateway case.
                    IConsumerWS wsDirectoFactory = new ConsumerWSDirectoServerFactory();
                    consumerWS = wsDirectoFactory.selectTipoConsulta(consultaParametrosCS.TipoConfiguracion);
                    consumerWS.init(consultaParametrosCS, connection);
                    break;
                case Common.Enum.TipoDescargaWS.WS_ISO:
                    IConsumerWS wsServerFactory = new ConsumerWSISOServerFactory();
                    consumerWS = wsServerFactory.selectTipoConsulta(consultaParametrosCS.TipoConfiguracion);
                    consumerWS.init(consultaParametrosCS, connection);
                    break;
                default:
                    throw new Exception("Tipo de WS no permitido.");
            }
            // consumerWS is assigned on every path that gets here because the default case throws.
            return consumerWS;
        }
        /// <summary>
        /// Async twin of consumer. Keep its three cases matched with the ones above.
        /// </summary>
        public async Task<ITipoConsultaWS> consumerAsync(ConsultaParametrosCS consultaParametrosCS, IDbConnection connection)
        {
            ITipoConsultaWS consumerWS;
            switch (consultaParametrosCS.TipoDescargaWS)
            {
                case Common.Enum.TipoDescargaWS.WS_Gateway_CS:
                    IConsumerWS wsCSFactory = new ConsumerWSCSFactory();
                    consumerWS = wsCSFactory.selectTipoConsulta(consultaParametrosCS.TipoConfiguracion);
                    // initAsync is awaited before break, so the task from consumerAsync completes
                    // only after the whole query has finished.
                    await consumerWS.initAsync(consultaParametrosCS, connection);
                    break;
                case Common.Enum.TipoDescargaWS.WS_Privado:
                    IConsumerWS wsDirectoFactory = new ConsumerWSDirectoServerFactory();
                    consumerWS = wsDirectoFactory.selectTipoConsulta(consultaParametrosCS.TipoConfiguracion);
                    await consumerWS.initAsync(consultaParametrosCS, connection);
                    break;
                case Common.Enum.TipoDescargaWS.WS_ISO:
                    IConsumerWS wsServerFactory = new ConsumerWSISOServerFactory();
                    consumerWS = wsServerFactory.selectTipoConsulta(consultaParametrosCS.TipoConfiguracion);
                    await consumerWS.initAsync(consultaParametrosCS, connection);
                    break;
                default:
                    throw new Exception("Tipo de WS no permitido.");
            }
            return consumerWS;
        }
    }
}
