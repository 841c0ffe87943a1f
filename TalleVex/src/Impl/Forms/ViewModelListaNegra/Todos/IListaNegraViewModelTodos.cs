/*
 * Exposes a boolean status check and an awaitable processing step without parameters.
 */
using System.Threading.Tasks;

namespace TalleVex.src.Impl.Forms.ViewModelListaNegra.Todos
{
    public interface IListaNegraViewModelTodos
    {

        bool isOk();
        Task procesar();
    }
}
