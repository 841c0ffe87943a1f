using Common.src.Entidades.Carta_Porte.Mercancias.Mercancia;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos.Carta_Porte.Mercancias
{
    /// <summary>
    /// Operations of CartaPorteMercanciasMercanciaDetalleRepository.
    /// </summary>
    public interface ICartaPorteMercanciasMercanciaDetalleRepository
    {
        int add(MercanciaDetalleMercancia value);
        Task<int> addAsync(MercanciaDetalleMercancia value);
        bool delete(string instance);
        bool deleteAll();
        bool deleteWhereProcedencia(string procedencia);
        bool deleteWhereUUIDAndProcedencia(string uuid, string procedencia);
    }
}
