/*
 * Declares the BlackCreditos repository contract: generic CRUD plus async single-record and
 * all-record finds, an int-returning async add and a string-keyed async delete.
 */
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find.Async;
using Common.src.Entidades.ListaNegra;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos.Lista_Negra
{
    public interface IBlackCreditoRepository : ICRUD<BlackCreditos>, IFindOneAsync<BlackCreditos>, IFindOneAllAsync<BlackCreditos>
    {
        Task<int> addAsync(BlackCreditos value);
        Task<bool> deleteAsync(string instance);
    }
}
