using Common.src.Entidades.Carta_Porte.Ubicaciones;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos.Carta_Porte.Ubicaciones
{
    /// <summary>
    /// Operations of CartaPorteUbicacionRepository.
    /// </summary>
    public interface ICartaPorteUbicacionesRepository
    {
        int add(CartaPorteUbicacion value);
        Task<int> addAsync(CartaPorteUbicacion value);
        bool delete(string instance);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia);
    }
}
