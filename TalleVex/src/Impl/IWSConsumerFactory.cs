/*
 * Builds an ITipoConsultaWS from ConsultaParametrosCS and a database connection, in both blocking
 * and awaitable forms.
 */
using Negocio.src.Models.Builders;
using System.Data;
using System.Threading.Tasks;

namespace TalleVex.src.Impl
{
    public interface IWSConsumerFactory
    {
        ITipoConsultaWS consumer(ConsultaParametrosCS consultaParametrosCS, IDbConnection connection);
        Task<ITipoConsultaWS> consumerAsync(ConsultaParametrosCS consultaParametrosCS, IDbConnection connection);
    }
}
