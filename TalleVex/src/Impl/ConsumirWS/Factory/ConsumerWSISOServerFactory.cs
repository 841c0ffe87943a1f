/*
 * Maps a TipoConfiguracionConsulta value to the WS ISO query class that handles it, acting as this
 * server's IConsumerWS implementation. Callers pass the query type and get back an ITipoConsultaWS
 * to run, with no state kept between calls.
 */
using Common.src.Enum;
using TalleVex.src.Impl.ConsumirWS.WS_ISO;
using TalleVex.src.Impl.Factory;

namespace TalleVex.src.Impl.ConsumirWS.Factory
{
    public class ConsumerWSISOServerFactory : IConsumerWS
    {
        public ConsumerWSISOServerFactory()
        {

        }
        /// <summary>
        /// Builds a new instance on every call and caches nothing, so two calls with the same type
        /// return separate objects.
        /// </summary>
        public ITipoConsultaWS selectTipoConsulta(TipoConfiguracionConsulta tipoConfiguracionConsulta)
        {
            ITipoConsultaWS temp;
            switch (tipoConfiguracionConsulta)
            {
                case TipoConfiguracionConsulta.NORMAL:
                    {
                        temp = new WSISONormal();
                        break;
                    }
                case TipoConfiguracionConsulta.FOLIO:
                    {
                        temp = new WSISOFolio();
                        break;
                    }
                case TipoConfiguracionConsulta.RFC:
                    {
                        temp = new WSISORFC();
                        break;
                    }
                case TipoConfiguracionConsulta.UUID_Consulta:
                    {
                        temp = new WSISOUUIDConsulta();
                        break;
                    }
                // Only NORMAL, FOLIO, RFC and UUID_Consulta are mapped; any other enum value
                // reaches this branch and throws a plain System.Exception.
                default:
                    {

                        throw new System.Exception("Tipo de consulta no permitada");
                    }
            }

            return temp;
        }
    }
}
