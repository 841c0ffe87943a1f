/*
 * Declares the OperacionesConDerivado repository contract: CFDI and generic CRUD, procedencia
 * listing, async add and a parameterised procedencia search. Unlike its sibling retention
 * repositories, it has no UUID-and-procedencia lookup.
 */
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Entidades.Retenciones;
using Common.src.Model.Parametros;
using System.Collections.Generic;

namespace AccesoDatos.src.Contratos.Retencion
{
    public interface IOperacionesConDerivadosRepository : ICRUD_CFDI<OperacionesConDerivado>, ICRUD<OperacionesConDerivado>, IFindListProcedencia<OperacionesConDerivado>, IAddAsync<OperacionesConDerivado>
    {
        IEnumerable<OperacionesConDerivado> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC");
    }
}
