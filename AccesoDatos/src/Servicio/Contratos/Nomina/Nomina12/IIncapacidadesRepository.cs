/*
 * Declares data access for Incapacidad rows via the shared CFDI CRUD, UUID-relation and
 * procedencia listings, and async insert. It adds two searches driven by ParametrosBusquedaSQL.
 */
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Contractos.CRUD.Add;
using AccesoDatos.Entities.Nomina.Nomina12;
using Common.src.Model.Parametros;
using System.Collections.Generic;

namespace AccesoDatos.Servicio.Contratos.Nomina.Nomina12
{
    public interface IIncapacidadesRepository :
            ICRUD_CFDI<Incapacidad>,
            IFindListUUIDRelacionAndProcedencia<Incapacidad>,
            IFindListProcedencia<Incapacidad>,
            IAddAsync<Incapacidad>
    {
        IEnumerable<Incapacidad> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC");
        
        /// <summary>
        /// Follows the IOtrosPagoRepository ordering: orderBy comes before the optional isClaveSAT,
        /// so changing only the flag requires naming it.
        /// </summary>
        IEnumerable<Incapacidad> findAllProcedenciaClaveFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC", bool isClaveSAT = true);
    }
}
