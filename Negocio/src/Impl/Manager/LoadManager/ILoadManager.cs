/*
 * Loads synchronously or asynchronously, with a separate async entry point for local loading.
 */
using System.Threading.Tasks;

namespace Negocio.src.Impl.Manager.LoadManager
{
    public interface ILoadManager
    {
        void load();
        Task loadAsync();
        Task loadLocalAsync();
    }
}
