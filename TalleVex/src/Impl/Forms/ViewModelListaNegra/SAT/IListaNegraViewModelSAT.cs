/*
 * Pairs an awaitable processing step with a boolean check, both taking no arguments.
 */
using System.Threading.Tasks;

namespace TalleVex.src.Impl.Forms.ViewModelListaNegra.SAT
{
    public interface IListaNegraViewModelSAT
    {
        Task procesar();
        bool isOk();
    }
}
