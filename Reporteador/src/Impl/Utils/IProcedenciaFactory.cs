/*
 * Disposable source of a ProcedenciaModel, offered in both blocking and Task-based asynchronous
 * forms.
 */
using Common.src.Model;
using System;
using System.Threading.Tasks;

namespace Reporteador.src.Impl.Utils
{
    public interface IProcedenciaFactory : IDisposable
    {
        ProcedenciaModel getAll();
        Task<ProcedenciaModel> getAllAsync();
    }
}
