/*
 * Declares the Periodo repository contract, combining CFDI and generic CRUD, first-match lookup by
 * UUID and procedencia, procedencia listing and async add with a parameterised procedencia search.
 */
using Common.src.Contractos.CRUD.Add;
using Common.src.Contratos.CRUD;
using Common.src.Contratos.CRUD.Find;
using Common.src.Entidades.Retenciones;
using Common.src.Model.Parametros;
using System.Collections.Generic;

namespace AccesoDatos.src.Contratos.Retencion
{
    public interface IPeriodoRepository : ICRUD_CFDI<Periodo>, ICRUD<Periodo>, IFindFirstUUIDAndProcedencia<Periodo>, IFindListProcedencia<Periodo>, IAddAsync<Periodo>
    {
        IEnumerable<Periodo> findAllProcedenciaFull(string procedencia, ParametrosBusquedaSQL parametrosBusquedaSQL, string orderBy = "ASC");
    }
}
