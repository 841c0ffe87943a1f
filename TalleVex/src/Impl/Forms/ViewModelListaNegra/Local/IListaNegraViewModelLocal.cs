/*
 * Pairs a boolean status check with an awaitable, parameterless processing step.
 */
using System.Threading.Tasks;

namespace TalleVex.src.Impl.Forms.ViewModelListaNegra.Local
{
    public interface IListaNegraViewModelLocal
    {

        bool isOk();
        Task procesar();
    }
}
