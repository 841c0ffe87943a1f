/*
 * Declares data access for OtroPago rows through the shared CFDI CRUD, UUID-relation and
 * procedencia listings, and async insert. It adds two parameterised procedencia searches.
 */
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Contractos.CRUD.Add;
using AccesoDatos.Entities.Nomina.Nomina12;
using Common.src.Model.Parametros;
using System.Collections.Generic;

namespace AccesoDatos.Contratos.Nomina.Nomina12
{
    public interface IOtrosPagoRepository :
        ICRUD_CFDI<OtroPago>,
        IFindListUUIDRelacionAndProcedencia<OtroPago>,
        IFindListProcedencia<OtroPago>,
        IAddAsync<OtroPago>
    {
        IEnumerable<OtroPago> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC");
        /// <summary>
        /// orderBy precedes isClaveSAT and both are optional. A caller changing only the flag must
        /// name it, e.g. isClaveSAT: false, or also pass orderBy.
        /// </summary>
        IEnumerable<OtroPago> findAllProcedenciaClaveFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC", bool isClaveSAT = true);
    }
}
