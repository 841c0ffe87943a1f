using System.Threading.Tasks;

namespace BlackList
{
    /// <summary>
    /// Queries the 69-B black list for the RFC given in the parameters.
    /// </summary>
    public interface IBlackList
    {
        IConsulta consultar(Parametros parametros);
        Task<IConsulta> consultarAsync(Parametros parametros);
    }
}
