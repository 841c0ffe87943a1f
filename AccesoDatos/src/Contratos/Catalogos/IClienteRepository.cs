/*
 * Gathers the Cliente catalog contracts (ICRUD, procedencia listing, IUpdateBlackList,
 * IUpdateRegistroFechaFactura, async where-queries, IOrigenProcedenciaRepository and async insert)
 * and adds its own members. Procedencia updates are keyed by an RFC string and come in blocking
 * and Task forms, both returning bool. Single-record async lookup takes a UUID string, and
 * findWHere accepts a raw where-condition string rather than a parameter object.
 */
using System.Collections.Generic;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find.Async;
using Common.src.Contratos.CRUD.Update;
using Common.src.Entidades.Catalogos;
using Common.src.Model.Parametros;
using AccesoDatos.src.Contratos.OrigenProdencia;
using Common.src.Contractos.CRUD.Add;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos.Catalogos
{
    public interface IClienteRepository:
        ICRUD<Cliente>,
        IFindListProcedencia<Cliente>,
        IUpdateBlackList<Cliente>,
        IUpdateRegistroFechaFactura<Cliente>,
        IFindWHereAsync<Cliente>,
        IOrigenProcedenciaRepository,
        IAddAsync<Cliente>
    {
        bool updateProcedencia(string rfc, string procedencia);
        Task<bool> updateProcedenciaAsync(string rfc, string procedencia);

        #region Metodos asincronos

        /// <summary>
        /// The async single lookup takes one string named UUIDs and returns one Cliente, not a
        /// list.
        /// </summary>
        Task<Cliente> findOneAsync(string UUIDs);
        #endregion

        bool update(Cliente instance);
        IEnumerable<Cliente> findWHere(string whereConditions);
        Task<IEnumerable<Cliente>> findAllAsync();
        Task<bool> updateBlackListUpdateAsync(Cliente instance);
    }
}
