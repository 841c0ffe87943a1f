/*
 * Offers an awaitable parameterless processing step and a boolean status check.
 */
using System.Threading.Tasks;

namespace TalleVex.src.Impl.Forms.ViewModelListaNegra.Retencion
{
    public interface IListaNegraViewModelRetencion
    {
        Task procesar();
        bool isOk();
    }
}
