using System.Threading.Tasks;

namespace Negocio.src.Agregados.Manager.LoadManager.LoadCatalogos
{
    /// <summary>
    /// Loads the catalogue entry of one document, from the SAT or the local side.
    /// </summary>
    public interface ILoadClientes
    {
        void load();
        Task loadAsync();
    }
}
