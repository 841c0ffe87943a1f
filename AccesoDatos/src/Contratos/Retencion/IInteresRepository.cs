/*
 * Declares the Interes repository contract, combining CFDI and generic CRUD, UUID-and-procedencia
 * lookup, procedencia listing and async add with a parameterised procedencia search.
 */
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Entidades.Retenciones;
using Common.src.Model.Parametros;
using System.Collections.Generic;

namespace AccesoDatos.src.Contratos.Retencion
{
    public interface IInteresRepository : ICRUD_CFDI<Interes>, ICRUD<Interes>, IFindFirstUUIDAndProcedencia<Interes>, IFindListProcedencia<Interes>, IAddAsync<Interes>
    {
        IEnumerable<Interes> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC");
    }
}
