/*
 * Declares the Logos catalog repository: generic CRUD, procedencia list lookup and async
 * where-search, plus synchronous update and where-search and an async fetch of every logo.
 */
using System.Collections.Generic;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find.Async;
using System.Threading.Tasks;

namespace AccesoDatos.src.Contratos.Logos
{
    public interface ILogosRepository : ICRUD<Common.src.Entidades.Catalogos.Logos>, IFindListProcedencia<Common.src.Entidades.Catalogos.Logos>, IFindWHereAsync<Common.src.Entidades.Catalogos.Logos>
    {
        /// <summary>
        /// Returns a plain Task with no result, whereas the Lista_Negra repositories' addAsync
        /// yields an int.
        /// </summary>
        Task addAsync(Common.src.Entidades.Catalogos.Logos logo);

        bool update(Common.src.Entidades.Catalogos.Logos instance);
        IEnumerable<Common.src.Entidades.Catalogos.Logos> findWHere(string whereConditions);
        Task<IEnumerable<Common.src.Entidades.Catalogos.Logos>> findAllAsync();
    }
}
