/*
 * Declares the storage contract for BlackContribuyentes. It joins the generic CRUD, asynchronous
 * where-search and origin-based delete/update contracts with an RFC lookup, an async add returning
 * an int, and a lookup by procedencia.
 */
using AccesoDatos.src.Contratos.OrigenProdencia;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find.Async;
using Common.src.Entidades.ListaNegra;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos.Lista_Negra
{
    public interface IBlackContribuyenteRepository : ICRUD<BlackContribuyentes>, IFindWHereAsync<BlackContribuyentes>, IOrigenProcedenciaRepository
    {
        Task<BlackContribuyentes> findOneAsync(string RFC);
        Task<bool> deleteAsync(string instance);
        Task<int> addAsync(BlackContribuyentes value);
        /// <summary>
        /// This is the only synchronous member declared directly here, so results come back without
        /// awaiting.
        /// </summary>
        IEnumerable<BlackContribuyentes> findWhereOrigenProcedencia(string procedencia);

        Task<IEnumerable<BlackContribuyentes>> findAllAsync();
    }
}
