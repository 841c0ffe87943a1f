/*
 * Declares the Premio repository contract: CFDI and generic CRUD, UUID-and-procedencia lookup,
 * procedencia listing, async add and a procedencia search taking ParametrosBusquedaSQL.
 */
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Entidades.Retenciones;
using Common.src.Model.Parametros;
using System.Collections.Generic;

namespace AccesoDatos.src.Contratos.Retencion
{
    public interface IPremioRepository : ICRUD_CFDI<Premio>, ICRUD<Premio>, IFindFirstUUIDAndProcedencia<Premio>, IFindListProcedencia<Premio>, IAddAsync<Premio>
    {
        IEnumerable<Premio> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC");
    }
}
