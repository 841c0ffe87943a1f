/*
 * Declares data access for InformacionGlobal rows through the shared CFDI CRUD,
 * UUID-and-procedencia lookup, procedencia listing and async insert contracts. It adds one search
 * driven by ParametrosBusquedaSQL.
 */
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Entidades;
using Common.src.Model.Parametros;
using System.Collections.Generic;

namespace AccesoDatos.src.Contratos
{
    /// <summary>
    /// Informacion global de la factura CFDI 3.3
    /// </summary>
    public interface IInformacionGlobalRepository :
        ICRUD_CFDI<InformacionGlobal>,
        IFindFirstUUIDAndProcedencia<InformacionGlobal>,
        IFindListProcedencia<InformacionGlobal>,
        IAddAsync<InformacionGlobal>
    {
        /// <summary>
        /// orderBy falls back to "ASC" when omitted.
        /// </summary>
        IEnumerable<InformacionGlobal> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC");


    }

}
