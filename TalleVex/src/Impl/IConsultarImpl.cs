/*
 * Query contract with blocking and Task forms, plus a getter for the contracting id.
 */
using Common.src.Model.Catalogos;
using System.Threading.Tasks;

namespace TalleVex.src.Impl
{
    public interface IConsultarImpl
    {
        void consultar();
        Task consultarAsync();
        string getIdContratacion();
    }
}
