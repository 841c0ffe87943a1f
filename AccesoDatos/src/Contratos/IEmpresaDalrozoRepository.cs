/*
 * Extends ICRUD for EmpresaDALROZO with one addition: a Task-returning lookup by RFC.
 */
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find.Async;
using Common.src.Entidades;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos
{
    public interface IEmpresaDalrozoRepository : ICRUD<EmpresaDALROZO>
    {
        Task<EmpresaDALROZO> findOneAsync(string RFC);
    }
}
