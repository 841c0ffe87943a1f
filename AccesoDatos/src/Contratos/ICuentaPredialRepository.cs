/*
 * Extends ICRUD_CFDI for CuentaPredial with an addAsync whose task yields an int.
 */
using Common.src.Contratos.CRUD;
using Common.src.Entidades;
using System.Threading.Tasks;

namespace AccesoDatos.Contratos
{
    public interface ICuentaPredialRepository :
        ICRUD_CFDI<CuentaPredial>
    {
        Task<int> addAsync(CuentaPredial cuentaPredial);
    }
}
