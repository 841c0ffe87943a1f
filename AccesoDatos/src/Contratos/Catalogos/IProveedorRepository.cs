/*
 * Applies the same contract shape as IClienteRepository and IEmpleadoRepository to Proveedor
 * records. The inherited interfaces cover CRUD, procedencia listing, black-list and invoice-date
 * updates, async where-queries, origin access and async insert. Local members add RFC-keyed
 * procedencia updates, async lookup by UUID string, a bool update, a raw where-condition filter
 * and async listing.
 */
using System.Collections.Generic;
using AccesoDatos.src.Contratos.OrigenProdencia;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find.Async;
using Common.src.Contratos.CRUD.Update;
using Common.src.Entidades.Catalogos;
using Common.src.Model.Parametros;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos.Catalogos
{
    public interface IProveedorRepository:
        ICRUD<Proveedor>,
        IFindListProcedencia<Proveedor>,
        IUpdateBlackList<Proveedor>,
        IUpdateRegistroFechaFactura<Proveedor>,
        IFindWHereAsync<Proveedor>,
        IOrigenProcedenciaRepository,
        IAddAsync<Proveedor>
    {
        bool updateProcedencia(string rfc, string procedencia);
        Task<bool> updateProcedenciaAsync(string rfc, string procedencia);

        #region Metodos asincronos

        Task<Proveedor> findOneAsync(string UUIDs);
        #endregion

        bool update(Proveedor instance);
        IEnumerable<Proveedor> findWHere(string whereConditions);
        Task<IEnumerable<Proveedor>> findAllAsync();
        /// <summary>
        /// The async black-list update takes the whole Proveedor instance, not just its RFC.
        /// </summary>
        Task<bool> updateBlackListUpdateAsync(Proveedor instance);
    }
}
