/*
 * Exposes a single progress step in blocking and awaitable forms.
 */
using System.Threading.Tasks;

namespace TalleVex.src.Impl
{
    public interface IProgresoImpl
    {
        void progreso();
        Task progresoAsync();
    }
}
