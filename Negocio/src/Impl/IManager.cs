/*
 * Runs orchestration synchronously or asynchronously and reports isBloqueado as a bool.
 */
using System.Threading.Tasks;

namespace Negocio.src.Impl
{
    public interface IManager
    {
      void orquestar();
      Task orquestarAsync();
      bool isBloqueado();
    }
}
