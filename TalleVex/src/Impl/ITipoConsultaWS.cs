/*
 * A query handler is initialised with ConsultaParametrosCS and a database connection, and it
 * exposes the query UUID and a ResumenDescargaTotal summary.
 */
using Common.src.Model;
using Negocio.src.Models.Builders;
using System.Data;
using System.Threading.Tasks;

namespace TalleVex.src.Impl
{
    public interface ITipoConsultaWS
    {
        void init(ConsultaParametrosCS consultaParametrosCS, IDbConnection connection);
        Task initAsync(ConsultaParametrosCS consultaParametrosCS, IDbConnection connection);
        string getUUIDConsulta();
        ResumenDescargaTotal getResumenDesgarTotal();
    }
}
