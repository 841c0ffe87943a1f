using Common.src.Entidades.Carta_Porte.Mercancias.Mercancia;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos.Carta_Porte.Mercancias
{
    /// <summary>
    /// Operations of CartaPorteMercanciasMercanciaGuiasIdentificacionRepository.
    /// </summary>
    public interface ICartaPorteMercanciasMercanciaGuiasIdentificacionRepository
    {
        int add(MercanciaGuiasIdentificacion value);
        Task<int> addAsync(MercanciaGuiasIdentificacion value);
        bool delete(string instance);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia);
    }
}
