using Common.src.Entidades.Carta_Porte.Ubicaciones;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos.Carta_Porte.Ubicaciones
{
    /// <summary>
    /// Operations of CartaPorteUbicacionDomicilioRepository.
    /// </summary>
    public interface ICartaPorteUbicacionDomicilioRepository
    {
        int add(CartaPorteUbicacionDomicilio value);
        Task<int> addAsync(CartaPorteUbicacionDomicilio value);
        bool delete(string instance);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia);
    }
}
