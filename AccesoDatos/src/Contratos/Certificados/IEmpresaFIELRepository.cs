/*
 * Extends ICRUD for EmpresaFIEL with an async lookup keyed by RFC and a bool-returning update.
 */
using Common.src.Contratos.CRUD;
using Common.src.Entidades.Certificados;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos.Certificados
{
    public interface IEmpresaFIELRepository
        :ICRUD<EmpresaFIEL>
    {
        Task<EmpresaFIEL> findOneAsync(string RFC);

        bool update(EmpresaFIEL instance);
    }
}
