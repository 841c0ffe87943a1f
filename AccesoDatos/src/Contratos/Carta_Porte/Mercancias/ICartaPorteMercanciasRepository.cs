using Common.src.Entidades.Carta_Porte.Mercancias;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos.Carta_Porte.Mercancias
{
    /// <summary>
    /// Operations of CartaPorteMercanciasRepository.
    /// </summary>
    public interface ICartaPorteMercanciasRepository
    {
        int add(CartaPorteMercancias value);
        Task<int> addAsync(CartaPorteMercancias value);
        bool delete(string instance);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia);
    }
}
