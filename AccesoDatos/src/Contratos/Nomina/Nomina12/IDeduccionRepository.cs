/*
 * Combines ICRUD_CFDI, IFindListUUIDRelacionAndProcedencia, IFindListProcedencia and IAddAsync for
 * Deduccion and adds two procedencia queries that take ParametrosBusquedaSQL.
 */
using AccesoDatos.Entities.Nomina.Nomina12;
using Common.src.Contratos.CRUD;
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD.Find;
using Common.src.Model.Parametros;
using System.Collections.Generic;

namespace AccesoDatos.Contratos.Nomina.Nomina12
{
    public interface IDeduccionRepository :
        ICRUD_CFDI<Deduccion>,
        IFindListUUIDRelacionAndProcedencia<Deduccion>,
        IFindListProcedencia<Deduccion>,
        IAddAsync<Deduccion>
    {
        IEnumerable<Deduccion> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC");

        /// <summary>
        /// isClaveSAT defaults to true and orderBy defaults to "ASC", so a call with only
        /// procedencia and the parameters uses both defaults.
        /// </summary>
        IEnumerable<Deduccion> findAllProcedenciaClaveFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC", bool isClaveSAT = true);
    }
}
