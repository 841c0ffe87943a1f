using Common.src.Entidades.Carta_Porte;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos.Carta_Porte
{
    /// <summary>
    /// Operations of CartaPorteRepository.
    /// </summary>
    public interface ICartaPorteRepository
    {
        int add(CartaPorte value);
        Task<int> addAsync(CartaPorte value);
        bool delete(string UUIDs);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        IEnumerable<CartaPorte> findAll();
        CartaPorte findOne(string UUIDs);
        bool update(CartaPorte instance);
        bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia);
        IEnumerable<CartaPorte> findAllProcedencia(string procedencia);
    }
}
