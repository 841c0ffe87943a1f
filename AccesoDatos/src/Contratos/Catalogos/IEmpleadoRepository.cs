/*
 * Matches IClienteRepository member for member, but for Empleado. It combines ICRUD, procedencia
 * listing, black-list and invoice-date updates, async where-queries, IOrigenProcedenciaRepository
 * and async insert. On top of these it declares RFC-keyed procedencia updates in sync and Task
 * forms, an async lookup by a UUID string, a bool update, a raw where-string filter and async full
 * listing.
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
    public interface IEmpleadoRepository :
        ICRUD<Empleado>,
        IFindListProcedencia<Empleado>,
        IUpdateBlackList<Empleado>,
        IUpdateRegistroFechaFactura<Empleado>,
        IFindWHereAsync<Empleado>,
        IOrigenProcedenciaRepository,
        IAddAsync<Empleado>
    {
        bool updateProcedencia(string rfc, string procedencia);
        Task<bool> updateProcedenciaAsync(string rfc, string procedencia);


        #region Metodos asincronos

        /// <summary>
        /// Returns a single Empleado for the string passed as UUIDs, and the async black-list
        /// update reports success as bool.
        /// </summary>
        Task<Empleado> findOneAsync(string UUIDs);
        #endregion

        bool update(Empleado instance);
        IEnumerable<Empleado> findWHere(string whereConditions);
        Task<IEnumerable<Empleado>> findAllAsync();
        Task<bool> updateBlackListUpdateAsync(Empleado instance);
    }
}
